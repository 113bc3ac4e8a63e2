using System.Collections.Generic;
using System.Windows.Forms;

namespace Mars.Common.Controls
{
    /// <summary>
    /// A key with its modifiers, as the HotKeyEditor records it.
    /// </summary>
    public class HotKey
    {
        public bool Control { get; set; }
        public bool Shift { get; set; }
        public bool Alt { get; set; }
        public Keys Key { get; set; }

        /// <summary>
        /// Modifiers first, then the key, e.g. "Ctrl+Shift+A"; a modifier key pressed alone
        /// shows only the modifiers.
        /// </summary>
        public string ToEditString()
        {
            var parts = new List<string>();
            if (Control)
                parts.Add("Ctrl");
            if (Shift)
                parts.Add("Shift");
            if (Alt)
                parts.Add("Alt");
            if (Key != Keys.None && Key != Keys.ControlKey && Key != Keys.ShiftKey && Key != Keys.Menu)
                parts.Add(Key.ToString());
            return string.Join("+", parts);
        }
    }
}
