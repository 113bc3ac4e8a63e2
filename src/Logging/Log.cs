using System.Collections.Generic;
using System.Linq;
using log4net;
using log4net.Appender;

namespace Mars.Common.Logging
{
    /// <summary>
    /// The library's log over log4net; the application configures log4net.
    /// </summary>
    public static class Log
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Log));

        public static void Info(object message) => log.Info(message);

        public static void InfoFormat(string format, params object[] args) => log.InfoFormat(format, args);

        public static void Warn(object message) => log.Warn(message);

        public static void Error(object message) => log.Error(message);

        public static void ErrorFormat(string format, params object[] args) => log.ErrorFormat(format, args);

        /// <summary>
        /// The files that the configured file appenders write, for the error reports to attach.
        /// </summary>
        public static IEnumerable<string> GetFileNames()
        {
            return LogManager.GetAllRepositories()
                .SelectMany(repository => repository.GetAppenders())
                .OfType<FileAppender>()
                .Select(appender => appender.File)
                .Where(file => !string.IsNullOrEmpty(file))
                .Distinct()
                .ToList();
        }
    }
}
