using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;

namespace Mars.Common.Controls
{

    /// <summary>
    /// Abstract ComboBoxEx.
    /// </summary>
    public abstract class ComboBoxEx : ComboBox
    {
        private ToolStripControlHost tsch;
        private int dropDownHeight = 106;
        private readonly ToolStripDropDown tsdd = new ToolStripDropDown();

        /// <summary>
        /// Constructor
        /// </summary>
        protected ComboBoxEx()
        {
            // Keeps the native list one pixel high. The real pop-up is tsdd, sized through the
            // DropDownHeight below that hides the base property.
            base.DropDownHeight = 1;
        }

        /// <summary>
        /// On create handle
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The host is built only once a handle exists, so tsch stays null until then.
            BuildInternalHost();
        }

        /// <summary>
        /// On drop down, event
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            // Skips reopening while the pop-up is already shown.
            if (!tsdd.Visible)
            {
                //resize to the needed size
                tsch.Control.Size = GetDropSize();
                tsch.Control.Dock = DockStyle.Fill;
                // show the drop down
                tsdd.Show(this, 0, this.Height);
                // resize the dropdow to the new size
                tsdd.Size = tsch.Size;
                // fix the position
                tsch.Control.Location = new Point(0, 0);
                // Moves focus into the hosted control so it receives keyboard input.
                tsch.Focus();
                if (DropDown != null)
                    DropDown(this, e);
                // Subscribers to the base ComboBox event are told too.
                base.OnDropDown(e);
            }
        }

        /// <summary>
        /// Disposes the owned pop-up with its host and hosted control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                tsdd.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Get the drop size
        /// </summary>
        protected Size GetDropSize()
        {
            // Uses the hiding DropDownHeight, not the base value of 1. For example, width 120 and
            // height 106 give a 120×106 pop-up.
            return new Size(this.Width, DropDownHeight);
        }

        /// <summary>
        /// Create the internal host
        /// </summary>
        private void BuildInternalHost()
        {
            tsdd.BackColor = this.BackColor;
            tsdd.AutoSize = false;
            tsch = new ToolStripControlHost(OnCreateHost());
            tsch.AutoSize = false;
            tsch.BackColor = tsdd.BackColor;
            tsch.Control.Location = new Point(0, 0);
            tsdd.Items.Add(tsch);
            tsdd.Closed += new ToolStripDropDownClosedEventHandler(OnToolStripDropDownClosed);
        }

        /// <summary>
        /// Called on drop down closed
        /// </summary>
        private void OnToolStripDropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Raised only while the handle exists, so no event comes from a control whose handle
            // is gone.
            if (IsHandleCreated && DropDownClosed != null)
                DropDownClosed(this, e);
        }

        /// <summary>
        /// Promoted the DropDown event
        /// </summary>
        public new event EventHandler DropDown;

        /// <summary>
        /// Promoted the DropDownClosed event
        /// </summary>
        public new event EventHandler DropDownClosed;

        /// <summary>
        /// Called to create the host
        /// </summary>
        protected abstract Control OnCreateHost();

        /// <summary>
        /// The drop down drop height
        /// </summary>
        [DefaultValue(106)]
        public virtual new int DropDownHeight
        {
            get { return dropDownHeight; }
            set { dropDownHeight = value; }
        }
    }

}
