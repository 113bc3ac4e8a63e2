/*
 * Drives Updater.CheckUpdate end to end against files on disk. Each test writes a version.xml
 * beside the program that points through a file URI at a site.xml in a temp folder, then answers
 * the message boxes the check raises and compares their texts. A false argument gives the manual
 * check and true the scheduled one, which first consults UpdatePeriod and LastUpdated.
 * Settings.Default is shared by the whole process, so each test sets those two values itself
 * before checking.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Mars.Common.Properties;
using Mars.Common.Updates;
using Xunit;
using static Mars.Common.Tests.TestHelpers;

namespace Mars.Common.Tests
{
    public class UpdaterTests
    {
        /// <summary>
        /// Expected box texts, compared exactly, so any wording change in Updater must be copied
        /// here.
        /// </summary>
        private const string LatestInstalled = "Вы используете последнюю доступную версию: Updater.";
        private const string UpdatePresents = "Доступно обновление ПО. Обратитесь в службу поддержки для получения обновленной версии.";

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own empty folder.
        /// </summary>
        private readonly string folder = NewFolder();

        public UpdaterTests()
        {
            // Init runs before CommonDataDir is set, so the folder assignment is what stays in
            // effect.
            AppInfo.Init("Updater", DeviceType.Unknown, ProductType.Designer, false, new string[0]);
            AppInfo.CommonDataDir = folder;
        }

        /// <summary>
        /// The local version.xml names the site's version file and, as download address, a
        /// script that records that it was started.
        /// </summary>
        private string LocalXml(string siteFile) =>
            $"<update version=\"1\" subversion=\"2\" release=\"3\" xml=\"{new Uri(siteFile)}\" download=\"{Path.Combine(folder, "download.sh")}\" />";

        /// <summary>
        /// Splits a dotted version such as "1.3.0" into version 1, subversion 3 and release 0 for
        /// the site file. The local file is always 1.2.3, so 1.3.0 and 2.0.0 are newer and 1.2.3 is
        /// equal.
        /// </summary>
        private string Site(string version)
        {
            var parts = version.Split('.');
            var site = Path.Combine(folder, "site.xml");
            File.WriteAllText(site, $"<update version=\"{parts[0]}\" subversion=\"{parts[1]}\" release=\"{parts[2]}\" />");
            return site;
        }

        [Fact]
        public void NewerSiteVersionIsOfferedAndYesOpensTheDownload()
        {
            var opened = Path.Combine(folder, "opened");
            // The script creates the marker file, which shows that the download address was
            // started.
            File.WriteAllText(Path.Combine(folder, "download.sh"), "#!/bin/sh\ntouch " + opened + "\n");
            // The download address is started as a program, so the script must be executable.
            Process.Start("chmod", "+x " + Path.Combine(folder, "download.sh")).WaitForExit();
            // MinValue lets the later assertion show that the check itself stamped LastUpdated.
            Settings.Default.LastUpdated = DateTime.MinValue;

            WithStartupFile("version.xml", LocalXml(Site("1.3.0")), () =>
                Assert.Equal(new[] { UpdatePresents }, AnswerMessageBoxes(() => Updater.CheckUpdate(false), "Yes")));

            // The script runs in its own process, so wait up to 50 × 100 ms = 5 s for its marker.
            for (var i = 0; i < 50 && !File.Exists(opened); i++)
                Thread.Sleep(100);
            Assert.True(File.Exists(opened));
            Assert.True(DateTime.Now - Settings.Default.LastUpdated < TimeSpan.FromMinutes(1));
            // LastUpdated must also be written to the saved settings file, not only held in
            // memory.
            Assert.Contains("LastUpdated", File.ReadAllText(Path.Combine(folder, "defaultSettings.conf")));
        }

        [Fact]
        public void EqualVersionIsReportedOnlyForAManualCheck()
        {
            Settings.Default.UpdatePeriod = UpdatePeriod.Weekly;
            // Eight days ago is past the weekly period, so the scheduled check is due. Even so, an
            // equal version shows nothing, while the manual check reports it.
            Settings.Default.LastUpdated = DateTime.Now.AddDays(-8);
            WithStartupFile("version.xml", LocalXml(Site("1.2.3")), () =>
            {
                Assert.Equal(new[] { LatestInstalled }, AnswerMessageBoxes(() => Updater.CheckUpdate(false), "OK"));
                Assert.Empty(AnswerMessageBoxes(() => Updater.CheckUpdate(true), "OK"));
            });
        }

        [Fact]
        public void ScheduledCheckWaitsForTheUpdatePeriod()
        {
            WithStartupFile("version.xml", LocalXml(Site("2.0.0")), () =>
            {
                // With UpdatePeriod.None the scheduled check shows nothing, though the site is
                // newer and the last check is at MinValue.
                Settings.Default.UpdatePeriod = UpdatePeriod.None;
                Settings.Default.LastUpdated = DateTime.MinValue;
                Assert.Empty(AnswerMessageBoxes(() => Updater.CheckUpdate(true), "No"));

                Settings.Default.UpdatePeriod = UpdatePeriod.Monthly;
                // 29 days is short of a monthly period, so there is still no box; 31 days is past
                // it.
                Settings.Default.LastUpdated = DateTime.Now.AddDays(-29);
                Assert.Empty(AnswerMessageBoxes(() => Updater.CheckUpdate(true), "No"));

                Settings.Default.LastUpdated = DateTime.Now.AddDays(-31);
                Assert.Equal(new[] { UpdatePresents }, AnswerMessageBoxes(() => Updater.CheckUpdate(true), "No"));
            });
        }

        [Fact]
        public void MissingOrInvalidLocalFileAndUnreachableSiteEachGiveTheirMessage()
        {
            // A null text writes no file, which gives the missing-file message.
            WithStartupFile("version.xml", null, () =>
                Assert.Equal(new[] { "Не найден локальный файл агента обновления." },
                    AnswerMessageBoxes(() => Updater.CheckUpdate(false), "OK")));

            // This element lacks subversion, release and the site address, which gives the
            // local-file error.
            WithStartupFile("version.xml", "<update version=\"1\" />", () =>
                Assert.Equal(new[] { "Неизвестная ошибка при проверке локального файла агента обновления." },
                    AnswerMessageBoxes(() => Updater.CheckUpdate(false), "OK")));

            // The site file does not exist, which gives the update error rather than a local-file
            // error.
            WithStartupFile("version.xml", LocalXml(Path.Combine(folder, "absent.xml")), () =>
                Assert.Equal(new[] { "Ошибка обновления. Обратитесь в службу поддержки." },
                    AnswerMessageBoxes(() => Updater.CheckUpdate(false), "OK")));
        }
    }
}
