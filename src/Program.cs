/*
 * Startup entry point for the deployment client. It registers logging, reads settings and logs
 * them, then checks for administrator rights and a single-instance mutex. If either check fails,
 * it reports the problem (unless silent) and hands control to DeploymentProcess.LaunchCaller.
 * Otherwise it clears the RunOnce startup entry and runs either a silent application context or
 * MainForm. MainViewFactory maps each process State to the control the main form shows for that
 * step.
 */
using SyreVan.Deployment.Client.Localisation;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Components;
using SyreVan.Deployment.Client.Model.Components.Installers;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Deployment.Client.Utils;
using SyreVan.Deployment.Client.Views;
using SyreVan.Deployment.Model;
using SyreVan.Logging;
using SyreVan.Services;
using SyreVan.Translation;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SyreVan.Deployment.Client
{
    public static class Program
    {
        /// <summary>
        /// Both startup error messages are translated once, into static fields, under the "General"
        /// category; the checks below choose between them.
        /// </summary>
        static readonly string _adminRequiredMsg = StringTranslator.T("Log on as an Administrator to run this program.", "General");
        static readonly string _alreadyRunningMsg = StringTranslator.T("This program is already running.  Close it or restart the computer to continue.", "General");

        public static MainForm MainWindow { get; private set; }
        public static string AssemblyLocation => typeof(Program).Assembly.Location;
        public static string Version => typeof(Program).Assembly.GetName().Version.ToString();

        /// <summary>
        /// Tests whether the current Windows identity is in the built-in Administrators role; under
        /// UAC a non-elevated token reports false here even for an administrator account.
        /// </summary>
        private static bool IsRunningAdmin
        {
            get
            {
                var identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                var principal = new System.Security.Principal.WindowsPrincipal(identity);
                return principal.IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
            }
        }

        /// <summary>
        /// Windows Forms and the WebBrowser control need a single-threaded apartment on the UI
        /// thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Set up to release the Mutex whether or not the program exits normally.
            Application.ApplicationExit += (s, e) => DeploymentProcess.FreeSingleInstanceMutex();

            MainWithResolvableAssemblies();
        }

        static void MainWithResolvableAssemblies()
        {
            // OR-ing adds TLS 1.2 while keeping whatever protocols were already enabled.
            System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;

            // The logger is registered in the global service container before any of the logging
            // below.
            ServiceContainer.GlobalInstance.AddService<ILogger>(new DesktopLogger());

            Settings.InitSettings();

            // Download-only mode does not need administrator rights (see adminRequired below), so
            // it can run quietly at idle priority.
            if (Settings.Prepare == PrepareMode.DownloadOnly)
            {
                // Set the process to low priority to minimise user disruption
                Process.GetCurrentProcess().PriorityClass = ProcessPriorityClass.Idle;
            }
            
            // Any exception from here on is only written to the log; the method then returns and
            // no message is shown.
            try
            {
                var log = Logger.Instance;
                log.Info("=============================================================");
                log.Info("STARTING : " + Application.ExecutablePath);
                log.Info("PRODUCT  : " + Application.ProductName);
                log.Info("VERSION  : " + Application.ProductVersion);
                log.Info("CWD      : " + Environment.CurrentDirectory);
                log.Info("COMMAND  : " + Environment.CommandLine);
                log.Info("OS       : " + Environment.OSVersion?.ToString());
                log.Info("=============================================================");
                log.Info("DeploymentMode    : " + Settings.DeploymentMode.ToString());
                log.Info("InstallationId    : " + Settings.InstallationId);
                log.Info("Referrer          : " + Settings.Referrer);
                log.Info("InventoryFilename : " + Settings.InventoryFilename);
                log.Info("StagingFolder     : " + Settings.StagingFolder);
                log.Info("WorkingFolder     : " + Settings.WorkingFolder);
                log.Info("AppVersion        : " + Settings.AppVersion);
                log.Info("UpdateUri         : " + Settings.UpdateUri);
                log.Info("Restart           : " + Settings.Restart.ToString());
                log.Info("Prepare           : " + Settings.Prepare.ToString());
                log.Info("Silent            : " + Settings.Silent.ToString());
                log.Info("Exit              : " + Settings.Exit);
                log.Info("=============================================================\r");

                // Translations are loaded before any form or view is created.
                Localisation.TranslationLoader.LoadTranslations();

                // Both calls must come before the first window is created;
                // SetCompatibleTextRenderingDefault throws if a window already exists.
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // alreadyRunning is true when the mutex cannot be acquired. When it is acquired,
                // it stays held until the ApplicationExit handler frees it.
                var alreadyRunning = !DeploymentProcess.AcquireSingleInstanceMutex();

                // Administrator rights are required in every mode except download-only.
                var adminRequired = !(IsRunningAdmin || Settings.Prepare == PrepareMode.DownloadOnly);

                // The admin check wins: if both checks fail, only the administrator message is
                // shown.
                var error = adminRequired ? _adminRequiredMsg
                          : alreadyRunning ? _alreadyRunningMsg
                          : null;
                // Silent mode suppresses the message box, but the fallback below still runs.
                if (!string.IsNullOrEmpty(error) && !Settings.Silent)
                {
                    TranslatedMessageBox.Show(error, MessageBoxIcon.Hand, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, null);
                }

                if (adminRequired || alreadyRunning)
                {
                    // Neither the silent context nor the main form is started on this path; the
                    // method returns after LaunchCaller.
                    DeploymentProcess.LaunchCaller();
                }
                else
                {
                    // Ensure lorladex is not run at Windows startup so we don't re-run installer
                    CancelWindowsStartupRun();

                    // Silent runs use an application context with no main form; otherwise the
                    // form's message loop drives the process.
                    if (Settings.Silent)
                    {
                        var context = new SilentApplicationContext();
                        Application.Run(context);
                    }
                    else
                    {
                        // The hook must be installed before Application.Run, because the form and
                        // its installers run inside that loop. The lambda returns true when the
                        // user chooses Cancel.
                        var mainForm = new MainForm();

                        // So we can interrupt the form thread to tell it that the dialog is
                        // stopping, we need to have the main form object when we show it.
                        FileInstaller.ShowProgramsNeedClosingMessageAction = openPrograms => ShowProgramsNeedClosingCancelRequest(openPrograms, mainForm);
                        Application.Run(mainForm);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(ex.ToString());
            }
        }

        /// <summary>
        /// Deploys a registry component that sets the current user's RunOnce value to an empty
        /// string. It uses the 64-bit registry view and goes through the same deployer as other
        /// components.
        /// </summary>
        static void CancelWindowsStartupRun()
        {
            var c = new RegistryComponent()
            {
                X64 = true,
                Root = Microsoft.Win32.Registry.CurrentUser.Name,
                Key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce",
                Field = "SensoryInstaller",
                Value = string.Empty,
                ValueKind = Microsoft.Win32.RegistryValueKind.String
            };

            ComponentDeployerFactory.Deploy(c);
        }

        /// <summary>
        /// Builds the message on the form's thread via InvokeIfRequired and returns true for Cancel
        /// and false for Retry. Names are sorted first, so {"b.exe", "a.exe"} is listed as a.exe
        /// then b.exe, one per line, after a blank line.
        /// </summary>
        public static bool ShowProgramsNeedClosingCancelRequest(string[] openPrograms, MainForm mainForm)
        {
            bool cancel = false;
            InvokeHelper.InvokeIfRequired(mainForm, () =>
            {
                var programs = openPrograms.OrderBy(p => p).ToArray();
                var message = StringTranslator.T("Please close the following program(s):", "General") + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, programs);

                DialogResult btnPressed = TranslatedMessageBox.Show(message, MessageBoxIcon.Exclamation, MessageBoxButtons.RetryCancel, MessageBoxDefaultButton.Button1, mainForm);
                cancel = btnPressed == DialogResult.Cancel;
            });

            return cancel;
        }
    }

    /// <summary>
    /// Returns a new view for each state except PromptAndOptions, which reuses the caller's
    /// optionsView so its selections survive. Any unlisted state gives null.
    /// </summary>
    internal static class MainViewFactory
    {

        public static Control GetView(State state, OptionsView optionsView, DeploymentProcess deploymentProcess)
        {
            switch (state)
            {
                case State.Start:
                    return new StartView();
                case State.ViewLegalText:
                    return new LegalTextView(deploymentProcess.CurrentLegalText);
                case State.PromptsOrInstall:
                    return new PromptView(deploymentProcess);
                case State.PromptAndOptions:
                    return optionsView;
                case State.OptionsOrDeploy:
                    return new DeployView(deploymentProcess);
                case State.Done:
                    return new CompleteView(deploymentProcess);
                default:
                    return null;
            }
        }
    }
}
