/*
 * Parses command-line switches into static settings that the rest of the installer reads.
 * InitSettings must run before any property is read; until then the strings are null and the enums
 * hold their first members.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;

namespace SyreVan.Deployment.Client.Model
{
    public enum DeploymentMode { Install, Update, Uninstall, DisplayUpdate, IndividualPackages, DecisionOnly }

    public enum PrepareMode { None, DownloadOnly }

    /// <summary>
    /// The installer's settings, read from the command line as /name:value arguments and bare
    /// /flags (names are case-insensitive).
    /// </summary>
    public static class Settings
    {
        public static DeploymentMode DeploymentMode { get; private set; }
        public static string InstallationId { get; private set; }
        public static string Referrer { get; private set; }
        public static string AppVersion { get; private set; }
        public static string InventoryFilename { get; private set; }
        public static string UpdateUri { get; private set; }
        public static string StagingFolder { get; private set; }
        public static string WorkingFolder { get; private set; }
        public static bool Restart { get; private set; }
        public static PrepareMode Prepare { get; private set; }
        public static bool Silent { get; private set; }
        public static string Exit { get; private set; }

        /// <summary>Reads the given arguments, or the process's command line when none are given.</summary>
        public static void InitSettings(string[] args = null)
        {
            var values = (args ?? Environment.GetCommandLineArgs().Skip(1).ToArray())
                .Where(a => a.StartsWith("/"))
                .Select(a => a.Substring(1).Split(new[] { ':' }, 2))
                .ToLookup(p => p[0].ToLowerInvariant(), p => p.Length > 1 ? p[1] : string.Empty);

            // When a name repeats, the last one wins: /id:a /id:b yields "b".
            string Get(string name, string fallback) => values.Contains(name) ? values[name].Last() : fallback;

            // Matching is case-insensitive, so /mode:update works. An unknown or empty value makes
            // Enum.Parse throw, and the rest of the settings are not set.
            DeploymentMode = (DeploymentMode)Enum.Parse(typeof(DeploymentMode), Get("mode", "Install"), true);
            InstallationId = Get("id", string.Empty);
            Referrer = Get("referrer", string.Empty);
            AppVersion = Get("appversion", string.Empty);
            InventoryFilename = Get("inventory", "inventory.xml");
            UpdateUri = Get("uri", ConfigurationManager.AppSettings["UpdateUri"]);
            StagingFolder = Get("staging", Path.Combine(Path.GetTempPath(), "Lorladex", "Staging"));
            WorkingFolder = Get("working", Path.GetDirectoryName(typeof(Settings).Assembly.Location));
            // Presence alone sets the flag, whatever value follows the colon.
            Restart = values.Contains("restart");
            Prepare = (PrepareMode)Enum.Parse(typeof(PrepareMode), Get("prepare", "None"), true);
            Silent = values.Contains("silent");
            Exit = Get("exit", string.Empty);
        }
    }
}
