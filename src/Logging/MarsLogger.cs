/*
 * Wraps a log4net logger fetched by name from this assembly's repository, so each instance writes
 * under its own name; it offers only info and warning calls.
 */
using log4net;

namespace Mars.Common.Logging
{
    /// <summary>
    /// A named log4net logger, such as CliLog or SlaveLog.
    /// </summary>
    public class MarsLogger
    {
        private readonly ILog log;

        public MarsLogger(string name)
        {
            log = LogManager.GetLogger(typeof(MarsLogger).Assembly, name);
        }

        public void Info(object message) => log.Info(message);

        public void InfoFormat(string format, params object[] args) => log.InfoFormat(format, args);

        public void WarnFormat(string format, params object[] args) => log.WarnFormat(format, args);
    }
}
