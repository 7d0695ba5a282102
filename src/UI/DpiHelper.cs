using System.Drawing;

namespace SyreVan.UI
{
    /// <summary>The screen's DPI relative to the 96 DPI the layouts were designed at.</summary>
    public static class DpiHelper
    {
        public static float XRatio => Dpi().Width / 96f;

        public static float YRatio => Dpi().Height / 96f;

        private static SizeF Dpi()
        {
            using (var graphics = Graphics.FromHwnd(System.IntPtr.Zero))
                return new SizeF(graphics.DpiX, graphics.DpiY);
        }
    }
}
