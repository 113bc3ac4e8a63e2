/*
 * Checks the static AppInfo and Languages classes, which hold one global state for the whole
 * process, so each test first sets up what it reads. AppInfo.Init takes a product name, device and
 * product type and a list of config files, and fills in the product name, data folders and
 * version; Languages.LoadList scans the folders beside the program for UI cultures.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mars.Common.Tools;
using Xunit;
using static Mars.Common.Tests.TestHelpers;

namespace Mars.Common.Tests
{
    public class IdentityTests
    {
        [Fact]
        public void InitNamesTheProductItsFoldersAndTheVersionFromVersionXml()
        {
            // Init runs inside WithStartupFile with a version.xml whose version, subversion and
            // release attributes the test expects joined as 4.5.6.
            WithStartupFile("version.xml", "<update version=\"4\" subversion=\"5\" release=\"6\" help_url=\"https://help.example/\" />", () =>
                AppInfo.Init("inPhoto", DeviceType.Unknown, ProductType.ID, false, new[] { "a.conf" }));

            // ProductType.ID adds " ID" to the base name, and that full name also names the common
            // data folder.
            Assert.Equal("inPhoto ID", AppInfo.ProductName);
            Assert.True(AppInfo.IsID);
            Assert.Equal("4.5.6", AppInfo.Version);
            Assert.Equal("https://help.example/", AppInfo.HelpUrl);
            var common = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            Assert.Equal(Path.Combine(common, "PeltaRia", "inPhoto ID"), AppInfo.CommonDataDir);
            Assert.Equal(Path.Combine(AppInfo.UserDataDir, "temp"), AppInfo.TempDir);

            // Loading the customized strings is expected to leave the product name as Init set it.
            AppInfo.LoadCustomizedStrings();
            Assert.Equal("inPhoto ID", AppInfo.ProductName);

            // A second Init replaces the earlier state: the Designer type adds no suffix, and with
            // no version.xml supplied here the version falls back to "<unknown>".
            AppInfo.Init("inPhoto", DeviceType.Unknown, ProductType.Designer, false, new string[0]);
            Assert.Equal("inPhoto", AppInfo.ProductName);
            Assert.Equal("<unknown>", AppInfo.Version);
            // A name of only whitespace is rejected as if it were null.
            Assert.Throws<ArgumentNullException>(() => AppInfo.Init(" ", DeviceType.Unknown, ProductType.ID, false, new string[0]));
        }

        [Fact]
        public void TwainLogPathIsNothingWithoutTheProductKey()
        {
            // With no product key present, the test expects the Maybe to hold no path.
            Assert.True(AppInfo.GetTwainLogPath().IsNothing);
        }

        [Fact]
        public void LanguagesAreTheCultureFoldersBesideTheProgramWithEnglishFirst()
        {
            // Before LoadList the list is empty, so any choice falls back to English.
            Languages.SelectedId = "nl";
            Assert.Equal("en", Languages.SelectedId);

            // Only folders that do not exist yet are created, so the finally block deletes just
            // those and leaves any existing ones in place.
            var created = new[] { "nl", "pt-BR", "images", "notaculture" }
                .Select(name => Path.Combine(Application.StartupPath, name))
                .Where(path => !Directory.Exists(path)).ToList();
            created.ForEach(path => Directory.CreateDirectory(path));
            try
            {
                Languages.LoadList();
            }
            finally
            {
                created.ForEach(path => Directory.Delete(path));
            }

            var ids = Languages.GetList().Select(language => language.Id).ToList();
            // English leads the list even though no en folder is created; images and notaculture
            // are not culture names and are skipped.
            Assert.Equal("en", ids[0]);
            Assert.Contains("nl", ids);
            Assert.Contains("pt-BR", ids);
            Assert.DoesNotContain("images", ids);
            Assert.DoesNotContain("notaculture", ids);

            Languages.SelectedId = "nl";
            Assert.Equal("nl", Languages.SelectedLanguage.Id);
            // Selecting a language also switches the current thread's UI culture.
            Assert.Equal("nl", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            // The text gives the native name followed by the English one in brackets.
            Assert.Equal("Nederlands (Dutch)", Languages.SelectedLanguage.ToString());

            Languages.SelectedId = "xx";
            // An id that is not in the list falls back to English.
            Assert.Equal("en", Languages.SelectedId);
        }
    }
}
