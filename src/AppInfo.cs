/*
 * Holds the application's identity, version and data folders in static properties for the whole
 * process. Init must run first: it reads version.xml from the executable's folder, builds
 * ProductName from the name, product and device, and derives the user, common and temp folders
 * from CompanyName and ProductName. LoadCustomizedStrings can then replace the product name,
 * company and sales text from a registry key for this executable folder under LocalMachine, and it
 * rebuilds the three folders. GetTwainLogPath searches the product registry key for a TWAIN entry
 * that points at the running executable.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Mars.Common.Tools;
using Microsoft.Win32;

namespace Mars.Common
{
	public static class AppInfo
	{
		/// <summary>
		/// Subkey under LocalMachine\SOFTWARE that both ProductRegKeyName and AppRegKeyName build
		/// on.
		/// </summary>
		private const string RegKeyName = "inPhoto4";

		/// <summary>
		/// Default value that the registry value "Manufacturer" can replace. Because it is part of
		/// every data folder path, replacing it also moves those folders.
		/// </summary>
		public static string CompanyName { get; private set; } = "PeltaRia";
		public static string ProductName { get; private set; }
		public static string Name { get; private set; }
		public static DeviceType Device { get; private set; }
		/// <summary>
		/// Kept private. Callers only see it through IsCapture and IsID.
		/// </summary>
		private static ProductType Product { get; set; }
		public static bool IsCapture => Product == ProductType.Capture;
		public static bool IsID => Product == ProductType.ID;
		public static bool IsCli { get; private set; }

		public static string Version { get; private set; }

		public static string HelpUrl { get; private set; }

		public static string TempDir { get; private set; }

		public static string Sales { get; private set; }

		/// <summary>
		/// Has a public setter, but Init and a successful LoadCustomizedStrings both overwrite it.
		/// </summary>
		public static string CommonDataDir { get; set; }

		public static string UserDataDir { get; set; }

		public static string[] ConfigFiles { get; private set; }

		public static string SerialNumber { get; set; }

		public static CultureInfo SystemUICulture { get; private set; }

		public static void Init(string name, DeviceType device, ProductType product, bool isCli, string[] configFiles)
		{
			name.NotNullOrEmpty(nameof(name));
			configFiles.NotNull(nameof(configFiles));
			ConfigFiles = configFiles;

			Name = name;
			(Version, HelpUrl) = LoadVersionXml();

			Device = device;
			Product = product;

			// Example: name "App" with product Capture and device Unknown gives "App Capture".
			// Designer adds no product word, and Unknown adds no device word.
			ProductName = name;
			if (Product != ProductType.Designer)
				ProductName += " " + Product;
			if (Device != DeviceType.Unknown)
				ProductName += " " + Device;

			IsCli = isCli;

			// Example: company C and product name "App Capture" give %AppData%\C\App Capture. The
			// common folder uses the machine-wide ProgramData root instead.
			UserDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CompanyName, ProductName);
			CommonDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName, ProductName);
			TempDir = Path.Combine(UserDataDir, "temp");

			// Default sales text as newline-separated lines. The registry value "Sales" can
			// replace it.
			Sales = "PeltaRia" + "\n" + "http://peltaria.example" + "\n" + "e-mail: sales@peltaria.example";
			// Stored at Init time, so later changes to the thread's UI culture do not change this
			// value.
			SystemUICulture = Thread.CurrentThread.CurrentUICulture;
		}

		public static string ExecutableDir => Application.StartupPath;

		/// <summary>
		/// LocalMachine\SOFTWARE
		/// </summary>
		private static string ProductRegKeyName => @"SOFTWARE\" + RegKeyName;

		/// <summary>
		/// LocalMachine\SOFTWARE\product\exePath
		/// </summary>
		private static string AppRegKeyName => ProductRegKeyName + @"\" + ExecutableDir.Replace('\\', '/');

		/// <summary>
		/// For loading LocalMachine\SOFTWARE\product, read-only
		/// </summary>
		public static RegistryKey OpenProductRegKey() => Registry.LocalMachine.OpenSubKey(ProductRegKeyName);

		/// <summary>
		/// For loading LocalMachine\SOFTWARE\product\exePath, read-only
		/// </summary>
		public static RegistryKey OpenAppRegKey() => Registry.LocalMachine.OpenSubKey(AppRegKeyName);

		private static (string version, string helpUrl) LoadVersionXml()
		{
			// These defaults are returned unchanged when version.xml is absent.
			var version = "<unknown>";
			var helpUrl = "https://peltaria.example";

			var path = Path.Combine(ExecutableDir, "version.xml");

			if (!File.Exists(path))
				return (version, helpUrl);

			var versionXml = new XmlDocument();
			versionXml.Load(path);

			var attributes = versionXml.DocumentElement.Attributes;
			// Joins three attributes of the root element. For example, version="4" subversion="2"
			// release="7" gives "4.2.7".
			version = $"{attributes["version"].InnerText}.{attributes["subversion"].InnerText}.{attributes["release"].InnerText}";

			// help_url is optional. When it is missing, the default help address is kept.
			var helpUrlNode = attributes["help_url"]?.InnerText;
			if (helpUrlNode != null)
				helpUrl = helpUrlNode;

			return (version, helpUrl);
		}

		/// <summary>
		/// Loads Customized String settings from Registry
		/// </summary>
		public static void LoadCustomizedStrings()
		{
			// The key is null when it does not exist. The using block disposes it once the values
			// have been read.
			using (var appReg = OpenAppRegKey())
			{
				// Leaving here also skips rebuilding the folders, so they keep the values Init
				// gave them.
				if (appReg == null) return;

				var prodName = appReg.GetValue("ProdName") as string;
				if (prodName != null)
					ProductName = prodName;

				var manuf = appReg.GetValue("Manufacturer") as string;
				if (manuf != null)
					CompanyName = manuf;

				// Only a multi-string registry value casts to string[]. Any other kind of value
				// gives null, and the default text is kept. Example: {"A","B"} gives "A\nB\n",
				// where every line, including the last, ends with a newline.
				var strings = appReg.GetValue("Sales") as string[];
				if (strings != null)
					Sales = strings.Aggregate("", (current, s) => current + s + "\n");
			}

			// Rebuilt here because CompanyName or ProductName may have changed above.
			UserDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CompanyName, ProductName);
			CommonDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CompanyName, ProductName);
			TempDir = Path.Combine(UserDataDir, "temp");
		}

		/// <summary>
		/// Gets path to TWAIN log.
		/// </summary>
		/// <returns></returns>
		public static Maybe<string> GetTwainLogPath()
		{
			// Walks every subkey whose name contains "twain" in any letter case. It keeps the
			// subkey whose EXEPath equals the running executable's full path, then reads its
			// TempPath. One leading backslash is removed because Path.Combine would treat "\A\tmp"
			// as rooted and drop the AppData part. Example: "\A\tmp" becomes %AppData%\A\tmp, and
			// the ".." step turns that into %AppData%\A\twain-transfer.log.
			var twainLogPath =
				from prodKey in OpenProductRegKey().ToMaybe()
				from subKeyName in prodKey.GetSubKeyNames()
				where subKeyName.ToLower().Contains("twain")
				from subKey in prodKey.OpenSubKey(subKeyName).ToMaybe()
				from exePath in (subKey.GetValue("EXEPath", "") as string).ToMaybe()
				where exePath == Application.ExecutablePath
				from tempPath in (subKey.GetValue("TempPath", "") as string).ToMaybe()
				let sTempPath = tempPath.StartsWith("\\") ? tempPath.Remove(0, 1) : tempPath
				let appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
				select Path.GetFullPath(Path.Combine(appDataPath, sTempPath, "..", "twain-transfer.log"));

			// Takes the first match only. Null means no subkey matched.
			var logPath = twainLogPath.FirstOrDefault();
			if (logPath == null)
				return Maybe<string>.Nothing;
			return logPath;
		}
	}
}
