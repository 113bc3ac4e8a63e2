/*
 * Supplies the provider named "Common" that the user-scoped Settings properties use.
 */
namespace Mars.Common.Profiles
{
	internal class CommonSettingsProvider: CoreSettingsProvider
	{
		public CommonSettingsProvider() : base("Common")
		{
		}
	}
}
