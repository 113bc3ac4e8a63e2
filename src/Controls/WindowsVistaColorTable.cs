/*
 * Maps a small set of settable colours onto the many colours a ProfessionalColorTable exposes:
 * each override returns one of the properties, so several renderer colours share one value and
 * changing one property recolours them all. The checked-button, image-margin and pressed-menu-item
 * gradients return the same property at every stop, so they paint as solid colours.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// A colour scheme that BlueColorTable and GrayColorTable fill in; the colours that a
    /// ToolStripProfessionalRenderer paints with are taken from it.
    /// </summary>
    public class WindowsVistaColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// The strip backgrounds, the overflow button and the content panel all shade from North to
        /// South.
        /// </summary>
        public Color BackgroundNorth { get; set; }
        public Color BackgroundSouth { get; set; }
        public Color GlossyEffectNorth { get; set; }
        public Color GlossyEffectSouth { get; set; }
        /// <summary>
        /// Returned as the toolstrip's border.
        /// </summary>
        public Color BackgroundBorder { get; set; }
        public Color BackgroundGlow { get; set; }
        public Color Text { get; set; }
        public Color ButtonOuterBorder { get; set; }
        public Color ButtonInnerBorder { get; set; }
        public Color ButtonInnerBorderPressed { get; set; }
        /// <summary>
        /// This one colour draws the borders of selected and pressed buttons, both plain and
        /// highlight, and the dark dots of the grip.
        /// </summary>
        public Color ButtonBorder { get; set; }
        /// <summary>
        /// The selected-button gradient uses North for begin and middle and South for the end.
        /// </summary>
        public Color ButtonFillNorth { get; set; }
        public Color ButtonFillSouth { get; set; }
        /// <summary>
        /// The pressed-button gradient uses this pair in the same North, North, South order.
        /// </summary>
        public Color ButtonFillNorthPressed { get; set; }
        public Color ButtonFillSouthPressed { get; set; }
        /// <summary>
        /// Returned as the light dots of the grip.
        /// </summary>
        public Color Glow { get; set; }
        public Color DropDownArrow { get; set; }
        /// <summary>
        /// Both the fill and the border of a selected menu item; the North and South pair give its
        /// gradient.
        /// </summary>
        public Color MenuHighlight { get; set; }
        public Color MenuHighlightNorth { get; set; }
        public Color MenuHighlightSouth { get; set; }
        /// <summary>
        /// Fills the drop-down background, the image margin and pressed menu items.
        /// </summary>
        public Color MenuBackground { get; set; }
        /// <summary>
        /// Returned as the menu border.
        /// </summary>
        public Color MenuDark { get; set; }
        public Color MenuLight { get; set; }
        /// <summary>
        /// The dark and light halves of a separator.
        /// </summary>
        public Color SeparatorNorth { get; set; }
        public Color SeparatorSouth { get; set; }
        public Color MenuText { get; set; }
        /// <summary>
        /// Returned as the highlight border of a checked button.
        /// </summary>
        public Color CheckedGlow { get; set; }
        public Color CheckedGlowHot { get; set; }
        /// <summary>
        /// Fills checked buttons and the check background; the Hot variant is used when the check
        /// is selected or pressed.
        /// </summary>
        public Color CheckedButtonFill { get; set; }
        public Color CheckedButtonFillHot { get; set; }

        /// <summary>
        /// Begin and middle are both BackgroundNorth, so the shading toward BackgroundSouth happens
        /// only between middle and end.
        /// </summary>
        public override Color ToolStripGradientBegin => BackgroundNorth;
        public override Color ToolStripGradientMiddle => BackgroundNorth;
        public override Color ToolStripGradientEnd => BackgroundSouth;
        public override Color ToolStripBorder => BackgroundBorder;
        public override Color MenuStripGradientBegin => BackgroundNorth;
        public override Color MenuStripGradientEnd => BackgroundSouth;
        public override Color StatusStripGradientBegin => BackgroundNorth;
        public override Color StatusStripGradientEnd => BackgroundSouth;
        public override Color ToolStripDropDownBackground => MenuBackground;
        public override Color ImageMarginGradientBegin => MenuBackground;
        public override Color ImageMarginGradientMiddle => MenuBackground;
        public override Color ImageMarginGradientEnd => MenuBackground;
        public override Color MenuBorder => MenuDark;
        public override Color MenuItemBorder => MenuHighlight;
        public override Color MenuItemSelected => MenuHighlight;
        public override Color MenuItemSelectedGradientBegin => MenuHighlightNorth;
        public override Color MenuItemSelectedGradientEnd => MenuHighlightSouth;
        public override Color MenuItemPressedGradientBegin => MenuBackground;
        public override Color MenuItemPressedGradientMiddle => MenuBackground;
        public override Color MenuItemPressedGradientEnd => MenuBackground;
        public override Color ButtonSelectedBorder => ButtonBorder;
        public override Color ButtonSelectedHighlightBorder => ButtonBorder;
        public override Color ButtonSelectedGradientBegin => ButtonFillNorth;
        public override Color ButtonSelectedGradientMiddle => ButtonFillNorth;
        public override Color ButtonSelectedGradientEnd => ButtonFillSouth;
        public override Color ButtonPressedBorder => ButtonBorder;
        public override Color ButtonPressedHighlightBorder => ButtonBorder;
        public override Color ButtonPressedGradientBegin => ButtonFillNorthPressed;
        public override Color ButtonPressedGradientMiddle => ButtonFillNorthPressed;
        public override Color ButtonPressedGradientEnd => ButtonFillSouthPressed;
        public override Color ButtonCheckedGradientBegin => CheckedButtonFill;
        public override Color ButtonCheckedGradientMiddle => CheckedButtonFill;
        public override Color ButtonCheckedGradientEnd => CheckedButtonFill;
        public override Color ButtonCheckedHighlightBorder => CheckedGlow;
        public override Color CheckBackground => CheckedButtonFill;
        public override Color CheckSelectedBackground => CheckedButtonFillHot;
        public override Color CheckPressedBackground => CheckedButtonFillHot;
        public override Color SeparatorDark => SeparatorNorth;
        public override Color SeparatorLight => SeparatorSouth;
        public override Color GripDark => ButtonBorder;
        public override Color GripLight => Glow;
        public override Color OverflowButtonGradientBegin => BackgroundNorth;
        public override Color OverflowButtonGradientMiddle => BackgroundNorth;
        public override Color OverflowButtonGradientEnd => BackgroundSouth;
        public override Color ToolStripContentPanelGradientBegin => BackgroundNorth;
        public override Color ToolStripContentPanelGradientEnd => BackgroundSouth;
    }
}
