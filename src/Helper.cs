using System;
using System.Drawing;

namespace WindowsFormsApplication1
{
    public static class Helper
    {
        // Inverse of the 0xRRGGBB encoding that Options.button_groupColor_Click stores.
        public static Color GetColorFromUInt(uint color)
        {
            return Color.FromArgb((int)((color >> 16) & 0xff), (int)((color >> 8) & 0xff), (int)(color & 0xff));
        }
    }
}
