/*
 * Holds two shared static loggers, named "CliLog" and "SlaveLog", each created when its class is
 * first used.
 */
namespace Mars.Common.Logging
{
    public static class CliLog
    {
        public const string Name = "CliLog";
        public static MarsLogger Instance { get; } = new MarsLogger(Name);
    }

    public static class SlaveLog
    {
        public static MarsLogger Instance { get; } = new MarsLogger("SlaveLog");
    }
}
