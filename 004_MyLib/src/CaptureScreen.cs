/*
 * Captures the primary screen as a Bitmap. On Unix it copies the Windows Forms primary-screen
 * bounds through Graphics.CopyFromScreen; elsewhere it uses user32 and gdi32 calls to blit the
 * desktop window's device context into a compatible bitmap held in a memory DC. It then wraps that
 * bitmap in a managed Bitmap, which the caller owns, and returns null if the compatible bitmap
 * cannot be created.
 */
using System;

using System.Drawing;
using System.Runtime.InteropServices;

namespace MyLib   
{
    public class CaptureScreen
    {
        public static Bitmap GetDesktopImage()
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // No user32/gdi32 here: the X server's screen, copied through System.Drawing.
                Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                // The bitmap takes the screen's size, so a 1920x1080 primary screen gives a
                // 1920x1080 bitmap.
                Bitmap screen = new Bitmap(bounds.Width, bounds.Height);
                using (Graphics g = Graphics.FromImage(screen))
                {
                    // The source starts at bounds.Location, which need not be the origin, and
                    // lands at the bitmap's top-left corner.
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                return screen;
            }
            SIZE size;
            IntPtr hBitmap;
            IntPtr hDC = PlatformInvokeUSER32.GetDC(PlatformInvokeUSER32.GetDesktopWindow());
            IntPtr hMemDC = PlatformInvokeGDI32.CreateCompatibleDC(hDC);

            // The system metrics for screen width and height set both the bitmap size and the blit
            // area.
            size.cx = PlatformInvokeUSER32.GetSystemMetrics(PlatformInvokeUSER32.SM_CXSCREEN);
            size.cy = PlatformInvokeUSER32.GetSystemMetrics(PlatformInvokeUSER32.SM_CYSCREEN);

            hBitmap = PlatformInvokeGDI32.CreateCompatibleBitmap(hDC, size.cx, size.cy);
            if (hBitmap != IntPtr.Zero)
            {
                // The memory DC's previous object is kept so it can be selected back before the DC
                // is deleted.
                IntPtr hOld = (IntPtr)PlatformInvokeGDI32.SelectObject(hMemDC, hBitmap);
                PlatformInvokeGDI32.BitBlt(hMemDC, 0, 0, size.cx, size.cy, hDC, 0, 0, PlatformInvokeGDI32.SRCCOPY);
                PlatformInvokeGDI32.SelectObject(hMemDC, hOld);
                PlatformInvokeGDI32.DeleteDC(hMemDC);
                PlatformInvokeUSER32.ReleaseDC(PlatformInvokeUSER32.GetDesktopWindow(), hDC);
                // FromHbitmap builds the managed Bitmap from the GDI handle, and the handle is
                // then freed with DeleteObject.
                Bitmap bmp = System.Drawing.Image.FromHbitmap(hBitmap);
                PlatformInvokeGDI32.DeleteObject(hBitmap);
                GC.Collect();
                return bmp;
            }

            // This is reached when CreateCompatibleBitmap returns a zero handle.
            return null;
        }
    }

    /// <summary>
    /// Declares the gdi32 exports that GetDesktopImage uses, each bound to the native function of
    /// the same name.
    /// </summary>
    public class PlatformInvokeGDI32
    {
        /// <summary>
        /// The raster operation passed to BitBlt so that source pixels are copied unchanged.
        /// </summary>
        public const int SRCCOPY = 0x00CC0020; 
        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteDC(IntPtr hDc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr DeleteObject(IntPtr hDc);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int wDest, int hDest, IntPtr hdcSource, int xSrc, int ySrc, int RasterOp);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr bmp);
    }
}
