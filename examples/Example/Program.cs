/*
 * Sets up the application identity, a log4net log file in the user data folder and the crash
 * handler, then runs a one-button window whose click throws, so the unhandled-exception path can
 * be seen from end to end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Mars.Common;
using Mars.Common.Exceptions;
using Mars.Common.Logging;

namespace Example
{
    /// <summary>
    /// A window with one button whose click throws: the crash handler shows its report dialog.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            AppInfo.Init("Example", DeviceType.Unknown, ProductType.Designer, false, new string[0]);

            Directory.CreateDirectory(AppInfo.UserDataDir);
            var appender = new FileAppender
            {
                File = Path.Combine(AppInfo.UserDataDir, "example.log"),
                Layout = new PatternLayout("%date %-5level %logger - %message%newline")
            };
            // log4net applies File and Layout only in ActivateOptions, so without this call the
            // appender would not open its file.
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);

            UnhandledExceptionsHandler.Start();
            Log.Info("Example started");

            var button = new Button { Text = "Throw an exception", Location = new Point(12, 12), Size = new Size(260, 40) };
            // Nothing catches this exception, so it escapes the Click handler.
            button.Click += (sender, e) => throw new InvalidOperationException("The example's button was pressed.");
            var form = new Form { Text = "Example", ClientSize = new Size(284, 64), StartPosition = FormStartPosition.CenterScreen };
            form.Controls.Add(button);
            Application.Run(form);
        }
    }
}
