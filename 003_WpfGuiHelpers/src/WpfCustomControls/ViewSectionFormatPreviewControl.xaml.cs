/*
 * Draws a fixed preview picture whose parts are shown, hidden or thickened according to fourteen
 * boolean dependency properties. Each property defaults to true and has its own change callback.
 * When a value changes, the callback calls UpdatePictureVisibility, which recomputes every named
 * element from the current values of all the properties. As a result, the picture depends only on
 * the final combination of flags, not on the order in which they were set.
 * SectionPropertiesApplied switches many elements between a section rendering and a plain view
 * rendering.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfCustomControls
{
    /// <summary>
    /// Interaction logic for viewSectionFormatPreviewControl.xaml
    /// </summary>
    public partial class ViewSectionFormatPreviewControl: UserControl
    {
        #region REGION: Dependency Properties

        // Using a DependencyProperty as the backing store for SectionPropertiesApplied.  
        public static DependencyProperty SectionPropertiesAppliedProperty =
            DependencyProperty.Register("SectionPropertiesApplied", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, SectionPropertiesAppliedChanged));

        // Using a DependencyProperty as the backing store for BoundaryLinesOn.  
        public static DependencyProperty BoundaryLinesOnProperty =
            DependencyProperty.Register("BoundaryLinesOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, BoundaryLinesOnChanged));

        // Using a DependencyProperty as the backing store for SectionLineThicknessOn.  
        public static DependencyProperty SectionLineThicknessOnProperty =
            DependencyProperty.Register("SectionLineThicknessOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, SectionLineThicknessOnChanged));

        // Using a DependencyProperty as the backing store for AllEdgesOn.  
        public static DependencyProperty AllEdgesOnProperty =
            DependencyProperty.Register("AllEdgesOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, AllEdgesOnChanged));

        // Using a DependencyProperty as the backing store for HiddenSectionLineOn.  
        public static DependencyProperty HiddenSectionLineOnProperty =
            DependencyProperty.Register("HiddenSectionLineOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, HiddenSectionLineOnChanged));

        // Using a DependencyProperty as the backing store for EliminationOn.  
        public static DependencyProperty EliminationOnProperty =
            DependencyProperty.Register("EliminationOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, EliminationOnChanged));

        // Using a DependencyProperty as the backing store for EliminationBetweenDifferentSurfacesOn.  
        public static DependencyProperty EliminationBetweenDifferentSurfacesOnProperty =
            DependencyProperty.Register("EliminationBetweenDifferentSurfacesOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, EliminationBetweenDifferentSurfacesOnChanged));

        // Using a DependencyProperty as the backing store for SurfaceFromObjectOn.  
        public static DependencyProperty SurfaceFromObjectOnProperty =
            DependencyProperty.Register("SurfaceFromObjectOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, SurfaceFromObjectOnChanged));

        // Using a DependencyProperty as the backing store for SectionSurfaceOn.  
        public static DependencyProperty SectionSurfaceOnProperty =
            DependencyProperty.Register("SectionSurfaceOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, SectionSurfaceOnChanged));

        // Using a DependencyProperty as the backing store for FinishTopOn.  
        public static DependencyProperty FinishTopOnProperty =
            DependencyProperty.Register("FinishTopOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, FinishTopOnChanged));

        // Using a DependencyProperty as the backing store for FinishBottomOn.  
        public static DependencyProperty FinishBottomOnProperty =
            DependencyProperty.Register("FinishBottomOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, FinishBottomOnChanged));

        // Using a DependencyProperty as the backing store for FinishVerticalOn.  
        public static DependencyProperty FinishVerticalOnProperty =
            DependencyProperty.Register("FinishVerticalOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, FinishVerticalOnChanged));

        // Using a DependencyProperty as the backing store for Finish2LayerOn.  
        public static DependencyProperty Finish2LayerOnProperty =
            DependencyProperty.Register("Finish2LayerOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, Finish2LayerOnChanged));

        // Using a DependencyProperty as the backing store for FinishSurfaceOn.  
        public static DependencyProperty FinishSurfaceOnProperty =
            DependencyProperty.Register("FinishSurfaceOn", typeof(bool),
            typeof(ViewSectionFormatPreviewControl), new FrameworkPropertyMetadata(true, FinishSurfaceOnChanged));

        #endregion REGION: Dependency Properties

        /// <summary>
        /// Default values never raise change callbacks, so the constructor must draw the all-true
        /// starting state itself.
        /// </summary>
        public ViewSectionFormatPreviewControl()
        {
            InitializeComponent();

            // This call must come after InitializeComponent, because the named elements it touches
            // are created there. Any values set later from markup or bindings redraw the picture
            // through the callbacks.
            UpdatePictureVisibility();
        }

        #region REGION: Internal Functions

        /// <summary>
        /// Sets Visibility and StrokeThickness for every named element in one pass. It reads the
        /// properties and does not change them, so calling it again with the same flags gives the
        /// same picture.
        /// </summary>
        private void UpdatePictureVisibility()
        {
            // The eliminate element is shown only when EliminationOn is false.
            eliminate.Visibility = !EliminationOn ? Visibility.Visible : Visibility.Hidden;
            // This element is hidden only in one case: EliminationOn is true and
            // EliminationBetweenDifferentSurfacesOn is false. For example, (true, false) hides it,
            // while (false, false) shows it.
            eliminateDiffMat.Visibility = EliminationOn && !EliminationBetweenDifferentSurfacesOn ? Visibility.Hidden : Visibility.Visible;
            // This is the same condition that shows eliminateDiffMat, further limited to the view
            // rendering. With the all-true defaults it evaluates to (false || true) && !true,
            // which is false, so the element is hidden.
            eliminateDiffMatView.Visibility = (!EliminationOn || EliminationBetweenDifferentSurfacesOn) && !SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;

            // Boundary and hidden section lines exist only in the section rendering, so turning
            // off SectionPropertiesApplied hides them whatever their own flags say.
            boundaryLines.Visibility = BoundaryLinesOn && SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            sectionLine.Visibility = HiddenSectionLineOn && SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;

            finishBottom.Visibility = FinishBottomOn ? Visibility.Visible : Visibility.Hidden;
            // A two-layer shape appears only when its finish side is also on. Finish2LayerOn alone
            // shows nothing.
            finishBottom2Layer.Visibility = FinishBottomOn && Finish2LayerOn ? Visibility.Visible : Visibility.Hidden;
            finishTop.Visibility = FinishTopOn ? Visibility.Visible : Visibility.Hidden;
            finishTop2Layer.Visibility = FinishTopOn && Finish2LayerOn ? Visibility.Visible : Visibility.Hidden;
            // The View variants appear only when SectionPropertiesApplied is false. They duplicate
            // the top finish for the view rendering.
            finishTopView.Visibility = FinishTopOn && !SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            finishTop2LayerView.Visibility = FinishTopOn && Finish2LayerOn && !SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            // The cover and the vertical finish always share one condition, so they appear and
            // disappear together.
            finishVertCover.Visibility = FinishVerticalOn ? Visibility.Visible : Visibility.Hidden;
            finishVertical.Visibility = FinishVerticalOn ? Visibility.Visible : Visibility.Hidden;

            column.Visibility = SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            aboveColumn.Visibility = SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            // This element is visible only when FinishBottomOn is false and
            // SectionPropertiesApplied is true. Finish2LayerOn cannot change the result, because
            // the bracketed term is false whenever FinishBottomOn is false.
            columnBase.Visibility = !FinishBottomOn && !(FinishBottomOn && Finish2LayerOn) && SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            windowSection.Visibility = SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            // windowSection shows in the section rendering. These three view elements show in the
            // opposite state, so exactly one of the two renderings is drawn.
            windowView.Visibility = !SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            windowViewTopBottom.Visibility = !SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            mainFrameView.Visibility = !SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;

            // Both object fills share one condition. They appear only in the section rendering.
            filling1.Visibility = SurfaceFromObjectOn && SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            filling2.Visibility = SurfaceFromObjectOn && SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            // This is the only element controlled by SectionSurfaceOn.
            fillingAboveColumn.Visibility = SectionSurfaceOn && SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;
            // The bottom and top finish fills do not check SectionPropertiesApplied. They follow
            // only their finish side and FinishSurfaceOn.
            fillingFinishBotom.Visibility = FinishBottomOn && FinishSurfaceOn ? Visibility.Visible : Visibility.Hidden;
            fillingFinishBotom2Layer.Visibility = FinishBottomOn && Finish2LayerOn && FinishSurfaceOn ? Visibility.Visible : Visibility.Hidden;
            fillingFinishTop.Visibility = FinishTopOn && FinishSurfaceOn ? Visibility.Visible : Visibility.Hidden;
            // This is the view counterpart of fillingFinishTop. It needs all of FinishTopOn,
            // FinishSurfaceOn and the view rendering.
            fillingFinishTopView.Visibility = FinishTopOn && FinishSurfaceOn && !SectionPropertiesApplied ? Visibility.Visible : Visibility.Hidden;


            // The stroke thickness is 3 when emphasised and 1 otherwise. It is set whether or not
            // the element is currently visible, so a shape that becomes visible later already has
            // the right width.
            mainFrame.StrokeThickness = SectionLineThicknessOn && SectionPropertiesApplied ? 3 : 1;
            aboveColumn.StrokeThickness = SectionLineThicknessOn && SectionPropertiesApplied ? 3 : 1;
            // These three elements also require AllEdgesOn. For example, with AllEdgesOn false and
            // the other flags true, mainFrame and aboveColumn stay at 3 while these three drop to
            // 1.
            eliminate.StrokeThickness = SectionLineThicknessOn && AllEdgesOn && SectionPropertiesApplied ? 3 : 1;
            eliminateDiffMat.StrokeThickness = SectionLineThicknessOn && AllEdgesOn && SectionPropertiesApplied ? 3 : 1;
            aboveColumnTopLine.StrokeThickness = SectionLineThicknessOn && AllEdgesOn && SectionPropertiesApplied ? 3 : 1;
        }

        #endregion REGION: Internal Functions

        /// <summary>
        /// This is the main switch. True draws the section rendering (column, windowSection, fills,
        /// boundary lines, thick strokes). False draws the view rendering (windowView,
        /// mainFrameView and the View variants).
        /// </summary>
        public bool SectionPropertiesApplied
        {
            get { return (bool)GetValue(SectionPropertiesAppliedProperty); }
            set { SetValue(SectionPropertiesAppliedProperty, value); }
        }

        /// <summary>
        /// Each callback follows the same pattern. Whichever flag changed, the whole picture is
        /// recomputed.
        /// </summary>
        private static void SectionPropertiesAppliedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The type check guards the cast. Comparing the old and new values skips the redraw
            // when the boolean did not actually change.
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag only affects boundaryLines, and only while SectionPropertiesApplied is true.
        /// </summary>
        public bool BoundaryLinesOn
        {
            get { return (bool)GetValue(BoundaryLinesOnProperty); }
            set { SetValue(BoundaryLinesOnProperty, value); }
        }

        private static void BoundaryLinesOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag changes no visibility. It only switches the stroke thickness of mainFrame,
        /// aboveColumn, eliminate, eliminateDiffMat and aboveColumnTopLine between 3 and 1.
        /// </summary>
        public bool SectionLineThicknessOn
        {
            get { return (bool)GetValue(SectionLineThicknessOnProperty); }
            set { SetValue(SectionLineThicknessOnProperty, value); }
        }

        private static void SectionLineThicknessOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag adds a further condition to the thick stroke of eliminate, eliminateDiffMat
        /// and aboveColumnTopLine. It has no effect while SectionLineThicknessOn or
        /// SectionPropertiesApplied is false.
        /// </summary>
        public bool AllEdgesOn
        {
            get { return (bool)GetValue(AllEdgesOnProperty); }
            set { SetValue(AllEdgesOnProperty, value); }
        }

        private static void AllEdgesOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag controls only sectionLine, and only in the section rendering.
        /// </summary>
        public bool HiddenSectionLineOn
        {
            get { return (bool)GetValue(HiddenSectionLineOnProperty); }
            set { SetValue(HiddenSectionLineOnProperty, value); }
        }

        private static void HiddenSectionLineOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag drives eliminate, eliminateDiffMat and eliminateDiffMatView. Turning it off
        /// shows all three, subject to the view condition on the last one.
        /// </summary>
        public bool EliminationOn
        {
            get { return (bool)GetValue(EliminationOnProperty); }
            set { SetValue(EliminationOnProperty, value); }
        }

        private static void EliminationOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag matters only while EliminationOn is true. With EliminationOn false,
        /// eliminateDiffMat is shown whatever this value is.
        /// </summary>
        public bool EliminationBetweenDifferentSurfacesOn
        {
            get { return (bool)GetValue(EliminationBetweenDifferentSurfacesOnProperty); }
            set { SetValue(EliminationBetweenDifferentSurfacesOnProperty, value); }
        }

        private static void EliminationBetweenDifferentSurfacesOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag controls filling1 and filling2 together, and only in the section rendering.
        /// </summary>
        public bool SurfaceFromObjectOn
        {
            get { return (bool)GetValue(SurfaceFromObjectOnProperty); }
            set { SetValue(SurfaceFromObjectOnProperty, value); }
        }

        private static void SurfaceFromObjectOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag controls fillingAboveColumn alone, and only in the section rendering.
        /// </summary>
        public bool SectionSurfaceOn
        {
            get { return (bool)GetValue(SectionSurfaceOnProperty); }
            set { SetValue(SectionSurfaceOnProperty, value); }
        }

        private static void SectionSurfaceOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag controls the top finish, its two-layer and View variants, and both top finish
        /// fills. When it is false, all of them are hidden regardless of the other flags.
        /// </summary>
        public bool FinishTopOn
        {
            get { return (bool)GetValue(FinishTopOnProperty); }
            set { SetValue(FinishTopOnProperty, value); }
        }

        private static void FinishTopOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag controls the bottom finish, its two-layer shape and fills, and, inversely,
        /// columnBase. Turning it off shows columnBase in the section rendering.
        /// </summary>
        public bool FinishBottomOn
        {
            get { return (bool)GetValue(FinishBottomOnProperty); }
            set { SetValue(FinishBottomOnProperty, value); }
        }

        private static void FinishBottomOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag controls finishVertCover and finishVertical and nothing else. It is
        /// independent of SectionPropertiesApplied.
        /// </summary>
        public bool FinishVerticalOn
        {
            get { return (bool)GetValue(FinishVerticalOnProperty); }
            set { SetValue(FinishVerticalOnProperty, value); }
        }

        private static void FinishVerticalOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag only affects elements whose finish side is also on. With both FinishTopOn and
        /// FinishBottomOn false, changing it redraws an unchanged picture.
        /// </summary>
        public bool Finish2LayerOn
        {
            get { return (bool)GetValue(Finish2LayerOnProperty); }
            set { SetValue(Finish2LayerOnProperty, value); }
        }

        private static void Finish2LayerOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }

        /// <summary>
        /// This flag controls the four finish fills. Each fill still requires its own finish side.
        /// </summary>
        public bool FinishSurfaceOn
        {
            get { return (bool)GetValue(FinishSurfaceOnProperty); }
            set { SetValue(FinishSurfaceOnProperty, value); }
        }

        private static void FinishSurfaceOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // As in the other callbacks, a change from the same value to itself does not trigger a
            // redraw.
            if (d is ViewSectionFormatPreviewControl)
                if ((bool)e.OldValue != (bool)e.NewValue)
                    (d as ViewSectionFormatPreviewControl).UpdatePictureVisibility();
        }
    }
}
