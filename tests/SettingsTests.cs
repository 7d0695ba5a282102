/*
 * Checks that Settings.InitSettings fills the static Settings properties from command-line style
 * arguments and falls back to defaults when none are given. It also checks that the desktop logger
 * writes a Gregorian timestamp even under a culture whose default calendar is not Gregorian.
 * Settings is shared static state, so each test calls InitSettings first. The assembly attribute
 * below stops tests from running in parallel, so one test's settings, culture or registry changes
 * cannot interleave with another's.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using SyreVan.Deployment.Client.Model;
using SyreVan.Logging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyreVan.Deployment.Client.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void EveryArgumentReachesItsProperty()
        {
            // Switch names match regardless of case (/MODE, /Silent), and bare flags such as
            // /restart set booleans. Only the first colon splits name from value, so
            // /exit:/bin/app:a yields /bin/app:a.
            Settings.InitSettings(new[] { "/MODE:uninstall", "/id:Suite", "/referrer:web", "/appversion:3.1", "/inventory:beta.xml", "/uri:http://localhost:9/x/",
                "/staging:/s", "/working:/w", "/restart", "/prepare:DownloadOnly", "/Silent", "/exit:/bin/app:a" });
            Assert.Equal(DeploymentMode.Uninstall, Settings.DeploymentMode);
            Assert.Equal("Suite", Settings.InstallationId);
            Assert.Equal("web", Settings.Referrer);
            Assert.Equal("3.1", Settings.AppVersion);
            Assert.Equal("beta.xml", Settings.InventoryFilename);
            Assert.Equal("http://localhost:9/x/", Settings.UpdateUri);
            Assert.Equal("/s", Settings.StagingFolder);
            Assert.Equal("/w", Settings.WorkingFolder);
            Assert.True(Settings.Restart);
            Assert.Equal(PrepareMode.DownloadOnly, Settings.Prepare);
            Assert.True(Settings.Silent);
            Assert.Equal("/bin/app:a", Settings.Exit);
        }

        [Fact]
        public void MissingArgumentsTakeTheirDefaults()
        {
            Settings.InitSettings(new string[0]);
            Assert.Equal(DeploymentMode.Install, Settings.DeploymentMode);
            // Concatenation checks four properties at once; each must be empty or null, since null
            // concatenates as an empty string.
            Assert.Equal("", Settings.InstallationId + Settings.Referrer + Settings.AppVersion + Settings.Exit);
            Assert.Equal("inventory.xml", Settings.InventoryFilename);
            Assert.Equal(Path.Combine(Path.GetTempPath(), "Lorladex", "Staging"), Settings.StagingFolder);
            // The default working folder is the application base directory with any trailing slash
            // removed.
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'), Settings.WorkingFolder);
            Assert.False(Settings.Restart || Settings.Silent);
            Assert.Equal(PrepareMode.None, Settings.Prepare);
        }

        [Fact]
        public void LoggerAppendsATimeStampedLineInTheGregorianCalendar()
        {
            var logger = new DesktopLogger();
            // The log file may already hold lines from earlier runs, so its old text is kept to
            // prove the logger appends rather than overwrites.
            var before = File.Exists(logger.LogFile) ? File.ReadAllText(logger.LogFile) : "";
            var id = Guid.NewGuid().ToString();
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // ar-SA defaults to the Umm al-Qura calendar, so formatting the timestamp with the
                // current culture would give a non-Gregorian year and fail the pattern below.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("ar-SA");
                logger.Warn(id);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            var text = File.ReadAllText(logger.LogFile);
            Assert.StartsWith(before, text);
            // This expects yyyy-MM-dd HH:mm:ss.fff, the level padded to five characters, then the
            // message on its own line; \r? accepts Windows line endings.
            Assert.Matches($@"(?m)^{DateTime.Now.Year}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{{3}} WARN  {id}\r?$", text);
        }
    }
}
