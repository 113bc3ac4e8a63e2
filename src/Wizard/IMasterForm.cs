using System;
using System.Windows.Forms;

namespace Mars.Common.Wizard
{
    /// <summary>
    /// The window that hosts a wizard's pages and its navigation buttons.
    /// </summary>
    public interface IMasterForm
    {
        event EventHandler Load;
        event EventHandler Next;
        event EventHandler Back;
        event EventHandler Cancel;

        DialogResult ShowDialog();
        void Close();
        void EnableBackButton(bool enable);
        void EnableNextButton(bool enable);
        void ShowPage(IWizardPage page);
        void SetNextButtonText(string text);
    }
}
