/*
 * Drives the deployment wizard end to end against a TestServer. Each test starts a process, steps
 * it with Continue and Back, then checks states, errors, installed files, registry values and the
 * saved inventory. Together they cover install, update, uninstall, legal-text acceptance,
 * selection modes, download failures, cancelling, staged downloads, installer version checks, the
 * single-instance mutex and the windowless run.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Extended;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Deployment.Client.Views;
using SyreVan.Deployment.Model;
using Xunit;

namespace SyreVan.Deployment.Client.Tests
{
    public class ProcessTests
    {
        /// <summary>
        /// Installs the defaults in two Continue calls and asserts the run reached Finished with no
        /// errors.
        /// </summary>
        static void Install(TestServer t)
        {
            var dp = t.Start();
            dp.Continue();
            dp.Continue();
            Assert.Equal(State.Finished, dp.State);
            Assert.Empty(dp.Errors);
        }

        static Inventory InstalledInventory(TestServer t) => Inventory.Load(t.Installed("inventory.xml"));

        [Fact]
        public void InstallPlacesFilesRegistryValueAndCommandAndSavesTheInstalledInventory()
        {
            using (var t = new TestServer(TestServer.Inventory(TestServer.Legal)))
            {
                var dp = t.Start();
                dp.Continue();
                // The terms must be accepted before continuing past the legal-text page; otherwise
                // the run ends with a critical error, as
                // ContinuingOnUnacceptedTermsFailsCritically checks.
                dp.AcceptCurrentTermsOfService();
                dp.Continue();
                dp.Continue();
                Assert.Equal(State.Finished, dp.State);
                Assert.Empty(dp.Errors);
                Assert.Equal("abc", File.ReadAllText(t.Installed("app/a.txt")));
                Assert.Equal("hi", File.ReadAllText(t.Installed("app/h.txt")));
                Assert.False(File.Exists(t.Installed("app/e.txt")));
                Assert.Equal("v", TestServer.RegValue());
                Assert.True(File.Exists(t.Installed("ran.txt")));
                var installed = InstalledInventory(t);
                Assert.Equal(new[] { "core", "core.help" }, installed.Modules.Select(m => m.Id));
                Assert.Equal("eula", installed.LegalTexts.Single().Id);

                // A second run, after the terms were accepted and saved, skips the legal-text page
                // and lands on Options.
                var again = t.Start();
                again.Continue();
                Assert.Equal(State.Options, again.State);
            }
        }

        [Fact]
        public void PagesFollowInOrderAndBackReturnsToThePageBefore()
        {
            using (var t = new TestServer(TestServer.Inventory(TestServer.Legal)))
            {
                var dp = t.Start();
                Assert.False(dp.IsBackButtonEnabled);
                dp.Continue();
                dp.Back();
                dp.Continue();
                // t.States records each state entered. Back from TermsOfService returns to
                // StartUp, and the next Continue passes through CheckingAgain instead of Checking.
                Assert.Equal(new[] { State.Checking, State.TermsOfService, State.StartUp, State.CheckingAgain, State.TermsOfService }, t.States.ToArray());
                Assert.Equal("eula", dp.CurrentLegalText.Id);
                dp.AcceptCurrentTermsOfService();
                dp.Continue();
                Assert.Equal(State.Options, dp.State);
                dp.Back();
                Assert.Equal(State.TermsOfService, dp.State);
                dp.Continue();
                // With the default selection, one Continue from Options runs straight to Finished,
                // as the Install helper shows. Chosen adds the OptionsSelection and StartInstall
                // pages.
                dp.SelectionMode = DeploymentSelection.Chosen;
                dp.Continue();
                Assert.Equal(State.OptionsSelection, dp.State);
                dp.Back();
                Assert.Equal(State.Options, dp.State);
                dp.Continue();
                dp.Continue();
                Assert.Equal(State.StartInstall, dp.State);
                dp.Back();
                Assert.Equal(State.OptionsSelection, dp.State);
                dp.Continue();
                dp.Continue();
                Assert.Equal(State.Finished, dp.State);
                Assert.Empty(dp.Errors);
                // At Finished, Back is disabled. One more Continue moves to Restarting, after
                // which Continue is disabled too.
                Assert.False(dp.IsBackButtonEnabled);
                dp.Continue();
                Assert.Equal(State.Restarting, dp.State);
                Assert.False(dp.IsContinueButtonEnabled);
            }
        }

        [Fact]
        public void ContinuingOnUnacceptedTermsFailsCritically()
        {
            using (var t = new TestServer(TestServer.Inventory(TestServer.Legal)))
            {
                var dp = t.Start();
                dp.Continue();
                dp.Continue();
                Assert.Equal(State.Finished, dp.State);
                Assert.True(dp.Errors.Single().Critical);
                Assert.False(Directory.Exists(t.Working));
            }
        }

        /// <summary>
        /// DecisionOnly and IndividualPackages allow continuing with nothing checked and then
        /// finish without creating the working folder. Install keeps Continue disabled.
        /// </summary>
        [Theory]
        [InlineData("Install", false)]
        [InlineData("DecisionOnly", true)]
        [InlineData("IndividualPackages", true)]
        public void AnEmptySelectionMayBeContinuedOnlyWhereTheModeFinishesWithIt(string mode, bool enabled)
        {
            using (var t = new TestServer())
            {
                var dp = t.Start(mode);
                dp.Continue();
                dp.SelectionMode = DeploymentSelection.Chosen;
                dp.Continue();
                foreach (var option in dp.Options.AllOptions)
                    option.IsChecked = false;
                Assert.Equal(enabled, dp.IsContinueButtonEnabled);
                if (enabled)
                {
                    dp.Continue();
                    Assert.Equal(State.Finished, dp.State);
                    Assert.False(Directory.Exists(t.Working));
                }
            }
        }

        [Fact]
        public void SpaceTogglesAnOptionalItemButNotARequiredOne()
        {
            using (var t = new TestServer())
            {
                var dp = t.Start();
                dp.Continue();
                dp.SelectionMode = DeploymentSelection.Chosen;
                dp.Continue();
                // The test relies on the view's first control being the ListView, with a required
                // option at index 0 and an optional one at index 1.
                using (var view = new OptionsView(dp))
                {
                    view.UpdateInstallOptions(dp);
                    var list = (ListView)view.Controls[0];
                    ListViewItem required = list.Items[0], optional = list.Items[1];
                    // Two presses on the optional item toggle it to checked (image 1), then back
                    // to unchecked (image 0), and the option's IsChecked follows each time.
                    foreach (var expected in new[] { 1, 0 })
                    {
                        PressSpace(list, optional);
                        Assert.Equal(expected, optional.StateImageIndex);
                        Assert.Equal(expected == 1, ((CheckableOption)optional.Tag).IsChecked);
                    }
                    // The required item stays checked and shows image 2, checked and disabled, in
                    // CheckBoxHelper's image order.
                    PressSpace(list, required);
                    Assert.Equal(2, required.StateImageIndex);
                    Assert.True(((CheckableOption)required.Tag).IsChecked);
                }
            }
        }

        /// <summary>
        /// ListView.OnKeyDown is protected, so reflection calls it to simulate pressing Space on
        /// the focused item.
        /// </summary>
        static void PressSpace(ListView list, ListViewItem item)
        {
            list.FocusedItem = item;
            typeof(ListView).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new KeyEventArgs(Keys.Space) });
        }

        [Fact]
        public void UpdateOffersOnlyNewerModulesCheckedAndReplacesTheirFiles()
        {
            using (var t = new TestServer())
            {
                Install(t);
                // DisplayUpdate against an unchanged server finishes after one Continue with no
                // option sets to offer.
                var display = t.Start("DisplayUpdate");
                display.Continue();
                Assert.Equal(State.Finished, display.State);
                Assert.Empty(display.Options.OptionSets);

                // Publishes version 2 of core with new content. The update offers only core,
                // already checked, and afterwards the saved inventory records version 2.
                t.Put("inventory.xml", TestServer.Inventory(coreVersion: "2", coreSize: "4"));
                t.Put("core/a.txt", "abcd");
                var dp = t.Start("Update");
                dp.Continue();
                Assert.Equal(State.OptionsSelection, dp.State);
                var offered = dp.Options.AllOptions.Single();
                Assert.Equal("Core", offered.Option.Text);
                Assert.True(offered.IsChecked);
                dp.Continue();
                dp.Continue();
                Assert.Empty(dp.Errors);
                Assert.Equal("abcd", File.ReadAllText(t.Installed("app/a.txt")));
                Assert.Equal("2", InstalledInventory(t).Modules.Single(m => m.Id == "core").Version);
            }
        }

        [Fact]
        public void UninstallRemovesOnlyTheSelectedModules()
        {
            // With extraDefault, the extra module is installed as well, so uninstall offers two
            // options.
            using (var t = new TestServer(TestServer.Inventory(extraDefault: "true")))
            {
                Install(t);
                var dp = t.Start("Uninstall");
                dp.Continue();
                Assert.Equal(State.OptionsSelection, dp.State);
                Assert.Equal(2, dp.Options.AllOptions.Count());
                // Uninstall starts with nothing checked. Checking the first option removes that
                // module's files and registry value, while e.txt and the extra module remain.
                Assert.DoesNotContain(dp.Options.AllOptions, o => o.IsChecked);
                dp.Options.AllOptions.First().IsChecked = true;
                dp.Continue();
                dp.Continue();
                Assert.Equal(State.Finished, dp.State);
                Assert.Empty(dp.Errors);
                Assert.False(File.Exists(t.Installed("app/a.txt")));
                Assert.False(File.Exists(t.Installed("app/h.txt")));
                Assert.True(File.Exists(t.Installed("app/e.txt")));
                Assert.Null(TestServer.RegValue());
                Assert.Equal("extra", InstalledInventory(t).Modules.Single().Id);
            }
        }

        [Fact]
        public void AFailedCommandIsANonCriticalErrorWithItsExitCode()
        {
            // The command exits with code 3. The error must be non-critical, contain 3 as a whole
            // word, and leave the other files installed.
            using (var t = new TestServer(TestServer.Inventory(command: "exit $((1+2))")))
            {
                var dp = t.Start();
                dp.Continue();
                dp.Continue();
                Assert.Equal(State.Finished, dp.State);
                var error = dp.Errors.Single();
                Assert.False(error.Critical);
                Assert.Matches(@"\b3\b", error.Message);
                Assert.True(File.Exists(t.Installed("app/h.txt")));
            }
        }

        [Fact]
        public void AFailedDownloadEndsTheRunUnlessAHandlerRetriesIt()
        {
            using (var t = new TestServer())
            {
                // Deleting the file on the server makes its download fail.
                File.Delete(Path.Combine(t.Server, "core/h.txt"));
                var dp = t.Start();
                dp.Continue();
                DownloadExceptionEventArgs failure = null;
                dp.DownloadException += (s, e) => failure = e;
                dp.Continue();
                // With no handler clearing Cancel, the failure ends the run as a single critical
                // error and nothing is installed.
                Assert.EndsWith("/core/h.txt", failure.Address);
                Assert.Equal(State.Finished, dp.State);
                Assert.True(dp.Errors.Single().Critical);
                Assert.False(File.Exists(t.Installed("app/a.txt")));

                dp = t.Start();
                dp.Continue();
                var raised = 0;
                // This handler restores the file and sets Cancel to false. The event fires once
                // and the retried download succeeds.
                dp.DownloadException += (s, e) => { raised++; t.Put("core/h.txt", "hi"); e.Cancel = false; };
                dp.Continue();
                Assert.Equal(1, raised);
                Assert.Empty(dp.Errors);
                Assert.Equal("hi", File.ReadAllText(t.Installed("app/h.txt")));
            }
        }

        [Fact]
        public void CancelWithNoStepRunningRestartsAtOnce()
        {
            using (var t = new TestServer())
            {
                var dp = t.Start();
                var raised = false;
                dp.CancelledChanged += (s, e) => raised = true;
                // Cancel before any Continue raises CancelledChanged and moves straight to
                // Restarting.
                dp.Cancel();
                Assert.True(raised);
                Assert.Equal(State.Restarting, dp.State);
            }
        }

        [Fact]
        public void CancelWhilePausedStopsTheRunningStep()
        {
            using (var t = new TestServer())
            {
                var dp = t.Start();
                dp.Continue();
                Thread canceller = null;
                // When Downloading begins, the handler pauses the run. A second thread waits 300
                // ms, cancels, then unpauses, and the run ends in Restarting without ever entering
                // Installing.
                dp.StateChanged += (s, e) =>
                {
                    if (e.Data != State.Downloading)
                        return;
                    dp.DeploymentPaused = true;
                    canceller = new Thread(() => { Thread.Sleep(300); dp.Cancel(); dp.DeploymentPaused = false; });
                    canceller.Start();
                };
                dp.Continue();
                // Join makes sure the cancelling thread has finished before the state is checked.
                canceller.Join();
                Assert.Equal(State.Restarting, dp.State);
                Assert.DoesNotContain(State.Installing, t.States);
                Assert.False(Directory.Exists(t.Working));
            }
        }

        [Fact]
        public void DownloadOnlyStagesTheFilesThatALaterInstallUses()
        {
            using (var t = new TestServer())
            {
                // With /prepare:DownloadOnly, one Continue reaches Finished, leaves the files in
                // the staging folder and creates no working folder.
                var dp = t.Start("Install", "/prepare:DownloadOnly");
                dp.Continue();
                Assert.Equal(State.Finished, dp.State);
                Assert.Empty(dp.Errors);
                Assert.Equal("abc", File.ReadAllText(Path.Combine(t.Staging, "core/a.txt")));
                Assert.False(Directory.Exists(t.Working));

                // Deleting the server copy shows that the later install takes a.txt from staging.
                File.Delete(Path.Combine(t.Server, "core/a.txt"));
                Install(t);
                Assert.Equal("abc", File.ReadAllText(t.Installed("app/a.txt")));
            }
        }

        [Theory]
        [InlineData("99.0", true)]
        [InlineData("1.0.0.0", false)]
        public void AnInventoryNeedingANewerInstallerFinishesWithTheInstallersAddress(string minimum, bool obsolete)
        {
            using (var t = new TestServer(TestServer.Inventory(attrs: $"MinimumInstallerVersion='{minimum}' InstallersUrl='http://x/i/'")))
            {
                var dp = t.Start();
                dp.Continue();
                Assert.Equal(obsolete ? State.Finished : State.Options, dp.State);
                Assert.Equal(obsolete ? "http://x/i/" : null, dp.ObsoleteInstallerException?.InstallersUrl);
            }
        }

        [Fact]
        public void OnlyOneInstanceHoldsTheMutex()
        {
            // A second acquire fails while the mutex is held and succeeds again once it is freed.
            // The last Free leaves it released for other tests.
            Assert.True(DeploymentProcess.AcquireSingleInstanceMutex());
            Assert.False(DeploymentProcess.AcquireSingleInstanceMutex());
            DeploymentProcess.FreeSingleInstanceMutex();
            Assert.True(DeploymentProcess.AcquireSingleInstanceMutex());
            DeploymentProcess.FreeSingleInstanceMutex();
        }

        [Theory]
        [InlineData(TestServer.Legal, false)]
        [InlineData("", true)]
        public void ASilentRunInstallsTheDefaultsButNeverAcceptsTerms(string head, bool installs)
        {
            using (var t = new TestServer(TestServer.Inventory(head)))
            {
                t.Start();
                // Application.Run blocks until the silent context ends its message loop. With a
                // legal text the run never accepts it, so nothing is installed; with an empty head
                // the defaults are installed.
                Application.Run(new SilentApplicationContext());
                Assert.Equal(installs, File.Exists(t.Installed("app/a.txt")));
            }
        }
    }
}
