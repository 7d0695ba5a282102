/*
 * Builds a throwaway update server on disk for deployment tests: a fresh temp folder with server,
 * staging and working subfolders, an inventory XML, and the module files it names. Start points
 * Settings at those folders, builds a DeploymentProcess, and records every state it reports into
 * States. Dispose removes the test registry key and the temp tree. The inventory comes from a
 * template, so tests can vary versions, sizes, option defaults and the command run during install.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Logging;
using SyreVan.Services;

namespace SyreVan.Deployment.Client.Tests
{
    /// <summary>A local update server (a plain folder) with staging and working folders in a fresh temp dir.</summary>
    sealed class TestServer : IDisposable
    {
        public const string RegKey = @"SOFTWARE\LorladexTests";
        public const string Legal = "<LegalText Id='eula'>Terms</LegalText>";
        /// <summary>
        /// A new GUID per instance keeps each server's files apart from any other instance's or any
        /// leftover folder.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "lxt-" + Guid.NewGuid().ToString("N"));
        public string Server => Path.Combine(Root, "server");
        public string Staging => Path.Combine(Root, "staging");
        public string Working => Path.Combine(Root, "working");
        /// <summary>
        /// Filled by the StateChanged handler added in Start, in the order the events are raised.
        /// </summary>
        public readonly List<State> States = new List<State>();

        /// <summary>core (file, registry value, command, nested core.help) is a required default; extra is optional.</summary>
        public static string Inventory(string head = "", string attrs = "", string coreVersion = "1", string coreSize = "3", string extraDefault = "false", string command = "echo x > ran.txt") =>
            $@"<Inventory {attrs}>{head}
<Module Id='core' Version='{coreVersion}'><File Source='core/a.txt' Target='app/a.txt' Size='{coreSize}'/>
 <Registry Root='HKEY_CURRENT_USER' Key='{RegKey}' Field='Path' Value='v'/>
 <Command FileName='/bin/sh' Arguments='-c ""{command}""'/>
 <Module Id='core.help' Version='1'><File Source='core/h.txt' Target='app/h.txt' Size='2'/></Module></Module>
<Module Id='extra' Version='1'><File Source='extra/e.txt' Target='app/e.txt' Size='1'/></Module>
<OptionSet Text='P'><Option Text='Core' Default='true'><ModuleReference Id='core'/></Option>
 <Option Text='Extra' Optional='true' Default='{extraDefault}'><ModuleReference Id='extra'/></Option></OptionSet></Inventory>";

        /// <summary>
        /// Registers a logger in the global container before any deployment code runs, then writes
        /// the inventory and payloads. The content lengths (abc 3, hi 2, e 1) match the default
        /// Size attributes, so passing another coreSize makes core/a.txt disagree with its declared
        /// size.
        /// </summary>
        public TestServer(string inventory = null)
        {
            ServiceContainer.GlobalInstance.AddService<ILogger>(new DesktopLogger());
            Put("inventory.xml", inventory ?? Inventory());
            Put("core/a.txt", "abc");
            Put("core/h.txt", "hi");
            Put("extra/e.txt", "e");
        }

        public void Put(string path, string content)
        {
            var full = Path.Combine(Server, path);
            // Creates nested folders such as server/core first. WriteAllText overwrites an
            // existing file, so Put can also replace content during a test.
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, content);
        }

        public string Installed(string target) => Path.Combine(Working, target);

        /// <summary>
        /// Returns null when the key does not exist, so tests can assert that the registry step
        /// never ran or was undone.
        /// </summary>
        public static object RegValue() => Registry.CurrentUser.OpenSubKey(RegKey)?.GetValue("Path");

        /// <summary>Sets the settings as the command line would, and makes a process the way MainForm does.</summary>
        public DeploymentProcess Start(string mode = "Install", params string[] args)
        {
            Settings.InitSettings(new[] { "/uri:" + Server, "/staging:" + Staging, "/working:" + Working, "/mode:" + mode }.Concat(args).ToArray());
            // dp is declared before it is assigned so the lambda can capture it; the monitor reads
            // the state only when called, after construction has finished.
            DeploymentProcess dp = null;
            dp = new DeploymentProcess(new ProgressMonitor(() => dp.State));
            dp.StateChanged += (s, e) => States.Add(e.Data);
            return dp;
        }

        public void Dispose()
        {
            // false tells DeleteSubKeyTree not to throw when no test created the key.
            Registry.CurrentUser.DeleteSubKeyTree(RegKey, false);
            // A deletion that fails with IOException is ignored and leaves the folder behind, so
            // cleanup never fails a test.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
