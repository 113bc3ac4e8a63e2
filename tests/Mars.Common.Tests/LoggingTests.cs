/*
 * Checks that Log.GetFileNames reports the file of a log4net FileAppender that BasicConfigurator
 * attached, and that Log.Info writes to it.
 */
using System.IO;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Mars.Common.Logging;
using Xunit;

namespace Mars.Common.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void FileNamesNameTheConfiguredFileAppendersFile()
        {
            var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".log");
            var appender = new FileAppender { File = file, Layout = new SimpleLayout() };
            appender.ActivateOptions();
            BasicConfigurator.Configure(appender);

            Log.Info("written");

            Assert.Contains(Path.GetFullPath(file), Log.GetFileNames());
            // Closing the appender first flushes and releases the file so that it can be read.
            appender.Close();
            Assert.Contains("written", File.ReadAllText(file));
        }
    }
}
