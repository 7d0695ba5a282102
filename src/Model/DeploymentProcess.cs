/*
 * Drives the installer wizard as a state machine whose steps go through Run, which turns a cancel
 * into Restarting and any other exception into a critical error ending in Finished. Check loads
 * the server inventory and the installed one and builds the checkable options, legal text and
 * option pages follow, and Deploy downloads missing files and installs or removes components. The
 * installed inventory holds both accepted legal texts and installed modules, and it is written
 * back only at the end of Deploy's install phase. Each Continue that lands on a page pushes the
 * page it left, which Back pops.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using SyreVan.Deployment.Client.Model.Components;
using SyreVan.Deployment.Client.Model.Extended;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Deployment.Client.Model.Utils;
using SyreVan.Deployment.Model;
using SyreVan.Deployment.Model.Utils;
using SyreVan.Translation;

namespace SyreVan.Deployment.Client.Model
{
    /// <summary>
    /// The wizard's flow: it checks the update server's inventory against the installed one,
    /// offers options, then downloads and installs (or uninstalls) the chosen modules. Continue
    /// and Back run on the form's worker thread; every state change raises StateChanged.
    /// </summary>
    public class DeploymentProcess
    {
        /// <summary>
        /// A named mutex is visible to other processes, so a second installer that opens it finds
        /// it already created.
        /// </summary>
        private const string MutexName = "Lorladex.Installer.SingleInstance";
        private static readonly State[] Pages = { State.StartUp, State.TermsOfService, State.Options, State.OptionsSelection, State.StartInstall };
        /// <summary>
        /// Kept for the life of the process so that ownership holds until FreeSingleInstanceMutex.
        /// </summary>
        private static Mutex _singleInstanceMutex;

        private readonly ProgressMonitor _progressMonitor;
        /// <summary>
        /// Each entry pairs a state with the legal text shown at the time, so going back to a
        /// TermsOfService page shows the same text.
        /// </summary>
        private readonly Stack<Tuple<State, LegalText>> _history = new Stack<Tuple<State, LegalText>>();
        private readonly object _lock = new object();
        /// <summary>
        /// Empty until Check loads the file; besides installed modules, it records the Ids of
        /// accepted legal texts.
        /// </summary>
        private Inventory _installed = new Inventory();
        private DeploymentSelection _selectionMode;
        private bool _checked, _running, _cancelled;

        public DeploymentProcess(ProgressMonitor progressMonitor)
        {
            _progressMonitor = progressMonitor;
        }

        public event EventHandler<EventArgs<State>> StateChanged;
        public event EventHandler<DownloadExceptionEventArgs> DownloadException;
        public event EventHandler SelectionModeChanged;
        public event EventHandler CancelledChanged;

        public State State { get; private set; }
        public CheckableOptions Options { get; private set; } = new CheckableOptions();
        public Inventory SourceInventory { get; private set; } = new Inventory();
        public List<Module> InstalledModules => _installed.Modules;
        public LegalText CurrentLegalText { get; private set; }
        public ObsoleteInstallerException ObsoleteInstallerException { get; private set; }
        public List<DeploymentError> Errors { get; } = new List<DeploymentError>();

        /// <summary>While true, a running step waits before its next file or component.</summary>
        public bool DeploymentPaused { get; set; }

        public bool HasSelection => Options.SelectedOptions.Any();

        /// <summary>Default and All check the options again; Chosen leaves them as they are.</summary>
        public DeploymentSelection SelectionMode
        {
            get => _selectionMode;
            set
            {
                _selectionMode = value;
                // For All every option ends checked, and for Default an option is checked exactly
                // when its Option.IsDefault is set; SelectionModeChanged is raised for Chosen as
                // well.
                if (value != DeploymentSelection.Chosen)
                    foreach (var option in Options.AllOptions)
                        option.IsChecked = value == DeploymentSelection.All || option.Option.IsDefault;
                SelectionModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Off in Restarting, and on the options list with nothing selected, where DecisionOnly
        /// finishes instead and IndividualPackages leaves the choice to the form.
        /// </summary>
        public bool IsContinueButtonEnabled => State != State.Restarting &&
            !(State == State.OptionsSelection && !HasSelection && Settings.DeploymentMode != DeploymentMode.DecisionOnly && Settings.DeploymentMode != DeploymentMode.IndividualPackages);

        public bool IsBackButtonEnabled => _history.Count > 0 && State != State.Finished && State != State.Restarting;

        private static string InstalledInventoryPath => Path.Combine(Settings.WorkingFolder, Settings.InventoryFilename);

        public static bool AcquireSingleInstanceMutex()
        {
            // With initiallyOwned true, the calling thread owns the mutex only if it was created
            // here; a mutex that already exists is just closed again.
            var mutex = new Mutex(true, MutexName, out var createdNew);
            if (!createdNew)
            {
                mutex.Dispose();
                return false;
            }
            _singleInstanceMutex = mutex;
            return true;
        }

        public static void FreeSingleInstanceMutex()
        {
            // A mutex belongs to the thread that acquired it, so this must run on the thread that
            // called AcquireSingleInstanceMutex.
            _singleInstanceMutex?.ReleaseMutex();
            _singleInstanceMutex?.Dispose();
            _singleInstanceMutex = null;
        }

        /// <summary>Starts the program that started the installer (Settings.Exit), when given.</summary>
        public static void LaunchCaller()
        {
            if (string.IsNullOrEmpty(Settings.Exit))
                return;
            try
            {
                System.Diagnostics.Process.Start(Settings.Exit);
            }
            catch (Exception ex)
            {
                Logger.Instance.Error($"Could not start {Settings.Exit}: {ex}");
            }
        }

        public void PossiblyRestart()
        {
            LaunchCaller();
        }

        public void AcceptCurrentTermsOfService()
        {
            // Adds the Id at most once, and it reaches disk only when Deploy saves the installed
            // inventory.
            if (!IsAccepted(CurrentLegalText))
                _installed.LegalTexts.Add(new LegalText { Id = CurrentLegalText.Id });
        }

        public void Continue()
        {
            Run(() =>
            {
                // Captured before the step changes State, so the history holds the page being
                // left.
                var page = Tuple.Create(State, CurrentLegalText);
                switch (State)
                {
                    case State.StartUp:
                        Check();
                        break;
                    case State.TermsOfService:
                        if (!IsAccepted(CurrentLegalText))
                        {
                            Fail(StringTranslator.T("The terms of service were not accepted."));
                            return;
                        }
                        ShowLegalTextOrSelection();
                        break;
                    case State.Options:
                        // Default and All deploy the options as they are already checked, while
                        // Chosen shows the list first.
                        if (SelectionMode == DeploymentSelection.Chosen)
                            SetState(State.OptionsSelection);
                        else
                            Deploy();
                        break;
                    case State.OptionsSelection:
                        SetState(HasSelection ? State.StartInstall : State.Finished);
                        break;
                    case State.StartInstall:
                        Deploy();
                        break;
                    case State.Finished:
                        SetState(State.Restarting);
                        return;
                }
                // A step is recorded only when it lands on a page: going from StartUp to
                // TermsOfService pushes StartUp, while a step ending in Finished or a working
                // state pushes nothing.
                if (Pages.Contains(State))
                    _history.Push(page);
            });
        }

        /// <summary>Returns to the page shown before this one.</summary>
        public void Back()
        {
            Run(() =>
            {
                // Relies on IsBackButtonEnabled having checked that the history is not empty.
                var page = _history.Pop();
                CurrentLegalText = page.Item2;
                SetState(page.Item1);
            });
        }

        /// <summary>
        /// A running step stops at its next file or component and the process goes to
        /// Restarting; with no step running it goes there at once.
        /// </summary>
        public void Cancel()
        {
            // The flags are set and read together under the lock, so a Cancel during a step leaves
            // the move to Restarting to Run's finally.
            bool running;
            lock (_lock)
            {
                _cancelled = true;
                running = _running;
            }
            CancelledChanged?.Invoke(this, EventArgs.Empty);
            if (!running)
                SetState(State.Restarting);
        }

        private void Run(Action step)
        {
            // Set before the step, so a Cancel that arrives meanwhile defers to the finally below.
            lock (_lock)
                _running = true;
            try
            {
                // A cancel surfaces as OperationCanceledException from WaitWhilePaused and is
                // swallowed without adding an error entry.
                step();
            }
            catch (OperationCanceledException) when (_cancelled)
            {
            }
            catch (Exception ex)
            {
                // Any other exception is logged in full and recorded as a critical error that ends
                // in Finished.
                Logger.Instance.Error(ex.ToString());
                Fail(ex.Message);
            }
            finally
            {
                bool cancelled;
                lock (_lock)
                {
                    _running = false;
                    cancelled = _cancelled;
                }
                // After a cancel the process goes to Restarting, even when the step itself
                // completed.
                if (cancelled && State != State.Restarting)
                    SetState(State.Restarting);
            }
        }

        private void SetState(State state)
        {
            Logger.Instance.Info("State: " + state);
            State = state;
            StateChanged?.Invoke(this, new EventArgs<State>(state));
        }

        private void Fail(string message)
        {
            Logger.Instance.Error(message);
            Errors.Add(new DeploymentError(message, true));
            SetState(State.Finished);
        }

        private void WaitWhilePaused()
        {
            // Polls every 100 ms, and a cancel also ends the wait.
            while (DeploymentPaused && !_cancelled)
                Thread.Sleep(100);
            // Checked even when not paused, so every file or component boundary is a point where a
            // cancel takes effect.
            if (_cancelled)
                throw new OperationCanceledException();
        }

        private bool IsAccepted(LegalText legalText) => _installed.LegalTexts.Any(l => l.Id == legalText.Id);

        /// <summary>Reads the update server's inventory and the installed one, and builds the options.</summary>
        private void Check()
        {
            // The first check reports Checking, while a later one, reached by going back to
            // StartUp, reports CheckingAgain.
            SetState(_checked ? State.CheckingAgain : State.Checking);
            _checked = true;

            var sourcePath = Path.Combine(Settings.StagingFolder, Settings.InventoryFilename);
            if (!Download(Settings.InventoryFilename, sourcePath, null))
                return;
            SourceInventory = Inventory.Load(sourcePath);
            // Without an installed inventory file, nothing counts as installed or accepted.
            _installed = File.Exists(InstalledInventoryPath) ? Inventory.Load(InstalledInventoryPath) : new Inventory();

            if (!string.IsNullOrEmpty(SourceInventory.MinimumInstallerVersion) && new Version(SourceInventory.MinimumInstallerVersion) > GetType().Assembly.GetName().Version)
            {
                ObsoleteInstallerException = new ObsoleteInstallerException(SourceInventory.InstallersUrl);
                SetState(State.Finished);
                return;
            }

            Options = CreateOptions();
            ShowLegalTextOrSelection();
        }

        private void ShowLegalTextOrSelection()
        {
            // Picks the first legal text not yet accepted, in inventory order, and after each
            // acceptance Continue comes back here for the next one.
            CurrentLegalText = SourceInventory.LegalTexts.FirstOrDefault(l => !IsAccepted(l));
            // DownloadOnly goes straight to Deploy with the options as CreateOptions checked them.
            // Update and Uninstall show the list, or finish when nothing is offered. Other modes
            // show the Options page only when Options.HasDefaults is true.
            if (CurrentLegalText != null)
                SetState(State.TermsOfService);
            else if (Settings.Prepare == PrepareMode.DownloadOnly)
                Deploy();
            else if (IsUpdateOrUninstall)
                SetState(Options.OptionSets.Any() ? State.OptionsSelection : State.Finished);
            else
                SetState(Options.HasDefaults ? State.Options : State.OptionsSelection);
        }

        private static bool IsUpdateOrUninstall => Settings.DeploymentMode == DeploymentMode.Update || Settings.DeploymentMode == DeploymentMode.DisplayUpdate || Settings.DeploymentMode == DeploymentMode.Uninstall;

        /// <summary>
        /// Install-like modes offer every option (checked when Default); Update offers the options
        /// whose modules are installed with another version (checked); Uninstall the visible options
        /// whose modules are installed (unchecked).
        /// </summary>
        private CheckableOptions CreateOptions()
        {
            var source = SourceInventory.Modules;
            // Installed modules are flattened together with their nested ones, so the lookups
            // below match at any depth.
            var installed = _installed.Modules.GetModulesRecursive().ToList();
            // Holds the Ids of source modules installed at the same version, which the size
            // estimates leave out. For example, source A 1.2 with installed A 1.2 is in the set,
            // but with installed A 1.1 it is not.
            var upToDate = new HashSet<string>(source.GetModulesRecursive().Where(m => installed.Any(i => i.Id == m.Id && i.Version == m.Version)).Select(m => m.Id));
            var options = new CheckableOptions();

            foreach (var optionSet in SourceInventory.OptionSets)
            {
                var set = new CheckableOptionSet { Text = optionSet.Text };
                foreach (var option in optionSet.Options)
                {
                    var modules = ModulesHelper.GetReferencedModules(option.ModuleReferences, source).ToList();
                    // In Update and DisplayUpdate, an option counts only when one of its modules
                    // is installed at another version, so an option holding only new modules is
                    // not offered. Uninstall needs a visible option with any installed module.
                    var offered = Settings.DeploymentMode == DeploymentMode.Uninstall ? option.IsVisible && modules.Any(m => installed.Any(i => i.Id == m.Id))
                                : IsUpdateOrUninstall ? modules.Any(m => installed.Any(i => i.Id == m.Id && i.Version != m.Version))
                                : true;
                    // Update options start checked and Uninstall options unchecked, while other
                    // modes follow Option.IsDefault.
                    if (offered)
                        set.Options.Add(new CheckableOption
                        {
                            Option = option,
                            Size = ModulesHelper.CalculateSizeEstimate(option.ModuleReferences, source, upToDate),
                            IsChecked = IsUpdateOrUninstall ? Settings.DeploymentMode != DeploymentMode.Uninstall : option.IsDefault
                        });
                }
                // Empty sets are dropped, so every set that remains has at least one offered
                // option.
                if (set.Options.Any())
                    options.OptionSets.Add(set);
            }

            options.DefaultOptionsSize = ModulesHelper.CalculateSizeEstimate(options.AllOptions.Where(o => o.Option.IsDefault).SelectMany(o => o.Option.ModuleReferences), source, upToDate);
            options.AllOptionsSize = ModulesHelper.CalculateSizeEstimate(options.AllOptions.SelectMany(o => o.Option.ModuleReferences), source, upToDate);
            // Set on the field rather than the property, so the options are not checked again and
            // SelectionModeChanged is not raised.
            _selectionMode = DeploymentSelection.Default;
            return options;
        }

        /// <summary>
        /// Preparing, Downloading (files staging does not hold at their size), then Installing the
        /// selected modules' components in order, or removing them in reverse order for Uninstall.
        /// </summary>
        private void Deploy()
        {
            SetState(State.Preparing);
            var uninstall = Settings.DeploymentMode == DeploymentMode.Uninstall;
            var references = Options.SelectedOptions.SelectMany(o => o.Option.ModuleReferences).ToList();
            var referenced = ModulesHelper.GetReferencedModules(references, SourceInventory.Modules).ToList();
            // Uninstall takes installed top-level entries that are referenced or nested in a
            // referenced module, reversed so that the last one recorded is removed first. Install
            // takes referenced modules that are not installed at the same version, whether new or
            // changed.
            var modules = uninstall
                ? _installed.Modules.Where(i => referenced.Any(m => m.Id == i.Id) || references.Any(r => r.Id == i.Id)).Reverse().ToList()
                : referenced.Where(m => !_installed.Modules.Any(i => i.Id == m.Id && i.Version == m.Version)).ToList();

            if (!uninstall)
            {
                SetState(State.Downloading);
                var files = modules.SelectMany(m => m.Components.OfType<FileComponent>()).ToList();
                // Math.Max avoids division by zero when no file has a size; with files of 300 and
                // 700 bytes, progress reports 30 after the first and 100 after the second.
                long total = Math.Max(1, files.Sum(f => f.Size)), done = 0;
                foreach (var file in files)
                {
                    WaitWhilePaused();
                    var staged = Path.Combine(Settings.StagingFolder, file.Source);
                    // A staged file of the expected length is reused, and a file of any other
                    // length is downloaded again, reporting done plus the bytes received.
                    if (!(File.Exists(staged) && new FileInfo(staged).Length == file.Size) &&
                        !Download(file.Source, staged, bytes => _progressMonitor.Report((int)((done + bytes) * 100 / total))))
                        return;
                    done += file.Size;
                    _progressMonitor.Report((int)(done * 100 / total));
                }
                if (Settings.Prepare == PrepareMode.DownloadOnly)
                {
                    SetState(State.Finished);
                    return;
                }
            }

            SetState(State.Installing);
            Directory.CreateDirectory(Settings.WorkingFolder);
            // Progress counts components, so with four of them each one adds 25.
            int count = Math.Max(1, modules.Sum(m => m.Components.Count)), index = 0;
            try
            {
                foreach (var module in modules)
                {
                    // Enumerable.Reverse returns a reversed sequence, whereas List.Reverse would
                    // reverse the module's own list in place.
                    var components = uninstall ? Enumerable.Reverse(module.Components) : module.Components;
                    foreach (var component in components)
                    {
                        WaitWhilePaused();
                        var exceptions = uninstall ? ComponentDeployerFactory.Remove(component) : ComponentDeployerFactory.Deploy(component);
                        // Command failures are recorded but do not stop the run, while file and
                        // registry failures end it.
                        var critical = !(component is CommandComponent);
                        Errors.AddRange(exceptions.Select(ex => new DeploymentError(ex.Message, critical)));
                        _progressMonitor.Report(++index * 100 / count);
                        // Stopping here leaves the failing module out of the installed inventory,
                        // while modules finished before it stay recorded.
                        if (critical && exceptions.Any())
                        {
                            SetState(State.Finished);
                            return;
                        }
                    }
                    // Any earlier record of the module is replaced; the new record keeps the
                    // source version and shares its component list, but has no nested modules.
                    _installed.Modules.RemoveAll(i => i.Id == module.Id);
                    if (!uninstall)
                        _installed.Modules.Add(new Module { Id = module.Id, Version = module.Version, Components = module.Components });
                }
            }
            finally
            {
                // Runs on a critical stop or a cancel too, so the modules finished so far and the
                // accepted legal texts reach disk.
                _installed.Save(InstalledInventoryPath);
            }
            SetState(State.Finished);
        }

        /// <summary>
        /// Downloads UpdateUri/relative to the path. A failure raises DownloadException and is tried
        /// again once a handler clears Cancel; otherwise it is a critical error and false.
        /// </summary>
        private bool Download(string relative, string path, Action<long> progress)
        {
            // Trimming and adding one slash makes the base a folder, so a relative name lands
            // beneath it; without the slash, the base's last segment would be replaced.
            var address = new Uri(new Uri(Settings.UpdateUri.TrimEnd('/') + "/"), relative).AbsoluteUri;
            while (true)
            {
                try
                {
                    Logger.Instance.Info("Downloading " + address);
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (var response = WebRequest.Create(address).GetResponse())
                    using (var stream = response.GetResponseStream())
                    using (var file = File.Create(path))
                    {
                        var buffer = new byte[81920];
                        long received = 0;
                        int read;
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            file.Write(buffer, 0, read);
                            progress?.Invoke(received += read);
                        }
                    }
                    return true;
                }
                catch (Exception ex) when (!(ex is OperationCanceledException))
                {
                    Logger.Instance.Warn($"Download of {address} failed: {ex}");
                    var args = new DownloadExceptionEventArgs(address, ex);
                    DownloadException?.Invoke(this, args);
                    // Cancel starts true, so with no handler, or a handler that leaves it set, the
                    // failure is final; a cleared Cancel loops to try again.
                    if (args.Cancel)
                    {
                        Fail($"{address}: {ex.Message}");
                        return false;
                    }
                }
            }
        }
    }
}
