using System;

namespace Mars.Common.Tools
{
	/// <summary>
	/// Version numbers come from Environment.OSVersion; without a compatibility manifest it can
	/// report an older version than the real one.
	/// </summary>
	public static class OSVersionUtils
	{
		#region OS version
		/// <summary>
		/// текущая версия ОС выше, чем Windows XP
		/// </summary>
		public static bool IsWinXpOrHigher
		{
			get
			{
				var os = Environment.OSVersion;
				// Major 5 with minor 1 or more counts as XP (5.1, 5.2); any major above 5 counts
				// as higher.
				return os.Platform == PlatformID.Win32NT
					&& (os.Version.Major > 5 || IsWinXp);
			}
		}

		/// <summary>
		/// текущая версия ОС - Windows XP
		/// </summary>
		public static bool IsWinXp
		{
			get
			{
				var os = Environment.OSVersion;
				// No platform check here, unlike the other properties.
				return os.Version.Major == 5
					&& (os.Version.Minor >= 1);
			}
		}
		/// <summary>
		/// текущая версия ОС выше, чем Windows Vista
		/// </summary>
		public static bool IsWinVistaOrHigher
		{
			get
			{
				var os = Environment.OSVersion;
				return os.Platform == PlatformID.Win32NT
					   && (os.Version.Major >= 6);
			}
		}

		/// <summary>
		/// текущая версия ОС - Windows 10
		/// </summary>
		public static bool IsWin10
		{
			get
			{
				var os = Environment.OSVersion;
				return os.Platform == PlatformID.Win32NT
					   && (os.Version.Major == 10);
			}
		}
		#endregion

		/// <summary>
		/// Шорткат для получения WMI.Win32_OperatingSystem.Caption
		/// </summary>
		/// <returns></returns>
		public static string GetOsCaption()
		{
			try
			{
				// Any failure, including a query that returns no rows, is turned into an error
				// text, so callers always get a string.
				return (string)WMI.SafeGetVal(WMI.GetFirstFromWMIQuery("SELECT * FROM Win32_OperatingSystem"), "Caption");
			}
			catch (Exception e)
			{
				return $"<Error: {e.Message}>";
			}
		}
	}
}
