/*
 * Binds a control property to a named setting on one settings object, so that edits are written to
 * the setting as the property changes.
 */
using System.Configuration;
using System.Windows.Forms;

namespace Mars.Common.Tools
{
	public class SettingsBinder
	{
		private readonly ApplicationSettingsBase settings;

		public SettingsBinder(ApplicationSettingsBase settings)
		{
			this.settings = settings;
		}

		public void AddBinging(Control control, string propertyName, string settingName)
		{
			control.DataBindings.Add(propertyName, settings, settingName, true, DataSourceUpdateMode.OnPropertyChanged);
		}
	}
}
