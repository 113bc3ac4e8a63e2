/*
 * Checks whether a newer release exists and, if the user agrees, opens its download link. A local
 * version file in the startup folder supplies the installed version, the address of a remote
 * version document and the download link. The remote document's version is then fetched and
 * compared with the local one. CheckUpdate is the entry point: with checkDate set, it first
 * consults the saved update period and last-update time, and it turns each outcome into a message
 * box. CheckSite must run before DoUpdate, because it fills downloadUrl and both versions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

using Mars.Common.Exceptions;
using Mars.Common.Logging;

namespace Mars.Common.Updates
{
    public class Updater
    {
        /// <summary>
        /// These are the file name and the root-element attribute names. All five attributes are
        /// read from the local document, but only the three version numbers from the remote one.
        /// </summary>
        private const string VersionFileName = "version.xml";
        private const string AttrVersionName = "version";
        private const string AttrSubVersionName = "subversion";
        private const string AttrReleaseName = "release";
        private const string AttrXmlName = "xml";
        private const string AttrDownloadName = "download";

        /// <summary>
        /// Both versions are set by CheckSite; SiteVersion is set only when the remote read
        /// succeeds.
        /// </summary>
        private System.Version LocalVersion { get; set; }
        private System.Version SiteVersion { get; set; }

        private String downloadUrl;

        private void DoUpdate()
        {
            // Process.Start with a URL hands it to the shell to open.
            Process.Start(downloadUrl);
            // The time is recorded only when the download is started, so declining the prompt
            // leaves the next dated check due.
            Properties.Settings.Default.LastUpdated = DateTime.Now;
            Properties.Settings.Default.Save();
        }

        private static UpdaterCheckResult CheckDate()
        {
            UpdatePeriod updatePeriod = Properties.Settings.Default.UpdatePeriod;
            // An unset LastUpdated counts as DateTime.MinValue, so the first dated check allows an
            // update.
            DateTime lastUpdated = Properties.Settings.Default["LastUpdated"] == null ? DateTime.MinValue : Properties.Settings.Default.LastUpdated;

            DateTime nextTime;
            // Monthly is taken as 30 days. For example, if the last update was on day 1 at noon, a
            // weekly check passes from day 8 at noon. Any other period makes dated checks report
            // None.
            switch (updatePeriod)
            {
                case UpdatePeriod.Weekly:
                    nextTime = lastUpdated.AddDays(7);
                    break;
                case UpdatePeriod.Monthly:
                    nextTime = lastUpdated.AddDays(30);
                    break;
                default:
                    return UpdaterCheckResult.None;
            }

            return DateTime.Now >= nextTime ?
                UpdaterCheckResult.CanUpdate :
                UpdaterCheckResult.None;
        }

        private UpdaterCheckResult CheckSite()
        {
            // The version file is looked for next to the executable.
            String localFileName = Path.Combine(Application.StartupPath, VersionFileName);
            // Check local xml-meta-file
            if (!File.Exists(localFileName))
            {
                return UpdaterCheckResult.LocalXmlFileNotFound;
            }

            String updateAddress;

            // Read local xml-meta-file
            try
            {
                // Any failure in this block, such as an unreadable file, a missing attribute or a
                // non-numeric value, maps to LocalXmlFileIncorrect.
                XmlDocument doc = new XmlDocument();
                doc.Load(localFileName);

                XmlElement root = doc.DocumentElement;
                if (root == null)
                {
                    throw new MarsException("Version element is missing. Filename: " + localFileName);
                }


                XmlAttributeCollection attrs = root.Attributes;

                // The three attributes become major, minor and build; e.g. version=2,
                // subversion=5, release=1 gives 2.5.1.
                LocalVersion = new System.Version(
                    GetIntAttribute(attrs, AttrVersionName),
                    GetIntAttribute(attrs, AttrSubVersionName),
                    GetIntAttribute(attrs, AttrReleaseName)
                );

                downloadUrl = GetStringAttribute(attrs, AttrDownloadName);
                // The xml attribute holds the address of the remote version document fetched
                // below.
                updateAddress = GetStringAttribute(attrs, AttrXmlName);
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return UpdaterCheckResult.LocalXmlFileIncorrect;
            }

            // Get info from Site
            try
            {
                // This protocol setting is static, so it also applies to later requests elsewhere
                // in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                XmlDocument doc = new XmlDocument();

                WebRequest request = WebRequest.Create(updateAddress);
                // The timeout is in milliseconds; a timeout, a network error or a malformed reply
                // all yield UpdateError.
                request.Timeout = 5000;
                using (WebResponse response = request.GetResponse())
                    doc.Load(response.GetResponseStream());

                if (doc.DocumentElement == null)
                {
                    throw new MarsException("Version element is missing.");
                }

                XmlAttributeCollection attrs = doc.DocumentElement.Attributes;

                SiteVersion = new System.Version(
                        GetIntAttribute(attrs, AttrVersionName),
                        GetIntAttribute(attrs, AttrSubVersionName),
                        GetIntAttribute(attrs, AttrReleaseName)
                    );
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return UpdaterCheckResult.UpdateError;
            }


            // Only a strictly newer site version offers an update; e.g. local 2.5.1 against site
            // 2.6.0 gives CanUpdate, while against 2.5.1 it gives None.
            return (SiteVersion > LocalVersion) ? UpdaterCheckResult.CanUpdate : UpdaterCheckResult.None;
        }

        /// <summary>
        /// Reads a required attribute's text and throws MarsException when the attribute is absent.
        /// </summary>
        private static String GetStringAttribute(XmlAttributeCollection attrs, String name)
        {
            if (attrs == null)
            {
                throw new ArgumentException("attrs");
            }
            XmlAttribute attr = attrs[name];
            if (attr == null)
            {
                throw new MarsException("Cannot find attribute " + name);
            }
            return attr.InnerText;
        }

        private static int GetIntAttribute(XmlAttributeCollection attrs, String name)
        {
            if (attrs == null)
            {
                throw new ArgumentException("attrs");
            }
            XmlAttribute attr = attrs[name];
            if (attr == null)
            {
                throw new MarsException("Cannot find attribute " + name);
            }
            // int.Parse throws on non-numeric text, and the caller's catch turns that into a
            // result code.
            return int.Parse(attr.InnerText);
        }

        /// <summary>
        /// With checkDate true the run is treated as automatic: it stays silent when the period
        /// hasn't elapsed or no newer version exists, and it still reports errors.
        /// </summary>
        public static void CheckUpdate(bool checkDate)
        {
            String caption = AppInfo.ProductName;

            try
            {
                if (checkDate)
                {
                    // When the period has not elapsed, no request is sent and nothing is shown.
                    if (CheckDate() != UpdaterCheckResult.CanUpdate)
                    {
                        return;
                    }
                }

                // A fresh instance per check holds the versions and URL that CheckSite fills and
                // DoUpdate uses.
                Updater updater = new Updater();

                UpdaterCheckResult updateStatus = updater.CheckSite();
                switch (updateStatus)
                {
                    case UpdaterCheckResult.LocalXmlFileNotFound:
                        MessageBox.Show(Properties.Resources.UpdateLocalXmlFileNotFound, caption, MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                        break;
                    case UpdaterCheckResult.LocalXmlFileIncorrect:
                        MessageBox.Show(Properties.Resources.UpdateLocalXmlFileInvalid, caption, MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                        break;
                    case UpdaterCheckResult.UpdateError:
                        MessageBox.Show(String.Format(Properties.Resources.UpdateError, AppInfo.ProductName), caption, MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                        break;
                    case UpdaterCheckResult.CanUpdate:
                        // The prompt shows the product name and both versions; only Yes starts the
                        // download and records the time.
                        if (MessageBox.Show(
                                String.Format(Properties.Resources.UpdatePresents, AppInfo.ProductName, updater.LocalVersion, updater.SiteVersion),
                                caption,
                                MessageBoxButtons.YesNo
                                ) == DialogResult.Yes)
                        {
                            updater.DoUpdate();
                        }
                        break;
                    case UpdaterCheckResult.None:
                        // The "latest installed" message is shown only on a manual check.
                        if (!checkDate)
                        {
                            MessageBox.Show(String.Format(Properties.Resources.UpdateLatestInstalled, AppInfo.ProductName), caption, MessageBoxButtons.OK,
                                            MessageBoxIcon.Asterisk);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // This catches failures outside CheckSite, such as reading settings or starting
                // the download, and reports them as an update error.
                Log.Error(ex.ToString());
                MessageBox.Show(String.Format(Properties.Resources.UpdateError, AppInfo.ProductName), caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
