using System.Management;

namespace Mars.Common.Tools
{
	public static class WMI
	{
		public static ManagementObject GetFirstFromWMIQuery(string queryText)
		{
			// The searcher and the collection are disposed here; the object taken from them stays.
			using (var mos = new ManagementObjectSearcher(queryText))
			using (var mosQueryCollection = mos.Get())
			{
				var e = mosQueryCollection.GetEnumerator();
				ManagementObject mo = null;

				if (e.MoveNext())
					
					mo = e.Current as ManagementObject;

				// Null when the query returns no rows.
				return mo;
			}
		}

		public static ManagementObjectCollection GetAllFromWMIQuery(string queryText)
		{
			var mos = new ManagementObjectSearcher(queryText);
			// The caller owns the returned collection and should dispose it.
			return mos.Get();
		}

		// Если mo имеет свойство ManagementObject.SystemProperties["Path"].Path вида root\cimv2:Win32_Fan.DeviceID="FAN1300",VariableSpeed="false"
		// то mo[key] может, например, вернуть ошибку в случае [mo.CimClass["Totaldiskspace"]] == Singed16
		public static object SafeGetVal(ManagementObject mo, string key)
		{
			try
			{
				// A null mo ends up in the catch and also returns the error text.
				return mo[key];
			}
			catch
			{
				return $"[error while getting: {key}]";
			}
		}
	}
}
