/*
 * Tests installer components: retrying a file copy blocked by a running program, blanking the
 * RunOnce registry value, estimating size over nested modules, and formatting byte sizes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SyreVan.Deployment.Client.Model.Components;
using SyreVan.Deployment.Client.Model.Components.Installers;
using SyreVan.Deployment.Model;
using SyreVan.Deployment.Model.Utils;
using Xunit;

namespace SyreVan.Deployment.Client.Tests
{
    public class ComponentTests
    {
        [Fact]
        public void AFileHeldByARunningProgramIsCopiedOnlyOnceTheUserRetriesAfterClosingIt()
        {
            using (var t = new TestServer())
            {
                t.Start();
                var target = t.Installed("bin/sleeper");
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy("/bin/sleep", target);
                Directory.CreateDirectory(t.Staging);
                File.WriteAllText(Path.Combine(t.Staging, "new"), "new");
                var file = new FileComponent { Source = "new", Target = "bin/sleeper" };
                // The copied sleep binary runs from the target path for 30 seconds, so the target
                // is in use while the copy is tried.
                var program = System.Diagnostics.Process.Start(target, "30");
                var asked = new List<string[]>();
                try
                {
                    // First pass: the handler records the program names it is shown and returns
                    // true. The test expects one returned entry and exactly the name "sleeper".
                    FileInstaller.ShowProgramsNeedClosingMessageAction = names => { asked.Add(names); return true; };
                    Assert.Single(ComponentDeployerFactory.Deploy(file));
                    Assert.Equal(new[] { "sleeper" }, asked.Single());
                    // Second pass: the handler ends the program before returning false. The test
                    // expects no returned entries and the new content in the target.
                    FileInstaller.ShowProgramsNeedClosingMessageAction = names => { program.Kill(); program.WaitForExit(); return false; };
                    Assert.Empty(ComponentDeployerFactory.Deploy(file));
                    Assert.Equal("new", File.ReadAllText(target));
                }
                finally
                {
                    // Resets the static handler so later tests start without it, and stops the
                    // program if an assertion failed early.
                    FileInstaller.ShowProgramsNeedClosingMessageAction = null;
                    if (!program.HasExited)
                        program.Kill();
                }
            }
        }

        [Fact]
        public void StartingBlanksTheRunOnceValue()
        {
            const string runOnce = @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce";
            using (var key = Registry.CurrentUser.CreateSubKey(runOnce))
                key.SetValue("SensoryInstaller", "installer.exe");
            // CancelWindowsStartupRun is not public, so reflection reaches it. The value must
            // become an empty string, not be deleted.
            typeof(Program).GetMethod("CancelWindowsStartupRun", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            using (var key = Registry.CurrentUser.OpenSubKey(runOnce))
                Assert.Equal("", key.GetValue("SensoryInstaller"));
        }

        /// <summary>
        /// Builds a module with one file component of the given size and the given child modules.
        /// </summary>
        static Module M(string id, long size, params Module[] nested) =>
            new Module { Id = id, Components = { new FileComponent { Size = size } }, Modules = nested.ToList() };

        [Fact]
        public void SizeEstimateCountsNestedModulesButNotInstalledOnes()
        {
            var source = new List<Module> { M("a", 1, M("a.b", 10, M("a.b.c", 100))), M("d", 1000) };
            var references = new[] { new ModuleReference { Id = "a" } };
            // Trace: a(1) + a.b(10) + a.b.c(100) = 111. Module d is not referenced, so its 1000 is
            // left out. With a.b installed, its 10 drops out but its child's 100 still counts: 1 +
            // 100 = 101.
            Assert.Equal(111, ModulesHelper.CalculateSizeEstimate(references, source, new HashSet<string>()));
            Assert.Equal(101, ModulesHelper.CalculateSizeEstimate(references, source, new HashSet<string> { "a.b" }));
        }

        [Fact]
        public void SizesKeepThreeDigitsInTheLargestUnitThatFits()
        {
            Assert.Equal("512 bytes", Md5Helper.ToSize(512));
            // 1000 / 1024 = 0.9766, shown as 0.977. 1536 × 1024 bytes is exactly 1.5 MB.
            Assert.Equal("0.977 KB", Md5Helper.ToSize(1000));
            Assert.Equal("1 KB", Md5Helper.ToSize(1024));
            Assert.Equal("1.5 MB", Md5Helper.ToSize(1536 * 1024));
        }
    }
}
