/*
 * Sends report files by mail through a SOAP mail service. SendReport probes the configured server
 * URLs in order and uses the first whose Info call reports it enabled. It then reads each existing
 * file into an attachment and builds the mail body from the user comment and the attachment names.
 */
using System;
using System.IO;
using System.Linq;
using Mars.Common.Properties;

namespace Mars.Common.Tools
{
    public static class SoapReportSender
    {

        /// <summary>
        /// Points the shared service object at url as a side effect. An unreachable server or any
        /// error counts as disabled.
        /// </summary>
        static bool IsServerEnabled(MarsSOAPMailServerService msss, string url)
        {
            msss.Url = url;
            try
            {
                var info = msss.Info();
                return info.enabled;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static MarsSOAPMailServerService FindFirstAvailableServer()
        {
            var server = new MarsSOAPMailServerService();
            // Any stops at the first enabled server, so the service object keeps that server's
            // URL. If none is enabled, null is returned and the report is not sent.
            var serverIsFound = Settings.Default.SOAPServersList.Cast<string>()
                .Any(url => IsServerEnabled(server, url + "srv.php"));
            if (!serverIsFound)
                return null;
            return server;
        }

        public static bool SendReport(Exceptions.ErrorReportInfo reportInfo, string[] files)
        {
            MarsSOAPMailServerService ms = FindFirstAvailableServer();
            if (ms == null)
                return false;
            ms.Timeout = 50000;
            ms.Info();
            // Entries for missing or empty paths stay null, so both arrays keep the same indices
            // as files.
            object[] attachments = new object[files.Length];
            string[] attachmentsNames = new string[files.Length];
            string extMailBody = reportInfo.UserComment + "\r\n\r\nAttachments:\r\n";
            for (int i = 0; i < files.Length; ++i)
            {
                string fileName = files[i];
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                    continue;
                extMailBody += Path.GetFileName(fileName) + "\r\n";
                var attachment = File.ReadAllBytes(fileName);
                attachments[i] = attachment;
                attachmentsNames[i] = Path.GetFileName(fileName);
            }
            reportInfo.UserMail = reportInfo.UserMail.Replace(' ', '_');
            return ms.SendMail(reportInfo.UserMail, reportInfo.UserMail,
                               reportInfo.ReportName, Resources.BugReportMail,
                               Settings.Default.CCMail, "",
                               extMailBody, "", attachments, attachmentsNames);

        }

    }
}
