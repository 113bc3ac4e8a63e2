/*
 * Defines a light-blue palette by setting each colour property it inherits from
 * WindowsVistaColorTable in the constructor, so an instance is fully set up once it is built. Some
 * later assignments read properties set earlier, so the order of the lines matters.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    public class BlueColorTable : WindowsVistaColorTable
    {
        public BlueColorTable()
        {

            BackgroundNorth = Color.FromArgb(233, 241, 250);
            BackgroundSouth = Color.FromArgb(233, 241, 250);
            GlossyEffectNorth = Color.White;
            GlossyEffectSouth = Color.FromArgb(233, 239, 248);
            BackgroundBorder = Color.FromArgb(205, 218, 234);
            BackgroundGlow = Color.FromArgb(228, 234, 243);
            Text = Color.FromArgb(28, 56, 91);
            ButtonOuterBorder = Color.FromArgb(233, 241, 250);
            ButtonInnerBorder = Color.White;
            ButtonInnerBorderPressed = Color.FromArgb(205, 218, 234);
            ButtonBorder = Color.FromArgb(160, 175, 195);
            // Color.FromArgb(alpha, color) keeps the red, green and blue of the given colour and
            // replaces its alpha. An alpha of 85 out of 255 makes this fill about one third
            // opaque.
            ButtonFillNorth = Color.FromArgb(85, Color.FromArgb(228, 234, 243));
            // An alpha of 1 leaves this white almost fully transparent.
            ButtonFillSouth = Color.FromArgb(1, Color.White);
            ButtonFillNorthPressed = Color.FromArgb(228, 236, 247);
            ButtonFillSouthPressed = Color.FromArgb(228, 236, 247);
            Glow = Color.White;
            DropDownArrow = Color.FromArgb(28, 56, 91);
            MenuHighlight = Color.FromArgb(168, 216, 235);
            // These two lines read MenuHighlight, so they must stay after it is assigned. Alphas
            // 25 and 102 give roughly 10% and 40% opacity of that colour.
            MenuHighlightNorth = Color.FromArgb(25, MenuHighlight);
            MenuHighlightSouth = Color.FromArgb(102, MenuHighlight);
            MenuBackground = Color.FromArgb(248, 253, 255);
            // These lines reuse BackgroundBorder and ButtonBorder, which must already be set
            // above.
            MenuDark = BackgroundBorder;
            MenuLight = Color.White;
            SeparatorNorth = ButtonBorder;
            SeparatorSouth = ButtonBorder;
            MenuText = Color.FromArgb(28, 56, 91);
            CheckedGlow = Color.FromArgb(255, 0, 0);
            CheckedGlowHot = Color.FromArgb(112, 212, 255);
            CheckedButtonFill = Color.FromArgb(24, 56, 158);
            CheckedButtonFillHot = Color.FromArgb(15, 58, 191);

        }
    }
}
