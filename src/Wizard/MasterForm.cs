/*
 * A host window for a wizard. It has a header with the page title and description, a panel where
 * the current page control is docked, and Back, Next and Cancel buttons. Button clicks are
 * re-raised as the form's own Back, Next and Cancel events, and the IMasterForm members let a
 * controller drive the window without touching its controls.
 */
using System;
using System.Windows.Forms;

using Mars.Common.Tools;

namespace Mars.Common.Wizard
{
    public partial class MasterForm : Form, IMasterForm
    {
        /// <summary>
        /// Each event starts with an empty handler, so Invoke works with no subscribers.
        /// </summary>
        public event EventHandler Cancel = (s, e) => {};
        public event EventHandler Next = (s, e) => {};
        public event EventHandler Back = (s, e) => { };
        public event EventHandler Dump = (s, e) => { };

        public MasterForm()
        {
            InitializeComponent();
            // GetFormTitle is virtual, and the base returns the Text that InitializeComponent
            // loaded from resources, so this must run after InitializeComponent.
            SetFormTitle();
            // The forwarded events pass the form as sender, not the button.
            btnCancel.Click += (s, e) => Cancel.Invoke(this, EventArgs.Empty);
            btnNext.Click += (s, e) => Next.Invoke(this, EventArgs.Empty);
            btnBack.Click += (s, e) => Back.Invoke(this, EventArgs.Empty);
        }

        #region Title form
        private void SetFormTitle()
        {
            Text = GetFormTitle();
        }

        protected virtual string GetFormTitle()
        {
            return Text;
        }
        #endregion

        /// <summary>
        /// The explicit implementation maps IMasterForm.Load onto the Form's own Load event.
        /// </summary>
        event EventHandler IMasterForm.Load
        {
            add { Load += value; }
            remove { Load -= value; }
        }

        void IMasterForm.Close()
        {
            Close();
        }

        DialogResult IMasterForm.ShowDialog()
        {
            return ShowDialog();
        }

        public void EnableBackButton(bool enable)
        {
            btnBack.Enabled = enable;
        }

        public void EnableNextButton(bool enable)
        {
            btnNext.Enabled = enable;
        }

        public void ShowPage(IWizardPage page)
        {
            lblPageTitle.Text = page.Title;
            lblPageDescription.Text = page.Description;
            // The page must be a UserControl, or the cast throws InvalidCastException.
            UserControl pageControl = (UserControl)page;
            pageControl.Parent = pnlPageContainer;
            pageControl.Dock = DockStyle.Fill;
            // Setting Parent already added the page, so the panel is cleared and the page
            // re-added; this drops the previous page without disposing it, so it can be shown
            // again later.
            pnlPageContainer.Controls.Clear();
            pnlPageContainer.Controls.Add(pageControl);
            // Refresh repaints at once, so the new page is visible before the caller continues.
            Refresh();
        }

        public void SetNextButtonText(string text)
        {
            btnNext.Text = text;
        }

        public void SetCancelButtonText(string text)
        {
            btnCancel.Text = text;
        }
    }
}
