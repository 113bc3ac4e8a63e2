/*
 * Records a key combination: each key press while focused replaces HotKey with the key and
 * modifier flags, and the setter shows it as text in a child label that fills the control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    public class HotKeyEditor : Control
    {
        private readonly Label label;

        public HotKey HotKey
        {
            get
            {
                return hotKey;
            }
            set
            {
                hotKey = value;
                // Only the property setter refreshes the label, so assign through HotKey rather
                // than the field.
                label.Text = hotKey.ToEditString();
            }
        }
        private HotKey hotKey = new HotKey();

        public HotKeyEditor()
        {
            Controls.Add(label = new Label());
            label.Dock = DockStyle.Fill;
            label.BackColor = Color.White;
            label.TextAlign = ContentAlignment.MiddleLeft;
            // The label covers the control and takes the clicks, so this passes focus back for
            // OnKeyDown.
            label.Click += (s, e) => Focus();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var p = base.CreateParams;
                p.ClassName = "EDIT";
                p.Style |= 0xC0;
                p.ExStyle &= ~0x200;
                p.Style &= ~0x800000;
                // The 0x200 bit cleared above is set again here, so it ends up set.
                p.ExStyle |= 0x200;

                return p;
            }
        }

        protected override bool IsInputChar(char charCode)
        {
            return true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Every press, even a modifier alone, replaces the whole value.
            HotKey = new HotKey
            {
                Control = e.Control,
                Shift = e.Shift,
                Alt = e.Alt,
                Key = e.KeyCode
            };
        }
    }
}
