/*
 * Collects crash diagnostics for one exception into a fresh folder under the temp path, then
 * uploads them or copies them to a folder the user picks. The constructor fixes the file-name
 * prefix and the lists of extra files and registry keys. Generate must run next: it creates the
 * folder, a screenshot, the text report, the config dump, the registry dump and copies of the
 * extra files. AddReportSection, SendReport and SaveReport all work on those generated files, and
 * AddReportSection does nothing until the report file exists. Dispose deletes the folder, so it
 * has to come after any sending or saving.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Management;
using System.Windows.Forms;

using Mars.Common.Tools;
using Microsoft.Win32;

namespace Mars.Common.Exceptions
{
	public class ErrorReport : IDisposable
	{
		private readonly string serialNumber;
		private readonly Exception exception;
		private readonly string reportFilePrefix;
		private readonly string tempFolder;
		public bool IsTerminating { get; }

		/// <summary>
		/// All generated files share tempFolder and reportFilePrefix, so for an application named
		/// Scan the report is &lt;temp folder&gt;\Scan_&lt;12-digit timestamp&gt;_bugreport.txt.
		/// </summary>
		public string ReportFileName
		{
			get { return Path.Combine(this.tempFolder, this.reportFilePrefix + "bugreport.txt"); }
		}

		public string ScreenFileName
		{
			get { return Path.Combine(this.tempFolder, this.reportFilePrefix + "screenshot.jpg"); }
		}

		public string RegistryFileName
		{
			get { return Path.Combine(this.tempFolder, this.reportFilePrefix + "registry.txt"); }
		}

		public string ConfigFileName
		{
			get { return Path.Combine(this.tempFolder, this.reportFilePrefix + "config.txt"); }
		}

		public string ApplicationName { get; }

		private readonly List<string> additionalFiles = new List<string>();
		private readonly List<string> registryKeys = new List<string>();

		public ErrorReport(string applicationName, string serialNumber, Exception ex,
			List<string> settingsFiles, List<string> registrySettings, bool isTerminating)
		{
			this.IsTerminating = isTerminating;
			this.serialNumber = serialNumber;
			this.exception = ex;
			this.ApplicationName = applicationName;
			// The timestamp has one-second resolution, so two reports made in the same second get
			// the same prefix; their files still stay apart because each report uses its own GUID
			// folder.
			this.reportFilePrefix = this.ApplicationName + "_" + DateTime.Now.ToString("yyMMddHHmmss") + "_";
			// The caller's list is used directly, so the log and scanner log paths it lacks are
			// appended to it.
			this.additionalFiles = settingsFiles ?? new List<string>();

			// Except drops log paths already in the list, and duplicates among the log paths
			// themselves; ToList materialises the filtered paths before AddRange appends them to
			// the list they were compared against.
			this.additionalFiles.AddRange(Mars.Common.Logging.Log.GetFileNames().Except(this.additionalFiles).ToList());
			this.additionalFiles.AddRange(AppInfo.GetTwainLogPath().Except(this.additionalFiles).ToList());
			this.registryKeys = registrySettings ?? new List<string>();
			// GetTempPath ends with a directory separator, so plain concatenation yields a new
			// GUID-named subfolder path; the folder itself is created only by Generate.
			this.tempFolder = Path.GetTempPath() + Guid.NewGuid();
		}

		/// <summary>
		/// The folder is created first because the screenshot and every report file below are
		/// written into it.
		/// </summary>
		public void Generate()
		{
			Directory.CreateDirectory(this.tempFolder);
			Screenshot.CaptureTo(this.ScreenFileName);
			this.CreateReportFiles();
		}

		public void Dispose()
		{
			DeleteDirectory(this.tempFolder);
		}

		/// <summary>
		/// Appends a section to an already generated report; empty text, or a report that Generate
		/// has not written yet, makes it a no-op. With a null or empty name no header line is
		/// written, only a blank line and the text.
		/// </summary>
		public void AddReportSection(string sectionName, string sectionText)
		{
			if (string.IsNullOrEmpty(sectionText))
			{
				return;
			}
			if (!File.Exists(this.ReportFileName))
			{
				return;
			}

			using (StreamWriter writer = new StreamWriter(this.ReportFileName, true))
			{
				if (!string.IsNullOrEmpty(sectionName))
				{
					writer.WriteLine("############### " + sectionName + " ###############");
				}

				writer.WriteLine();
				writer.WriteLine(sectionText);
			}
		}

		/// <summary>
		/// Maps a source path to its copy in the folder: C:\Logs\app.log becomes
		/// &lt;tempFolder&gt;\&lt;prefix&gt;app.log. Sources with the same file name in different
		/// directories map to the same copy.
		/// </summary>
		private string GenerateFilePath(string fileName)
		{
			return Path.Combine(this.tempFolder, this.reportFilePrefix + Path.GetFileName(fileName));
		}

		/// <summary>
		/// Builds the upload list from the folder's paths: the report always, the screenshot if
		/// asked for, and with settings the config dump, the copied extra files and, when registry
		/// keys were configured, the registry dump. It sets the report name on the caller's
		/// reportInfo and returns SoapReportSender's result.
		/// </summary>
		public bool SendReport(bool sendScreenshot, bool sendSettings, ErrorReportInfo reportInfo)
		{
			List<String> reportFiles = new List<string> { this.ReportFileName };

			if (sendScreenshot)
			{
				reportFiles.Add(this.ScreenFileName);
			}

			if (sendSettings)
			{
				reportFiles.Add(this.ConfigFileName);

				reportFiles.AddRange(this.additionalFiles.Select(this.GenerateFilePath));

				if (this.registryKeys.Count > 0)
				{
					reportFiles.Add(this.RegistryFileName);
				}
			}

			reportInfo.ReportName = string.Format("{0} Error Report {1}", this.ApplicationName, DateTime.Now);
			return SoapReportSender.SendReport(reportInfo, reportFiles.ToArray());
		}

		/// <summary>
		/// Writes the registry dump, the copies of the extra files, the text report and the config
		/// dump into the temp folder; the three generated files are overwritten if present.
		/// </summary>
		private void CreateReportFiles()
		{
			if (this.registryKeys.Count > 0)
			{
				string filePath = Path.Combine(this.tempFolder, this.RegistryFileName);
				if (File.Exists(filePath))
				{
					File.Delete(filePath);
				}

				using (StreamWriter writer = new StreamWriter(filePath, false))
				{
					foreach (string keyPath in this.registryKeys)
					{
						writer.WriteLine(keyPath);
						// Keys are read from HKEY_CURRENT_USER only; a missing key leaves just its
						// path line in the dump, and each value of a found key is written as name
						// = value.
						using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath))
						{
							if (key == null)
							{
								continue;
							}

							foreach (string valueName in key.GetValueNames())
							{
								writer.WriteLine(string.Format("{0} = {1}", valueName, key.GetValue(valueName)));
							}
						}
					}
				}
			}

			// Only files that exist are copied. A copy that fails is skipped silently, so one bad
			// file does not stop the report; this includes a second source whose file name
			// collides with an earlier copy, since File.Copy does not overwrite.
			foreach (string fileName in this.additionalFiles.Where(File.Exists))
			{
				try
				{
					File.Copy(fileName, this.GenerateFilePath(fileName));
				}
				catch
				{
					// ignored
				}
			}

			string textReport = this.GetTextReport();
			using (StreamWriter stream = new StreamWriter(this.ReportFileName, false))
			{
				stream.Write(textReport);
			}

			string configReport = GetConfigReport();
			using (StreamWriter stream = new StreamWriter(this.ConfigFileName, false))
			{
				stream.Write(configReport);
			}
		}

		/// <summary>
		/// Copies every file in the temp folder into dir, replacing files of the same name. A
		/// read-only destination is set to Normal first because File.Delete fails on read-only
		/// files. A missing dir returns without copying, and copy errors reach the caller.
		/// </summary>
		public void SaveReport(string dir)
		{
			if (!Directory.Exists(dir))
			{
				return;
			}

			foreach (string file in Directory.GetFiles(this.tempFolder).Where(File.Exists))
			{
				string destFile = Path.Combine(dir, Path.GetFileName(file) ?? "");
				if (File.Exists(destFile))
				{
					File.SetAttributes(destFile, FileAttributes.Normal);
					File.Delete(destFile);
				}
				File.Copy(file, destFile);
			}
		}
		
		/// <summary>
		/// Deletes the top-level files and then the folder itself. Any failure is swallowed, and
		/// whatever remains stays on disk.
		/// </summary>
		private static void DeleteDirectory(string dir)
		{
			if (!Directory.Exists(dir))
				return;

			try
			{
				foreach (string file in Directory.GetFiles(dir))
				{
					File.SetAttributes(file, FileAttributes.Normal);
					File.Delete(file);
				}
				Directory.Delete(dir);
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// Dumps the default config file and then every file in the profiles directory as text. A
		/// read failure writes the exception message in place of the content. A failure while
		/// listing or reading profiles ends that section at that point.
		/// </summary>
		private static string GetConfigReport()
		{
			StringBuilder builder = new StringBuilder();
			builder.AppendLine("############### Default config: ").AppendLine();
			try
			{
				builder.AppendLine(File.ReadAllText(Profiles.Environment.DefaultConfFile));
			}
			catch (Exception e)
			{
				builder.AppendLine(e.Message);
			}

			builder.AppendLine();
			builder.AppendLine("############### Profiles: ").AppendLine();

			try
			{
				foreach (string fileName in Directory.GetFiles(Profiles.Environment.ProfilesDir))
				{
					builder.AppendFormat("#### {0}: ", fileName).AppendLine().AppendLine();
					builder.AppendLine(File.ReadAllText(fileName)).AppendLine();
				}
			}
			catch (Exception e)
			{
				builder.AppendLine(e.Message);
			}

			return builder.ToString();
		}

		/// <summary>
		/// Builds the readable report section by section: header, system, process, assemblies,
		/// exception, the startup folder's files and USB devices. A single catch covers all of it,
		/// so an exception keeps the sections already written and appends the error with its
		/// formatted details.
		/// </summary>
		public string GetTextReport()
		{
			StringBuilder builder = new StringBuilder();

			try
			{
				builder.AppendFormat("Application Name:         {0}", this.ApplicationName).AppendLine();
				builder.AppendFormat("SerialNumber:             {0}", this.serialNumber).AppendLine();
				builder.AppendLine();

				#region System Info
				{
					builder.AppendLine("############### System Information ###############").AppendLine();

					builder.AppendFormat("Date and Time:            {0}", DateTime.Now).AppendLine();

					ManagementObject wmiComputerSystem = WmiUtils.SafeGetFirstFromWMIQuery("SELECT * FROM Win32_ComputerSystem", builder);
					ManagementObject wmiOperatingSystem = WmiUtils.SafeGetFirstFromWMIQuery("SELECT * FROM Win32_OperatingSystem", builder);
					ManagementObject wmiProcessor = WmiUtils.SafeGetFirstFromWMIQuery("SELECT * FROM Win32_Processor", builder);
					// This query uses the SystemDrive value of the operating-system object, so it
					// must follow the Win32_OperatingSystem query.
					ManagementObject wmiSystemDrive = WmiUtils.SafeGetFirstFromWMIQuery("SELECT * FROM Win32_LogicalDisk " +
						"WHERE Name = '" + WMI.SafeGetVal(wmiOperatingSystem, "SystemDrive") + "'",
						builder);
					ManagementObject wmiVideoCard = WmiUtils.SafeGetFirstFromWMIQuery("SELECT * FROM Win32_VideoController", builder);

					builder.AppendFormat("User name:                {0}", WMI.SafeGetVal(wmiComputerSystem, "UserName")).AppendLine();
					builder.AppendFormat("OS version:               {0} {1}", WMI.SafeGetVal(wmiOperatingSystem, "Caption"), WMI.SafeGetVal(wmiOperatingSystem, "Version")).AppendLine();
					builder.AppendFormat("Machine name:             {0}", WMI.SafeGetVal(wmiOperatingSystem, "CSName")).AppendLine();
					builder.AppendFormat("Time zone:                {0}", TimeZoneInfo.Local).AppendLine();
					builder.AppendFormat("CPU:                      {0}", WMI.SafeGetVal(wmiProcessor, "Name")).AppendLine();
					builder.AppendFormat("Total physical memory:    {0} Kb", WMI.SafeGetVal(wmiOperatingSystem, "TotalVisibleMemorySize")).AppendLine();
					builder.AppendFormat("Total virtual memory:     {0} Kb", WMI.SafeGetVal(wmiOperatingSystem, "TotalVirtualMemorySize")).AppendLine();
					builder.AppendFormat("Free physical memory:     {0} Kb", WMI.SafeGetVal(wmiOperatingSystem, "FreePhysicalMemory")).AppendLine();
					builder.AppendFormat("Free virtual memory:      {0} Kb", WMI.SafeGetVal(wmiOperatingSystem, "FreeVirtualMemory")).AppendLine();

					long systemDriveFreeMb = 0;
					try
					{
						// FreeSpace is in bytes, and dividing by 1024 * 1024 gives whole
						// megabytes; for example, 5368709120 becomes 5120. A missing or unparsable
						// value leaves 0 in the report.
						systemDriveFreeMb = long.Parse(WMI.SafeGetVal(wmiSystemDrive, "FreeSpace").ToString()) / (1024 * 1024);
					}
					catch
					{
						// ignored
					}

					builder.AppendFormat("System drive free space:  {0} Mb", systemDriveFreeMb).AppendLine();
					builder.AppendFormat("Video mode:               {0}", WMI.SafeGetVal(wmiVideoCard, "VideoModeDescription")).AppendLine();
				}
				builder.AppendLine();

				#endregion

				#region Process info

				builder.AppendLine("############### Process Information ###############").AppendLine();

				Process thisProc = Process.GetCurrentProcess();

				builder.AppendFormat("File name:                {0}", thisProc.MainModule.ModuleName).AppendLine();
				builder.AppendFormat("Start time:               {0}", thisProc.StartTime).AppendLine();
				builder.AppendFormat("Process ID:               {0}", thisProc.Id).AppendLine();
				// WorkingSet64 is in bytes; integer division by 1024 gives whole kilobytes.
				builder.AppendFormat("Process memory:           {0} Kb", thisProc.WorkingSet64 / 1024).AppendLine();

				builder.AppendLine();
				#endregion

				#region Assemblies Info

				builder.AppendLine("############### Assemblies Information ###############").AppendLine();

				// With no entry assembly (a host started from unmanaged code) this library's
				// assembly is listed instead.
				Assembly compiledAssembly = Assembly.GetEntryAssembly() ?? typeof(ErrorReport).Assembly;
				List<AssemblyName> asms = new List<AssemblyName>();
				asms.Add(compiledAssembly.GetName());
				// Only the entry assembly and the assemblies it references directly are listed,
				// not every loaded assembly.
				asms.AddRange(compiledAssembly.GetReferencedAssemblies());
				foreach (AssemblyName asm in asms)
				{
					builder.Append(asm).AppendLine();
				}

				builder.AppendLine();
				#endregion

				#region Exception info
				if (this.exception != null)
				{
					builder.AppendLine("############### Exception Information ###############").AppendLine();
					builder.Append(ExceptionFormatter.Format(this.exception));
					builder.AppendLine();
				}
				#endregion

				// Every file under the application's startup folder is listed with its size and
				// file version.
				List<string> files = GetFilesRecursive(Application.StartupPath);

				builder.AppendLine("############### Files list ###############").AppendLine();
				foreach (string file in files)
				{
					builder.AppendLine(file);
				}
				builder.AppendLine();

				#region USB Info

				builder.AppendLine("############### Connected USB devices ###############").AppendLine();
				// Every Plug and Play device whose ID starts with USB is printed.
				ManagementObjectCollection usbDevices = WMI.GetAllFromWMIQuery("SELECT * FROM Win32_PnPEntity WHERE DeviceID LIKE 'USB%'");
				foreach (ManagementBaseObject usbDevice in usbDevices)
				{
					WmiUtils.PrintItem(usbDevice, builder);
				}
				#endregion
			}
			catch (Exception e)
			{
				builder.Append("Error while getting fault report.").AppendLine();
				builder.Append(ExceptionFormatter.Format(e));
			}

			return builder.ToString();
		}

		/// <summary>
		/// Walks the tree depth-first with an explicit stack instead of recursion. An exception
		/// while listing a directory, or while reading a file's size or version, ends that
		/// directory's pass. Files already added stay, but the directory's remaining files and its
		/// subdirectories are skipped.
		/// </summary>
		private static List<string> GetFilesRecursive(string baseDir)
		{
			List<string> filesList = new List<string>();
			Stack<string> dirs = new Stack<string>();

			dirs.Push(baseDir);

			while (dirs.Count > 0)
			{
				string currDir = dirs.Pop();

				try
				{
					foreach (string file in Directory.GetFiles(currDir, "*.*"))
					{
						FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(file);
						FileInfo fi = new FileInfo(file);
						filesList.Add(file + " Size: " + fi.Length + "   Version: " + fvi.FileVersion);
					}

					foreach (string dir in Directory.GetDirectories(currDir))
					{
						dirs.Push(dir);
					}
				}
				catch
				{
					// ignored
				}
			}

			return filesList;
		}
	}
}
