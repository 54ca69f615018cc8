namespace BelteTix
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using WpfGuiHelpers;

    //-----------------------------------------------------------------------------------
    // Class DormerioImage
    //-----------------------------------------------------------------------------------
    /// <summary>
    /// Image showing either a bitmap compiled into the host executable (NemBitmapId) or a picture
    /// that an IDormerioImageDrawer draws into a device context of the image's size (ImageDrawer).
    /// The drawer wins when both are set. A disabled image is shown in grey.
    /// </summary>
    public class DormerioImage : Image, INemMaskeWpfControl
    {
        /// <summary>
        /// Background kinds of generated images; the dialogs read them as the codes -18, -17, -16.
        /// </summary>
        public enum GeneratedImageBackGroundEnum
        {
            eGeneratedImageBackGround_None,
            eGeneratedImageBackGround_View_Independent_from_Palette,
            eGeneratedImageBackGround_Free_View_Independent_from_Palette,
            eGeneratedImageBackGround_View_Dependent_on_Palette
        }

        /// <summary>
        /// Pictures the dialog framework can generate instead of loading them.
        /// </summary>
        public enum GeneratedImageIdEnum
        {
            eGeneratedImage_None,
            eGeneratedImage_Example_1,
            eGeneratedImage_Example_2
        }

        public static readonly DependencyProperty NemBitmapIdProperty = DependencyProperty.Register("NemBitmapId", typeof(int), typeof(DormerioImage), new PropertyMetadata(0, OnNemBitmapIdChanged));
        // A dependency property so that item templates can bind the drawing item: ImageDrawer="{Binding}".
        public static readonly DependencyProperty ImageDrawerProperty = DependencyProperty.Register("ImageDrawer", typeof(IDormerioImageDrawer), typeof(DormerioImage), new PropertyMetadata(null, OnImageDrawerChanged));

        private IDormerioImageDrawer m_ImageDrawer;

        public DormerioImage()
        {
            Stretch = Stretch.None;
            IsEnabledChanged += (sender, e) => RebuildImage();
            SizeChanged += (sender, e) => { if (m_ImageDrawer != null) RebuildImage(); };
        }

        /// <summary>
        /// Id of the bitmap resource in the host executable; 0 shows no bitmap.
        /// </summary>
        public int NemBitmapId
        {
            get { return (int)GetValue(NemBitmapIdProperty); }
            set { SetValue(NemBitmapIdProperty, value); }
        }

        /// <summary>
        /// Draws the picture instead of the bitmap; the image draws again whenever the drawer
        /// reports a visual change.
        /// </summary>
        public IDormerioImageDrawer ImageDrawer
        {
            get { return (IDormerioImageDrawer)GetValue(ImageDrawerProperty); }
            set { SetValue(ImageDrawerProperty, value); }
        }

        /// <summary>
        /// When set, the drawer draws in device pixels (size times the monitor's scale), otherwise
        /// in device-independent units.
        /// </summary>
        public bool IsDPIDependentDrawing { get; set; }

        public GeneratedImageBackGroundEnum GeneratedImageBackGroundType { get; set; }

        /// <summary>
        /// Builds the shown picture again from the drawer or the bitmap id.
        /// </summary>
        public void RebuildImage()
        {
            BitmapSource source = null;
            if (m_ImageDrawer != null)
                source = drawWithDrawer();
            else if (NemBitmapId != 0)
                source = loadBitmap(NemBitmapId);

            if (source != null && !IsEnabled)
                source = new FormatConvertedBitmap(source, PixelFormats.Gray8, null, 0.0);
            Source = source;
        }

        #region INemMaskeWpfControl

        public void accept(INemMaskeWpfVisitor pVisitor) { pVisitor.visit(this); }

        /// <summary>
        /// The image reports no text of its own.
        /// </summary>
        public string GetText() { return ""; }

        public AllWIN_TypeItem GetDormerioType() { return AllWIN_TypeItem.ALLWIN_LABEL; }

        #endregion

        private static void OnNemBitmapIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DormerioImage)d).RebuildImage();
        }

        private static void OnImageDrawerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DormerioImage image = (DormerioImage)d;
            if (image.m_ImageDrawer != null)
                image.m_ImageDrawer.VisualAspectsChanged -= image.onDrawerVisualAspectsChanged;
            image.m_ImageDrawer = (IDormerioImageDrawer)e.NewValue;
            if (image.m_ImageDrawer != null)
                image.m_ImageDrawer.VisualAspectsChanged += image.onDrawerVisualAspectsChanged;
            image.RebuildImage();
        }

        private void onDrawerVisualAspectsChanged()
        {
            // Drawers may report from another thread.
            if (Dispatcher.CheckAccess())
                RebuildImage();
            else
                Dispatcher.BeginInvoke(new Action(RebuildImage));
        }

        private BitmapSource drawWithDrawer()
        {
            double width = double.IsNaN(Width) ? ActualWidth : Width;
            double height = double.IsNaN(Height) ? ActualHeight : Height;
            if (IsDPIDependentDrawing)
            {
                DpiScale dpi = VisualTreeHelper.GetDpi(this);
                width *= dpi.DpiScaleX;
                height *= dpi.DpiScaleY;
            }
            int pixelWidth = (int)width;
            int pixelHeight = (int)height;
            if (pixelWidth <= 0 || pixelHeight <= 0)
                return null;

            BitmapSource result = null;
            unsafe
            {
                CDC* dc = Module1.CreateCompatibleCDC();
                CBitmap* bitmap = Module1.CreateCBitmapInDC(dc, pixelWidth, pixelHeight);
                if (bitmap != null)
                {
                    if (m_ImageDrawer.DrawItem((IntPtr)dc, pixelWidth, pixelHeight, this))
                        result = Imaging.CreateBitmapSourceFromHBitmap((IntPtr)bitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    Module1.DeleteCBitmap(dc, bitmap);
                }
                Module1.GdiDeleteDC((IntPtr)dc);
            }
            return result;
        }

        private static BitmapSource loadBitmap(int bitmapId)
        {
            IntPtr hBitmap = LoadImage(Module1.GetModuleHandleW(null), new IntPtr(bitmapId), 0 /* IMAGE_BITMAP */, 0, 0, 0x2000 /* LR_CREATEDIBSECTION */);
            if (hBitmap == IntPtr.Zero)
                return null;
            BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            Module1.GdiDeleteObject(hBitmap);
            return source;
        }

        #region Win32

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadImage(IntPtr hInst, IntPtr name, uint type, int cx, int cy, uint fuLoad);

        #endregion
    }
}
