using System.Security.Permissions;

namespace Mars.Common.Wizard
{
	public class InfoWizardPage : WizardPageBase
	{
		public override void OnBeforeShow()
		{
			// Completes the page before it is shown, so the wizard moves past it without showing
			// it.
			OnDone(PageEventArgs.Default);
		}
	}
}
