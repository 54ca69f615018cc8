// Stand-ins for the CAD host's MFC/GDI drawing behind the owner-drawn bitmaps (BelteTix.DormerioImage, WpfGuiHelpers.BitmapFileDrawer,
// ArrayDataDrawer, BackgroundDrawingService). An MFC CDC* here is the device context handle it wraps and a CBitmap*
// the bitmap handle, so the plain GDI calls do the work: memory DC, 32-bit DIB, bitmap file scaled into the DC,
// copy between DCs, default image (white). Drawing the CAD array data needs the host's drawing engine: without a
// host nothing is drawn (false) and the caller shows the default image.
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    [StructLayout(LayoutKind.Sequential)]
    private struct BITMAPINFOHEADER
    {
        public int biSize, biWidth, biHeight;
        public short biPlanes, biBitCount;
        public int biCompression, biSizeImage, biXPelsPerMeter, biYPelsPerMeter, biClrUsed, biClrImportant;
    }

    [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC")]
    private static extern IntPtr GdiCreateCompatibleDC(IntPtr hdc);
    [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
    internal static extern int GdiDeleteDC(IntPtr hdc);
    [DllImport("gdi32.dll", EntryPoint = "CreateDIBSection")]
    private static extern IntPtr GdiCreateDIBSection(IntPtr hdc, ref BITMAPINFOHEADER header, uint usage, out IntPtr bits, IntPtr section, uint offset);
    [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
    private static extern IntPtr GdiSelectObject(IntPtr hdc, IntPtr gdiObject);
    [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
    internal static extern int GdiDeleteObject(IntPtr gdiObject);
    [DllImport("gdi32.dll", EntryPoint = "GetStockObject")]
    private static extern IntPtr GdiGetStockObject(int stockObject);
    [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
    private static extern int GdiBitBlt(IntPtr dest, int x, int y, int width, int height, IntPtr source, int sx, int sy, uint rop);
    [DllImport("gdi32.dll", EntryPoint = "StretchBlt")]
    private static extern int GdiStretchBlt(IntPtr dest, int x, int y, int width, int height, IntPtr source, int sx, int sy, int swidth, int sheight, uint rop);
    [DllImport("gdi32.dll", EntryPoint = "PatBlt")]
    private static extern int GdiPatBlt(IntPtr hdc, int x, int y, int width, int height, uint rop);
    [DllImport("user32.dll", EntryPoint = "LoadImageW", CharSet = CharSet.Unicode)]
    private static extern IntPtr UserLoadImage(IntPtr instance, string name, uint type, int width, int height, uint flags);

    [StructLayout(LayoutKind.Sequential)]
    private struct BITMAP
    {
        public int bmType, bmWidth, bmHeight, bmWidthBytes;
        public short bmPlanes, bmBitsPixel;
        public IntPtr bmBits;
    }

    private const uint SRCCOPY = 0x00CC0020, WHITENESS = 0x00FF0062;

    internal static unsafe CDC* CreateCompatibleCDC() => (CDC*)GdiCreateCompatibleDC(IntPtr.Zero).ToPointer();

    internal static unsafe CBitmap* CreateCBitmapInDC(CDC* dc, int width, int height)
    {
        BITMAPINFOHEADER header = new BITMAPINFOHEADER();
        header.biSize = Marshal.SizeOf(typeof(BITMAPINFOHEADER));
        header.biWidth = width;
        header.biHeight = -height;
        header.biPlanes = 1;
        header.biBitCount = 32;
        IntPtr bits;
        IntPtr bitmap = GdiCreateDIBSection((IntPtr)dc, ref header, 0, out bits, IntPtr.Zero, 0);
        if (bitmap != IntPtr.Zero)
            GdiSelectObject((IntPtr)dc, bitmap);
        return (CBitmap*)bitmap.ToPointer();
    }

    // A bitmap selected into a DC cannot be deleted, so the DC gets the stock 1x1 bitmap back first.
    internal static unsafe void DeleteCBitmap(CDC* dc, CBitmap* bitmap)
    {
        GdiSelectObject((IntPtr)dc, GdiGetStockObject(21 /* DEFAULT_BITMAP */));
        GdiDeleteObject((IntPtr)bitmap);
    }

    internal static unsafe void CopyCDC(CDC* destination, CDC* source, int width, int height)
    {
        GdiBitBlt((IntPtr)destination, 0, 0, width, height, (IntPtr)source, 0, 0, SRCCOPY);
    }

    internal static unsafe void DrawDefaultImageToDC(CDC* dc, int width, int height)
    {
        GdiPatBlt((IntPtr)dc, 0, 0, width, height, WHITENESS);
    }

    internal static unsafe bool DrawBitmapFileToDC(CDC* dc, string bitmapFileFullPath, int width, int height)
    {
        IntPtr bitmap = UserLoadImage(IntPtr.Zero, bitmapFileFullPath, 0 /* IMAGE_BITMAP */, 0, 0, 0x10 /* LR_LOADFROMFILE */);
        if (bitmap == IntPtr.Zero)
            return false;
        BITMAP info;
        GetObjectW((void*)bitmap, sizeof(BITMAP), &info);
        IntPtr sourceDC = GdiCreateCompatibleDC((IntPtr)dc);
        IntPtr oldBitmap = GdiSelectObject(sourceDC, bitmap);
        bool drawn = 0 != GdiStretchBlt((IntPtr)dc, 0, 0, width, height, sourceDC, 0, 0, info.bmWidth, info.bmHeight, SRCCOPY);
        GdiSelectObject(sourceDC, oldBitmap);
        GdiDeleteDC(sourceDC);
        GdiDeleteObject(bitmap);
        return drawn;
    }

    internal static unsafe bool DrawArrayDataToDC(CDC* dc, int width, int height, ArrayData* arrayData, int selectionStart, int selectionEnd, IntPtr viewData, int projection) => false;
}
