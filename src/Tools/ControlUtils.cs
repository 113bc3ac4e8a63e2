/*
 * Sets the Enabled state of any number of controls in one call.
 */
using System.Windows.Forms;

namespace Mars.Common.Tools
{
    public static class ControlUtils
    {
        public static void EnableControls(bool enable, params Control[] controls)
        {
            // With no controls passed, nothing changes.
            foreach (var control in controls)
            {
                control.Enabled = enable;
            }
        }
    }
}
