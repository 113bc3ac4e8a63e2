/*
 * Checks error reports end to end: generating the report files, saving them to a folder, sending
 * them through a local SoapMailServer, the older Tools.ErrorReport with its dialog, and the
 * unhandled-exception dialog. Generate points AppInfo.CommonDataDir at a new folder before each
 * report. The send tests swap the SOAPServersList setting and restore the old list in finally
 * blocks, since that setting is shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Mars.Common.Exceptions;
using Mars.Common.Properties;
using Xunit;
using static Mars.Common.Tests.TestHelpers;

namespace Mars.Common.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Gets a free loopback port by binding to port 0, then releases it so a server, or an
        /// address with no listener, can use it.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static ErrorReport Generate(string attachedFile)
        {
            // Each call sets CommonDataDir to a new, empty folder before the report is made.
            AppInfo.CommonDataDir = NewFolder();
            var report = new ErrorReport("App", "SN-1", new InvalidOperationException("boom"),
                new List<string> { attachedFile }, null, false);
            report.Generate();
            return report;
        }

        [Fact]
        public void GeneratedReportHoldsItsSectionsAndTheException()
        {
            using (var report = Generate("missing.conf"))
            {
                // A section added after Generate still appears in the report file, as the User
                // Comment check below shows.
                report.AddReportSection("User Comment", "it broke");
                var text = File.ReadAllText(report.ReportFileName);

                // Each section opens with a row of hashes followed by its title.
                foreach (var section in new[] { "System Information", "Process Information", "Assemblies Information",
                             "Exception Information", "Files list", "Connected USB devices", "User Comment" })
                    Assert.Contains("############### " + section, text);
                // The serial number is written with its label padded to a fixed column.
                Assert.Contains("SerialNumber:             SN-1", text);
                Assert.Contains("boom", text);
                Assert.True(File.Exists(report.ScreenFileName));
                // The attached name points at no file here, yet the config file is expected to
                // hold the default config text.
                Assert.Contains("Default config", File.ReadAllText(report.ConfigFileName));
            }

            // The older report, which Exeptions/ErrorReportDialog takes, also holds the thrown exception.
            try { throw new ArgumentException("old boom"); }
            catch (ArgumentException thrown)
            {
                // The exception is thrown and caught so that it carries a stack trace, which the
                // report prints with this file's name and a line number.
                using (var older = new Mars.Common.Tools.ErrorReport("App", "SN-1", thrown, null, null, false))
                {
                    var text = File.ReadAllText(older.ReportFileName);
                    // Type and message are written on consecutive lines, with their labels padded
                    // to the same column.
                    Assert.Contains("Exception Type:           System.ArgumentException" + Environment.NewLine
                        + "Exception Message:        old boom", text);
                    Assert.Contains("ReportTests.cs: line ", text);
                }
            }
        }

        [Fact]
        public void SaveReportCopiesTheReportFilesIntoAFolder()
        {
            var settings = Path.Combine(NewFolder(), "app.conf");
            File.WriteAllText(settings, "setting=1");
            using (var report = Generate(settings))
            {
                var target = NewFolder();
                // SaveReport copies the report, the screen capture and the attached file, which
                // gets a name ending in _app.conf.
                report.SaveReport(target);

                var names = Directory.GetFiles(target).Select(Path.GetFileName).ToList();
                Assert.Contains(Path.GetFileName(report.ReportFileName), names);
                Assert.Contains(Path.GetFileName(report.ScreenFileName), names);
                Assert.Contains(names, name => name.EndsWith("_app.conf"));
            }
        }

        [Fact]
        public void SendReportDeliversTheReportThroughTheFirstServerThatAnswers()
        {
            var settings = Path.Combine(NewFolder(), "app.conf");
            File.WriteAllText(settings, "setting=1");
            var outbox = NewFolder();
            var port = FreePort();
            // The current server list is kept so that the finally block can restore it whatever
            // happens in the test.
            var servers = (StringCollection)Settings.Default["SOAPServersList"];
            try
            {
                using (var server = new SoapMailServer.SoapMailServer(port, outbox))
                using (var report = Generate(settings))
                {
                    server.Start();
                    // The first address uses a second free port with nothing listening, so the
                    // send has to move on to the real server.
                    Settings.Default["SOAPServersList"] = new StringCollection { $"http://127.0.0.1:{FreePort()}/", $"http://127.0.0.1:{port}/" };

                    var info = new ErrorReportInfo { UserMail = "user@example.org", UserComment = "it broke" };
                    // With both flags on, the mail should carry the user's address, the comment
                    // and the attachments.
                    Assert.True(report.SendReport(true, true, info));

                    // The outbox must hold exactly one mail folder.
                    var mail = Directory.GetDirectories(outbox).Single();
                    var text = File.ReadAllText(Path.Combine(mail, "mail.txt"));
                    Assert.Contains("From: user@example.org <user@example.org>", text);
                    Assert.Contains("To: bugreport@support.example", text);
                    Assert.Contains("Subject: App Error Report", text);
                    Assert.Contains("it broke", text);
                    // The sent report must match the file on disk byte for byte.
                    Assert.Equal(File.ReadAllBytes(report.ReportFileName), File.ReadAllBytes(Path.Combine(mail, Path.GetFileName(report.ReportFileName))));
                    Assert.True(File.Exists(Path.Combine(mail, Path.GetFileName(report.ScreenFileName))));
                    Assert.Equal("setting=1", File.ReadAllText(Directory.GetFiles(mail, "*_app.conf").Single()));
                }

                using (var report = Generate(settings))
                    Assert.False(report.SendReport(false, false, new ErrorReportInfo { UserMail = "" }));
            }
            finally
            {
                Settings.Default["SOAPServersList"] = servers;
            }
        }
    
        [Fact]
        public void OlderDialogSendsNoHintAsTheCommentOrTheAddress()
        {
            var outbox = NewFolder();
            var port = FreePort();
            var servers = (StringCollection)Settings.Default["SOAPServersList"];
            try
            {
                using (var server = new SoapMailServer.SoapMailServer(port, outbox))
                {
                    server.Start();
                    Settings.Default["SOAPServersList"] = new StringCollection { $"http://127.0.0.1:{port}/" };
                    // This older report is built without Generate; the dialog sends it when
                    // btnSend is clicked.
                    var report = new Mars.Common.Tools.ErrorReport("App", "SN-1", new InvalidOperationException("boom"), null, null, false);
                    using (var dialog = new Mars.Common.Exeptions.ErrorReportDialog(report))
                    {
                        dialog.Show();
                        ((Button)dialog.Controls["btnSend"]).PerformClick();
                    }

                    var mail = Directory.GetDirectories(outbox).Single();
                    // Nothing was typed, so the From header holds an empty address, and the
                    // dialog's hint text must not be sent as a comment.
                    Assert.Contains("From:  <>", File.ReadAllText(Path.Combine(mail, "mail.txt")));
                    foreach (var file in Directory.GetFiles(mail, "*.txt"))
                        Assert.DoesNotContain("Add comment to report", File.ReadAllText(file));
                }
            }
            finally
            {
                Settings.Default["SOAPServersList"] = servers;
            }
        }

        [Fact]
        public void HandlerShowsTheGeneratedReportWithContinueOffForATerminatingError()
        {
            // Init sets the product name that the dialog caption is expected to show.
            AppInfo.Init("Crashy", DeviceType.Unknown, ProductType.Designer, false, new string[0]);
            string caption = null, reportText = null;
            bool? continueEnabled = null;
            // A WinForms timer ticks on this thread while the dialog runs, so it can find, read
            // and close the dialog; HandleException is not expected to return before then.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog type is matched by name; until the dialog appears, a tick does
                // nothing and waits for the next one.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ExceptionDialog");
                if (dialog == null)
                    return;
                timer.Stop();
                caption = dialog.Text;
                continueEnabled = dialog.Controls["btnContinue"].Enabled;
                // The report the dialog holds is read from its private errorReport field.
                var report = (ErrorReport)dialog.GetType().GetField("errorReport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                reportText = File.ReadAllText(report.ReportFileName);
                dialog.Close();
            };
            timer.Start();

            // HandleException is private and static, so it is called through reflection; the true
            // argument marks the error as terminating, which should disable Continue.
            typeof(UnhandledExceptionsHandler).GetMethod("HandleException", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new InvalidOperationException("fatal"), true });

            Assert.Equal("Error: Crashy", caption);
            Assert.False(continueEnabled);
            // The report that was shown carries the exception message.
            Assert.Contains("fatal", reportText);
        }
    }
}
