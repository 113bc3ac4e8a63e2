/*
 * Holds a report's name, plus the user's mail address and comment.
 */
namespace Mars.Common.Tools
{
    public class ErrorReportInfo
    {
        public string ReportName { get; set; }
        public string UserMail { get; set; }
        public string UserComment { get; set; }
    }
}
