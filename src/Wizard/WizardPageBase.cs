/*
 * Base for wizard pages: a UserControl that supplies a title and description for the header, no-op
 * lifecycle hooks, and helpers that raise Done and Ready.
 */
using System;
using System.Windows.Forms;

namespace Mars.Common.Wizard
{
    public class WizardPageBase : UserControl, IWizardPage
    {
        /// <summary>
        /// Empty default handlers let OnDone and OnReady raise the events without null checks.
        /// </summary>
        public event EventHandler<PageEventArgs> Done = (s, e) => { };
        public event EventHandler<Tools.EventArgs<bool>> Ready = (s, e) => { };

        public string Title { get; protected set; }
        public string Description { get; protected set; }

        public virtual void OnBeforeShow()
        { }

        public virtual void OnShown()
        { }

        /// <summary>
        /// Returning Unknown makes the wizard take the next page in order; an override can return
        /// another Page key.
        /// </summary>
        public virtual Page OnBeforeLeave()
        {
            return Page.Unknown;
        }

        protected void OnDone(PageEventArgs e)
        {
            Done(this, e);
        }

        protected void OnReady(bool isReady)
        {
            // The flag travels in Data, which the wizard uses to enable or disable Next.
            Ready(this, new Tools.EventArgs<bool> { Data = isReady });
        }
    }
}
