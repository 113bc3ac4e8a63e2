/*
 * Builds a crash report in a new temporary folder, then sends it or copies it elsewhere. The
 * constructor collects everything at once. It takes a screenshot and dumps the listed
 * HKEY_CURRENT_USER keys. It copies the settings and log files, and writes a text report (WMI
 * system data, process, assemblies, exception, startup-folder files, USB devices) and a config
 * report. Afterwards AddReportSection appends to the text report, SendReport passes a chosen
 * subset of files to SoapReportSender, and SaveReport copies the whole folder. Dispose deletes the
 * folder, so any sending or saving must happen before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Imaging;
using Mars.Common.Profiles;
using Environment = Mars.Common.Profiles.Environment;
using ManagementObject=System.Management.ManagementObject;

namespace Mars.Common.Tools
{
    public class ErrorReport : IDisposable
    {
        /// <summary>
        /// Paths of files to copy into the report folder. The constructor replaces this initial
        /// list with the caller's list or a new one, then appends the log file names.
        /// </summary>
        readonly List<string> additionalFiles = new List<string>();
        readonly List<string> registryKeys = new List<string>();
        readonly bool isTerminating;
        private readonly string appName;
        private readonly string serialNumber;
        private readonly Exception exception;
        /// <summary>
        /// Shared by every output file name so that all files of one report sort together. It is
        /// fixed in the constructor and used by both the name properties and GenerateFilePath.
        /// </summary>
        private readonly string reportFilePrefix;
        /// <summary>
        /// A per-report folder under the system temp path, named by a new GUID so that concurrent
        /// reports get separate folders. Dispose removes it.
        /// </summary>
        private readonly string tempFolder;
        public bool IsTerminating { get { return isTerminating; } }
        /// <summary>
        /// These absolute paths are rebuilt from the folder and the prefix each time they are read.
        /// For example, app "Mars" gives "Mars_&lt;yyMMddHHmmss&gt;_bugreport.txt" inside
        /// tempFolder.
        /// </summary>
        public string ReportFileName { get { return Path.Combine(tempFolder, reportFilePrefix + "bugreport.txt"); } }
        public string ScreenFileName { get { return Path.Combine(tempFolder, reportFilePrefix + "screenshot.jpg"); } }
        public string RegistryFileName { get { return Path.Combine(tempFolder, reportFilePrefix + "registry.txt"); } }
        public string ConfigFileName { get { return Path.Combine(tempFolder, reportFilePrefix + "config.txt"); } }
        public string ApplicationName { get { return appName; } }



        public ErrorReport(string applicationName, string serialNumber, Exception ex, List<string> settingsFiles, List<string> registrySettings, bool terminatingFlag)
        {
            isTerminating = terminatingFlag;
            exception = ex;
            appName = applicationName;
            this.serialNumber = serialNumber;

            // The timestamp runs from a two-digit year down to seconds. Two reports of one app
            // made within the same second share a prefix, but they still land in separate GUID
            // folders.
            reportFilePrefix = appName + "_" + DateTime.Now.ToString("yyMMddHHmmss") + "_";

            // The caller's list object is kept and extended in place by the AddRange below, so the
            // log file names also appear in the list the caller passed.
            additionalFiles = settingsFiles ?? new List<string>();
            additionalFiles.AddRange(Logging.Log.GetFileNames());

            registryKeys = registrySettings ?? new List<string>();
            tempFolder = Path.GetTempPath() + Guid.NewGuid();
            // Must exist before the screenshot and CreateReportFiles write into it.
            Directory.CreateDirectory(tempFolder);
            // The screenshot is taken before any report text is built, so it shows the screen as
            // close to the crash as possible. A failed capture leaves the report without it.
            try
            {
                MakeScreenshot(ScreenFileName);
            }
            catch { }
            // Exceptions from writing the report files propagate out of the constructor.
            CreateReportFiles();
        }

        public void Dispose()
        {
            // Removes the whole report, so the paths returned by the name properties no longer
            // exist afterwards.
            DeleteDirectory(tempFolder);
        }

        /// <summary>
        /// Appends a titled block to the text report. Null or empty text adds nothing, and a
        /// missing report file makes the call a no-op. A null or empty name writes the text without
        /// a header line.
        /// </summary>
        public void AddReportSection(string sectionName, string sectionText)
        {
            if (string.IsNullOrEmpty(sectionText))
                return;
            if (File.Exists(ReportFileName))
            {
                using (TextWriter w = new StreamWriter(this.ReportFileName, true)) //Using _appendFlag = True
                {
                    if (!string.IsNullOrEmpty(sectionName))
                    {
                        w.WriteLine("############### " + sectionName + " ###############");
                    }
                    w.WriteLine();
                    w.WriteLine(sectionText);
                }
            }
        }

        private string GenerateFilePath(string fileName)
        {
            return Path.Combine(tempFolder, reportFilePrefix + Path.GetFileName(fileName));
        }

        /// <summary>
        /// The text report is always included, and the screenshot, copied settings and registry
        /// dump are added on request; the config report is not attached here. Paths whose files do
        /// not exist are still passed, and the sender skips them.
        /// </summary>
        public bool SendReport(bool sendScreenshot, bool sendSettings, Exceptions.ErrorReportInfo reportInfo)
        {
            List<string> files = new List<string> {ReportFileName};
            if (sendScreenshot)
            {
                files.Add(ScreenFileName);
            }
            if (sendSettings)
            {
                // Settings are sent from their copies in the report folder, not from their
                // original locations.
                files.AddRange(additionalFiles.Select(GenerateFilePath));
                if (registryKeys.Count > 0)
                {
                    files.Add(RegistryFileName);
                }
            }
            // Sets the mail subject on the caller's info object, overwriting any ReportName it
            // already had.
            reportInfo.ReportName = String.Format("{0} Error Report {1}", appName, DateTime.Now);
            return SoapReportSender.SendReport(reportInfo, files.ToArray());
        }

        /// <summary>
        /// Writes the registry dump, copies of the extra files, the text report and the config
        /// report, in that order. All targets are in the report folder, and the report and config
        /// files are overwritten if present.
        /// </summary>
        private void CreateReportFiles()
        {
            if (registryKeys.Count > 0)
            {
                // RegistryFileName is already an absolute path, so Path.Combine returns it
                // unchanged.
                string registryFileFull = Path.Combine(tempFolder, RegistryFileName);
                if (File.Exists(registryFileFull))
                    File.Delete(registryFileFull);
                using (StreamWriter sw = new StreamWriter(registryFileFull, false))
                {
                    foreach (string key in registryKeys)
                    {
                        // Each key path is written as a header, followed by one "name = value"
                        // line per value. A key missing under HKEY_CURRENT_USER leaves just the
                        // header.
                        sw.WriteLine(key);
                        RegistryKey currentKey = Registry.CurrentUser.OpenSubKey(key);
                        try
                         {
                            if (currentKey != null)
                                foreach (string vn in currentKey.GetValueNames())
                                    sw.WriteLine(vn + " = " + currentKey.GetValue(vn));
                        }
                        finally
                        {
                            // Closes the key even when reading a value throws. Such an exception
                            // still ends the dump and leaves the constructor.
                            if (currentKey != null) currentKey.Dispose();
                        }
                    }
                }
            }
            // Missing files are skipped and failed copies are ignored, so the text report is still
            // written. File.Copy without overwrite fails when an earlier source already produced a
            // copy with the same target name.
            foreach (var file in additionalFiles.Where(File.Exists))
            {
                try
                {
                    File.Copy(file, GenerateFilePath(file));
                }
                catch { }
            }
            // GetTextReport reads the exception and serial number fields, so they must be set
            // before this call.
            string reportText = GetTextReport();
            using (StreamWriter sw = new StreamWriter(ReportFileName, false))
            {
                sw.Write(reportText);
            }
            string configReport = GetConfigReport();
            using (StreamWriter sw = new StreamWriter(ConfigFileName, false))
            {
                sw.Write(configReport);
            }
        }

        /// <summary>
        /// Copies every file in the report folder into dir. An existing file of the same name is
        /// deleted first, after clearing attributes such as read-only that would block deletion. A
        /// dir that does not exist makes the call do nothing.
        /// </summary>
        public void SaveReport(string dir)
        {
            if (!Directory.Exists(dir))
                return;

            string[] files = Directory.GetFiles(tempFolder);
            foreach (var file in files.Where(File.Exists))
            {
                string destFileName = Path.Combine(dir, Path.GetFileName(file) ?? "");
                if (File.Exists(destFileName))
                {
                    File.SetAttributes(destFileName, FileAttributes.Normal);
                    File.Delete(destFileName);
                }
                File.Copy(file, destFileName);
            }
        }

        /// <summary>
        /// Deletes the top-level files, then the folder itself. Any failure silently stops the rest
        /// and can leave the folder in place. The non-recursive Directory.Delete works because the
        /// report folder gets no subfolders here.
        /// </summary>
        private static void DeleteDirectory(string dir)
        {
            if (!Directory.Exists(dir))
                return;

            try
            {
                string[] files = Directory.GetFiles(dir);
                foreach(string file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                    File.Delete(file);
                }
                Directory.Delete(dir);
            }
            catch { }
        }

        /// <summary>
        /// Turns a failed WMI query into a null result plus an error block in the report, so one
        /// failing query does not end the whole report.
        /// </summary>
        static ManagementObject SafeGetFirstFromWMIQuery(string query, StringBuilder sb)
        {
            try
            {
                return WMI.GetFirstFromWMIQuery(query);
            }
            catch (Exception ex)
            {
                sb.Append(string.Format("Error while getting fault report ({0}).\r\n", query));
                sb.Append(ExceptionToString(ex));
                sb.Append("").AppendLine();
            }
            return null;
        }

        /// <summary>
        /// Writes the WMI object's text followed by one tab-indented line per property. Array
        /// values are joined with commas, e.g. {"a","b"} gives "a, b". A ClassGuid property also
        /// gets the default value of its device class key under HKLM, which is empty when that key
        /// is absent.
        /// </summary>
        private static void PrintItem(System.Management.ManagementBaseObject item, StringBuilder sb)
        {
            sb.AppendLine(item.ToString());
            foreach (System.Management.PropertyData pData in item.Properties)
            {
                object value = pData.Value;
                if (value is Array)
                {
                    value = String.Join(", ", ((Array)value).Cast<object>());
                }
                sb.AppendFormat("\t{0} = {1}", pData.Name, value).AppendLine();
                if (pData.Name == "ClassGuid")
                {
                    object classN = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Class\" + pData.Value, null, null);
                    sb.AppendFormat("\tClassGuidName = {0}", classN).AppendLine();
                }
            }
            sb.AppendLine();
        }

        /// <summary>
        /// Collects the default config file and every file in the profiles folder as plain text.
        /// Each part catches its own failure and records only the exception message, so a missing
        /// profiles folder still leaves the default config in the output.
        /// </summary>
        static string GetConfigReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("############### Default config: ").AppendLine();
            try
            {
                sb.AppendLine(File.ReadAllText(Environment.DefaultConfFile));
            }
            catch (Exception ex)
            {
                sb.AppendLine(ex.Message);
            }
            sb.AppendLine();
            sb.AppendLine("############### Profiles: ").AppendLine();
            try
            {
                foreach (string fileName in Directory.GetFiles(Environment.ProfilesDir))
                {
                    sb.AppendFormat("#### {0}: ", fileName).AppendLine().AppendLine();
                    sb.AppendLine(File.ReadAllText(fileName)).AppendLine();
                }
            }
            catch (Exception ex)
            {
                sb.AppendLine(ex.Message);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the report sections in a fixed order. Everything sits in one try, so an exception
        /// partway keeps the text already written and appends an error block after it. Queries made
        /// through SafeGetFirstFromWMIQuery report their own failures inline instead.
        /// </summary>
        public string GetTextReport()
        {
           var sb = new StringBuilder();
            try
            {
                sb.AppendFormat("Application Name:         {0}", appName).AppendLine();
                sb.AppendFormat("SerialNumber:             {0}", serialNumber).AppendLine();
                sb.AppendLine();
                sb.AppendLine("############### System Information ###############").AppendLine();
                sb.AppendFormat("Date and Time:            {0}", DateTime.Now).AppendLine();
                
                ManagementObject computerSystem = SafeGetFirstFromWMIQuery("SELECT * FROM Win32_ComputerSystem", sb);
                ManagementObject operatingSystem = SafeGetFirstFromWMIQuery("SELECT * FROM Win32_OperatingSystem", sb);
                ManagementObject winAccount = SafeGetFirstFromWMIQuery("SELECT * FROM Win32_Account WHERE Caption = '" + WMI.SafeGetVal(computerSystem, "UserName").ToString().Replace("\\", "\\\\").Replace("'", "\\'") + "'", sb);
                ManagementObject cpu = SafeGetFirstFromWMIQuery("SELECT * FROM Win32_Processor", sb);
                // Only the drive holding the system folder is queried, using the drive name
                // reported by the OS object, e.g. C:.
                ManagementObject drives = SafeGetFirstFromWMIQuery("SELECT * FROM Win32_LogicalDisk WHERE Name = '" + WMI.SafeGetVal(operatingSystem, "SystemDrive") + "'", sb);
                ManagementObject graphics = SafeGetFirstFromWMIQuery("SELECT * FROM Win32_VideoController", sb);
                sb.AppendFormat("User name:                {0}", WMI.SafeGetVal(computerSystem, "UserName")).AppendLine();
                sb.AppendFormat("User account description: {0}", WMI.SafeGetVal(winAccount, "Description")).AppendLine();
                sb.AppendFormat("OS version:               {0} {1}", WMI.SafeGetVal(operatingSystem, "Caption"), WMI.SafeGetVal(operatingSystem, "Version")).AppendLine();
                sb.AppendFormat("Machine name:             {0}", WMI.SafeGetVal(operatingSystem, "CSName")).AppendLine();
                sb.AppendFormat("Time zone:                {0}", TimeZoneInfo.Local).AppendLine();
                sb.AppendFormat("CPU:                      {0}", WMI.SafeGetVal(cpu, "Name")).AppendLine();
                sb.AppendFormat("Total physical memory:    {0} Kb", WMI.SafeGetVal(operatingSystem, "TotalVisibleMemorySize")).AppendLine();
                sb.AppendFormat("Total virtual memory:     {0} Kb", WMI.SafeGetVal(operatingSystem, "TotalVirtualMemorySize")).AppendLine();
                sb.AppendFormat("Free physical memory:     {0} Kb", WMI.SafeGetVal(operatingSystem, "FreePhysicalMemory")).AppendLine();
                sb.AppendFormat("Free virtual memory:      {0} Kb", WMI.SafeGetVal(operatingSystem, "FreeVirtualMemory")).AppendLine();
                long freeSpace = 0;
                try
                {
                    // FreeSpace is in bytes, and dividing by 1048576 gives whole megabytes, e.g.
                    // 53687091200 gives 51200. A missing or unparsable value leaves 0.
                    freeSpace = long.Parse(WMI.SafeGetVal(drives, "FreeSpace").ToString())/1048576;
                }
                catch
                {
                }
                sb.AppendFormat("System drive free space:  {0} Mb", freeSpace).AppendLine();
                sb.AppendFormat("Video mode:               {0}", WMI.SafeGetVal(graphics, "VideoModeDescription")).AppendLine();
                sb.AppendLine();
                sb.AppendLine("############### Process Information ###############").AppendLine();
                // Process data comes from the running process itself, not from WMI.
                Process process = Process.GetCurrentProcess();
                sb.AppendFormat("File name:                {0}", process.MainModule.ModuleName).AppendLine();
                sb.AppendFormat("Start time:               {0}", process.StartTime).AppendLine();
                sb.AppendFormat("Process ID:               {0}", process.Id).AppendLine();
                sb.AppendFormat("Process memory:           {0} Kb", process.WorkingSet64 / 1024).AppendLine();
                sb.AppendLine();
                sb.AppendLine("############### Assemblies Information ###############").AppendLine();
                // Lists the entry assembly and its direct references only; assemblies loaded
                // indirectly do not appear.
                Assembly app = Assembly.GetEntryAssembly();
                List<AssemblyName> assemblies = new List<AssemblyName> { app.GetName() };
                assemblies.AddRange(app.GetReferencedAssemblies());
                foreach (AssemblyName name in assemblies)
                {
                    sb.Append(name).AppendLine();
                }
                sb.AppendLine();
                if (exception != null)
                {
                    sb.AppendLine("############### Exception Information ###############").AppendLine();
                    sb.Append(ExceptionToString(exception));
                    sb.AppendLine();
                }
                // Lists every file under the startup folder and its subfolders with size and
                // version, so this section grows with the install.
                var filesList = GetFilesRecursive(Application.StartupPath);
                sb.AppendLine("############### Files list ###############").AppendLine();
                foreach (string s in filesList)
                {
                    sb.AppendLine(s);
                }
                sb.AppendLine();
                sb.AppendLine("############### Connected USB devices ###############").AppendLine();
                // Unlike the single-object queries, this one is not wrapped. A failure here falls
                // to the outer catch, after all earlier sections were written.
                var items = WMI.GetAllFromWMIQuery("SELECT * FROM Win32_PnPEntity WHERE DeviceID LIKE 'USB%'");
                foreach (var item in items)
                {
                    PrintItem(item, sb);
                }
            }
            catch (Exception ex)
            {
                sb.Append("Error while getting fault report.").AppendLine();
                sb.Append(ExceptionToString(ex));
            }
            return sb.ToString();
        }



        /// <summary>
        /// Walks the tree depth-first with an explicit stack instead of recursion. If a directory's
        /// listing or any file's version lookup throws, only the files read before the failure are
        /// kept. Its subdirectories are also not visited, because they are queued after its files.
        /// </summary>
        public static List<string> GetFilesRecursive(string baseDir)
        {
            List<string> fList = new List<string>();
            Stack<string> stack = new Stack<string>();
            stack.Push(baseDir);
            while (stack.Count > 0)
            {
                string currentDir = stack.Pop();
                try
                {
                    foreach (string f in Directory.GetFiles(currentDir, "*.*"))
                    {
                        FileVersionInfo v = FileVersionInfo.GetVersionInfo(f);
                        FileInfo i = new FileInfo(f);
                        fList.Add(string.Format("{0} Size: {1}   Version: {2}", f, i.Length, v.FileVersion));
                    }
                    foreach (string subDir in Directory.GetDirectories(currentDir))
                    {
                        stack.Push(subDir);
                    }
                }
                catch { }
            }
            return fList;
        }

        /// <summary>
        /// Captures only the primary screen at its full size, and saves it with the encoder and
        /// parameters from ConstImageCompressionStrategy.
        /// </summary>
        public static void MakeScreenshot(string fileName)
        {
            using (var image = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, PixelFormat.Format32bppArgb))
            using (var graphic = Graphics.FromImage(image))
            {
                // Lets pending window messages, such as repaints, run before the pixels are
                // copied.
                Application.DoEvents();
                graphic.CopyFromScreen(Screen.PrimaryScreen.Bounds.Location, Point.Empty,
                                       Screen.PrimaryScreen.Bounds.Size, CopyPixelOperation.SourceCopy);
                var compression = new ConstImageCompressionStrategy(40);

                image.Save(fileName, compression.Encoder, compression.EncoderParams);
            }
        }

        /// <summary>
        /// Formats an exception chain innermost first: the inner exception's text comes before the
        /// outer one, recursively, and each part ends with its stack trace. A null exception yields
        /// an empty string.
        /// </summary>
        private static string ExceptionToString(Exception ex)
        {
            if (ex == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            if (ex.InnerException != null)
            {
                sb.AppendLine("(Inner Exception)");
                sb.AppendLine(ExceptionToString(ex.InnerException));
                sb.AppendLine("(Outer Exception)");
            }
            sb.Append("Exception Source:         ");
            if (ex.Source != null)
            {
                sb.AppendLine(ex.Source);
            }
            sb.AppendFormat("Exception Type:           {0}", ex.GetType().FullName).AppendLine();
            sb.AppendFormat("Exception Message:        {0}", ex.Message).AppendLine();
            if (ex.TargetSite != null)
            {
                sb.AppendFormat("Exception Target Site:    {0}", ex.TargetSite.Name).AppendLine();
            }
            // COM, Win32 and SEH exceptions derive from ExternalException and carry a native error
            // code, which is recorded.
            if (ex is ExternalException)
            {
                sb.Append("Exception ErrorCode:      ");
                sb.Append((ex as ExternalException).ErrorCode).AppendLine();
            }
            sb.Append(GetStackTrace(ex));
            return sb.ToString();
        }

        /// <summary>
        /// Renders a frame as Namespace.Type.Method(name As Type, ...) followed by a location line.
        /// With symbols, the location is file, line and column. Without them, it is the parent
        /// assembly's file name and the native offset padded to five digits (42 gives 00042), plus
        /// the IL offset when known.
        /// </summary>
        private static string GetStackFrame(StackFrame frame)
        {
            var sb = new StringBuilder();
            MemberInfo member = frame.GetMethod();
            // Mono gives frames with no method, such as wrappers; they are left out.
            if (member?.DeclaringType == null)
                return string.Empty;
            sb.AppendFormat("   {0}.{1}.{2}", member.DeclaringType.Namespace, member.DeclaringType.Name, member.Name);
            ParameterInfo[] parms = frame.GetMethod().GetParameters();
            sb.Append("(");
            int paramIndex = 0;
            foreach (ParameterInfo param in parms)
            {
                // Writes a separator before every parameter after the first.
                if (++paramIndex > 1) sb.Append(", ");
                sb.AppendFormat("{0} As {1}", param.Name, param.ParameterType.Name);
            }
            sb.AppendLine(")");
            sb.Append("       ");
            if (string.IsNullOrEmpty(frame.GetFileName()))
            {
                sb.Append(Path.GetFileName(GetParentAssembly().CodeBase)).AppendFormat(": N {0:#00000}", frame.GetNativeOffset());
                if (frame.GetILOffset() != -1)
                {
                    sb.AppendFormat(", IL {0:#0000}", frame.GetILOffset());
                }
            }
            else
            {
                sb.Append(Path.GetFileName(frame.GetFileName()));
                sb.AppendFormat(": line {0:#0000}", frame.GetFileLineNumber());
                sb.AppendFormat(", col {0:#00}", frame.GetFileColumnNumber());
            }
            sb.AppendLine();
            return sb.ToString();
        }

        private static string GetStackTrace(Exception ex)
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.Append("---- Stack Trace ----");
            sb.AppendLine();
            // Passing true requests file and line data, which frames only carry where symbol files
            // were found.
            var stackTrace = new StackTrace(ex, true);
            StackFrame[] stackFrames = stackTrace.GetFrames();
            if (stackFrames != null)
            {
                foreach (StackFrame frame in stackFrames)
                {
                    sb.Append(GetStackFrame(frame));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Falls back to the calling assembly when there is no entry assembly, as when the code
        /// runs without a managed entry point.
        /// </summary>
        private static Assembly GetParentAssembly()
        {
            if (Assembly.GetEntryAssembly() == null)
            {
                return Assembly.GetCallingAssembly();
            }
            return Assembly.GetEntryAssembly();
        }


    }
}
