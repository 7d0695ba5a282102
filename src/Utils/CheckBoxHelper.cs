using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyreVan.Deployment.Client.Utils
{
    public static class CheckBoxHelper
    {
        /// <summary>
        /// Check-box images for a list's state images, sized for the window's DPI: 0 unchecked,
        /// 1 checked, 2 checked and disabled, 3 unchecked and disabled.
        /// </summary>
        public static ImageList CreateImageList(IntPtr handle)
        {
            int size;
            using (var graphics = Graphics.FromHwnd(handle))
                size = (int)Math.Round(16 * graphics.DpiX / 96f);

            var imageList = new ImageList { ImageSize = new Size(size, size), ColorDepth = ColorDepth.Depth32Bit };
            foreach (var state in new[] { ButtonState.Normal, ButtonState.Checked, ButtonState.Checked | ButtonState.Inactive, ButtonState.Inactive })
            {
                var image = new Bitmap(size, size);
                using (var graphics = Graphics.FromImage(image))
                    ControlPaint.DrawCheckBox(graphics, 1, 1, size - 2, size - 2, state | ButtonState.Flat);
                imageList.Images.Add(image);
            }
            return imageList;
        }
    }
}
