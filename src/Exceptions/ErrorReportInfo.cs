/*
 * Carries the report name and the user's e-mail and comment to the report sender.
 */
namespace Mars.Common.Exceptions
{
	public class ErrorReportInfo
	{
		public string ReportName { get; set; }
		public string UserMail { get; set; }
		public string UserComment { get; set; }
	}
}
