/*
 * A wizard page: it raises Ready and Done, and is called before it shows, once it is shown, and
 * before it is left.
 */
using System;
using Mars.Common.Tools;

namespace Mars.Common.Wizard
{
    public interface IWizardPage
    {
        event EventHandler<PageEventArgs> Done;
        event EventHandler<EventArgs<bool>> Ready;

        string Title { get; }
        string Description { get; }

        void OnBeforeShow();
        void OnShown();
        Page OnBeforeLeave();
    }
}
