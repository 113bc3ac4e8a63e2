/*
 * Scales a colour's alpha channel by a factor and keeps its RGB channels.
 */
using System.Drawing;

namespace Mars.Common.Tools
{
    public static class ColorUtils
    {
        public static Color SetAlpha(this Color color, double alpha)
        {
            // For example, 0.5 on A=200 gives 100.
            return Color.FromArgb(((int)(alpha * color.A)) & 255, color);
        }
    }
}
