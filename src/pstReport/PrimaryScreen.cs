using System;
using System.Drawing;

namespace TorleRo
{
    /// <summary>
    /// The scaling of the primary screen against 96 DPI; the reports divide a metafile's frame by it so
    /// that the recorded picture keeps the size of the bitmap drawn beside it.
    /// </summary>
    public static class PrimaryScreen
    {
        public static float ScaleX
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return g.DpiX / 96f;
                }
            }
        }

        public static float ScaleY
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return g.DpiY / 96f;
                }
            }
        }
    }
}
