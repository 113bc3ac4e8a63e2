/*
 * Defines a neutral grey palette on the inherited WindowsVistaColorTable properties. It matches
 * the blue table except for the background, the outer button border and the menu highlight
 * colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    public class GrayColorTable : WindowsVistaColorTable
    {
        public GrayColorTable()
        {
            // Equal red, green and blue values of 240 give a light grey background.
            BackgroundNorth = Color.FromArgb(240, 240, 240);
            BackgroundSouth = Color.FromArgb(240, 240, 240);
            GlossyEffectNorth = Color.White;
            GlossyEffectSouth = Color.FromArgb(233, 239, 248);
            BackgroundBorder = Color.FromArgb(205, 218, 234);
            BackgroundGlow = Color.FromArgb(228, 234, 243);
            Text = Color.FromArgb(28, 56, 91);
            ButtonOuterBorder = Color.FromArgb(240, 240, 240);
            ButtonInnerBorder = Color.White;
            ButtonInnerBorderPressed = Color.FromArgb(205, 218, 234);
            ButtonBorder = Color.FromArgb(160, 175, 195);
            // An alpha of 85 makes this fill about one third opaque, and an alpha of 1 below makes
            // the white almost fully transparent.
            ButtonFillNorth = Color.FromArgb(85, Color.FromArgb(228, 234, 243));
            ButtonFillSouth = Color.FromArgb(1, Color.White);
            ButtonFillNorthPressed = Color.FromArgb(228, 236, 247);
            ButtonFillSouthPressed = Color.FromArgb(228, 236, 247);
            Glow = Color.White;
            DropDownArrow = Color.FromArgb(28, 56, 91);
            MenuHighlight = Color.FromArgb(200, 200, 200);
            // Both highlight stops read MenuHighlight, so they must follow its assignment. Each
            // uses alpha 102, about 40% opacity.
            MenuHighlightNorth = Color.FromArgb(102, MenuHighlight);
            MenuHighlightSouth = Color.FromArgb(102, MenuHighlight);
            MenuBackground = Color.FromArgb(248, 253, 255);
            // These reuse BackgroundBorder and ButtonBorder set above, so moving those assignments
            // below here would copy unset values.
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
