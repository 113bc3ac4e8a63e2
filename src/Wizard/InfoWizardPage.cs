using System.Security.Permissions;

namespace Mars.Common.Wizard
{
	public class InfoWizardPage : WizardPageBase
	{
		public override void OnBeforeShow()
		{
			// An info page has nothing to fill in: it is done and ready as soon as it is shown, so
			// Next (or Done on the last page) is enabled by itself.
			OnDone(PageEventArgs.Default);
			OnReady(true);
		}
	}
}
