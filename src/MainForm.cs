/*
 * Runs a step-by-step deployment wizard over a DeploymentProcess. The form shows a view per
 * process state, and its Continue, Back and Cancel buttons drive the process. Each Continue or
 * Back step runs on one BackgroundWorker at a time. The process reports progress through a
 * ProgressMonitor, which feeds the worker's ReportProgress and from there the progress bar and the
 * taskbar. State changes can arrive from the worker thread, so every UI update is marshalled
 * through InvokeHelper. The button state depends on whether a worker exists, the process state,
 * the deployment mode and the option set being shown.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Taskbar;
using SyreVan.Deployment.Client.Localisation;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Deployment.Client.Model.Utils;
using SyreVan.Deployment.Client.Utils;
using SyreVan.Deployment.Client.Views;
using SyreVan.Translation;

namespace SyreVan.Deployment.Client
{
    /// <summary>
    /// The wizard window. A null _backgroundWorker is the signal that the user may interact, and
    /// most enablement checks test it.
    /// </summary>
    public class MainForm : Form
    {
        private readonly OptionsView _optionsView;
        private readonly ProgressMonitor _progressMonitor;
        private readonly DeploymentProcess _deploymentProcess;

        /// <summary>
        /// Non-null only while a Continue or Back step is running. It is set in
        /// OnContinueBackButtonClick and cleared in BackgroundWorkerCompleted.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _backgroundWorker;
        /// <summary>
        /// True when the continue button reads Finish. UpdateInteractiveControls then disables
        /// Cancel, because finishing already ends the wizard.
        /// </summary>
        private bool _finishVisible;

        private System.ComponentModel.IContainer components;
        private Label StateTitleLabel;
        private ProgressBar ProgressBar;
        private Panel ViewsPanel;
        private Button ContinueButton;
        private Button UserCancelButton;
        private Button BackButton;
        private PictureBox BannerLogo;
        private GroupBox ButtonBox;

        public MainForm()
        {
            // The monitor is built before the process, because the process takes it as an
            // argument, so the lambda reads _deploymentProcess later instead of capturing a value
            // now.
            _progressMonitor = new ProgressMonitor(() => _deploymentProcess.State);
            _deploymentProcess = new DeploymentProcess(_progressMonitor);
            _optionsView = new OptionsView(_deploymentProcess) { Dock = DockStyle.Fill };
            _optionsView.SelectionChanged += OptionsView_SelectionChanged;

            // The designer controls must exist before the translated texts and layout direction
            // below are applied to them.
            InitializeComponent();

            RightToLeft = TranslationLoader.IsRightToLeft ? RightToLeft.Yes : RightToLeft.No;
            // Right-to-left mirroring is applied to the progress bar separately from the form.
            RightToLeftLayout = ProgressBar.RightToLeftLayout = TranslationLoader.IsRightToLeft;

            Text = TranslationFactory.GetWindowTitle();

            UserCancelButton.Text = StringTranslator.T("&Cancel");
            BackButton.Text = "< " + StringTranslator.T("&Back");

            TranslatedMessageBox.InstancesChanged += OnTranslatedMessageBoxInstancesChanged;

            _deploymentProcess.DownloadException += OnDownloadException;
            _deploymentProcess.SelectionModeChanged += OnSelectionModeChanged;
            _deploymentProcess.StateChanged += OnStateChanged;
            _deploymentProcess.CancelledChanged += (s, e) => UserCancelButton.Enabled = false;
            // The null check drops progress reported while no step is running.
            _progressMonitor.ProgressChanged += (s, e) => _backgroundWorker?.ReportProgress(e.Data);

            UpdateContinueButton();
            // Handlers are attached first, then the initial state is pushed through OnStateChanged
            // so the first view and title appear as if the process had just entered that state.
            OnStateChanged(this, new EventArgs<State>(_deploymentProcess.State));
            // Any inventory other than the default name is shown in the button frame's caption,
            // e.g. "custom.xml" appends " custom".
            if (!string.Equals(Settings.InventoryFilename, "inventory.xml", StringComparison.InvariantCultureIgnoreCase))
            {
                ButtonBox.Text += " " + Path.GetFileNameWithoutExtension(Settings.InventoryFilename);
            }

            // In restart or prepare mode, the first step starts without waiting for the user. This
            // throws if the process reports Continue as not enabled.
            if (Settings.Restart || Settings.Prepare != PrepareMode.None)
            {
                ContinueButtonClick(this, new EventArgs());
            }
        }

        private void OptionsView_SelectionChanged(object sender, EventArgs e)
        {
            UpdateContinueButton();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing the window on the finished page acts as pressing Finish.
            if (e.CloseReason == CloseReason.UserClosing && _deploymentProcess.State == State.Finished)
            {
                e.Cancel = true;
                // While a worker run (such as that Finish) is still going, the close is dropped.
                if (_backgroundWorker == null)
                {
                    ContinueButtonClick(sender, e);
                }
            }

            // While Cancel is still available, any close except Application.Exit is turned into
            // the same confirmation that the Cancel button shows.
            if (e.CloseReason != CloseReason.ApplicationExitCall && UserCancelButton.Enabled)
            {
                e.Cancel = true;
                Logger.Instance.Warn($"MainForm_FormClosing({e.CloseReason})");
                CancelButtonClick(sender, e);
            }
        }

        /// <summary>
        /// Handles a failed download by asking the user what to do. Clearing e.Cancel lets the
        /// process go on with the download; leaving it set gives up on it.
        /// </summary>
        private void OnDownloadException(object sender, DownloadExceptionEventArgs e)
        {
            InvokeHelper.InvokeIfRequired(this, () =>
                {
                    using (var messageBox = new TranslatedMessageBox())
                    {
                        var webException = e.Exception as WebException;
                        var response = webException?.Response as HttpWebResponse;
                        // A proxy that asks for credentials gets a password prompt instead of the
                        // error dialog. The download goes on only if the prompt succeeds.
                        if (response?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            if (ProxyHelper.PromptForPassword(Handle))
                            {
                                e.Cancel = false;
                            }
                            return;
                        }

                        var host = e.Address;
                        try
                        {
                            host = new Uri(host).Host;
                        }
                        catch
                        {
                        } // We attempted to improve the message, no problem if we couldn't

                        var authEx = e.Exception.InnerException is System.Security.Authentication.AuthenticationException;
                        // Every subdomain of the fixed domain is reported as that domain, unless
                        // the failure was a TLS authentication error.
                        if (!authEx && host.EndsWith("syrevan.com"))
                        {
                            host = "syrevan.com";
                        }
                        var message = string.Format(StringTranslator.T("Could not connect to {0}."), host);
                        message += Environment.NewLine + Environment.NewLine;
                        message += authEx
                                       ? StringTranslator.T("The current internet connection (proxy) may be affecting HTTPS access.  Contact your IT department for help, or try a different internet connection.")
                                       : string.Format(StringTranslator.T("Click '{0}' to check the connection in your browser."), TranslatedMessageBox.TestPageButtonText.Replace("&", string.Empty));

                        // The Abort button carries the test-page label named in the message, so
                        // Abort means "open the page in the browser".
                        DialogResult result = messageBox.Show(this, message, MessageBoxButtons.AbortRetryIgnore,
                                                              MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (result == DialogResult.Abort)
                        {
                            string linkTargetAddress = e.Address;
                            try
                            {
                                // Swaps the file name for index.html in the same folder, e.g.
                                // ".../dir/file.xml" becomes ".../dir/index.html". If this throws,
                                // the raw address is opened.
                                linkTargetAddress = linkTargetAddress.Substring(0, linkTargetAddress.Length - Path.GetFileName(linkTargetAddress).Length) + "index.html";
                            }
                            catch
                            {
                            } // no problem

                            Process.Start(linkTargetAddress);
                        }
                        // Abort and Retry both clear Cancel, and only Ignore leaves it as
                        // received.
                        if (result != DialogResult.Ignore)
                        {
                            e.Cancel = false;
                        }
                    }
                });
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            // The process is paused while the confirmation dialog is open. The finally block
            // resumes it whether the user answers Yes or No, or the dialog throws.
            _deploymentProcess.DeploymentPaused = true;
            try
            {
                using (var messageBox = new TranslatedMessageBox())
                {
                    if (messageBox.Show(this, StringTranslator.T("Are you sure you want to exit?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        Logger.Instance.Info("CancelButtonClick()");
                        // The button is disabled at once, before Cancel runs, so a second click or
                        // close cannot ask again.
                        UserCancelButton.Enabled = false;
                        _deploymentProcess.Cancel();
                    }
                }
            }
            finally
            {
                _deploymentProcess.DeploymentPaused = false;
            }
        }

        private void ContinueButtonClick(object sender, EventArgs e)
        {
            if (!_deploymentProcess.IsContinueButtonEnabled)
            {
                throw new InvalidOperationException("Continue button is not enabled.");
            }

            OnContinueBackButtonClick("ContinueButtonClick()", true);
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            if (!_deploymentProcess.IsBackButtonEnabled)
            {
                throw new InvalidOperationException("Back button is not enabled.");
            }

            OnContinueBackButtonClick("BackButtonClick()", false);
        }

        /// <summary>
        /// Shared path for Continue and Back. It either moves between option sets inside the
        /// options page without a worker, or starts a background step.
        /// </summary>
        private void OnContinueBackButtonClick(string logMessage, bool advance)
        {
            Logger.Instance.Info(logMessage);
            // Back is only hidden here. UpdateBackButton shows it again once it is enabled.
            ContinueButton.Enabled = false;
            BackButton.Visible = false;
            // On the options page, ChangeOptionSet returns true while another option set remains
            // in the given direction, and then only the page contents and buttons are refreshed.
            if (Settings.DeploymentMode != DeploymentMode.DecisionOnly && _deploymentProcess.State == State.OptionsSelection && _optionsView.ChangeOptionSet(advance))
            {
                UpdateInstallOptions();
                UpdateStatusLabel();
                UpdateInteractiveControls();
                return;
            }

            if (advance)
            {
                // Finish on an obsolete installer opens the installers website. The step still
                // runs afterwards.
                if (_deploymentProcess.State == State.Finished && _deploymentProcess.ObsoleteInstallerException != null)
                {
                    CompleteView.LaunchWebsite(this, _deploymentProcess.ObsoleteInstallerException.InstallersUrl);
                }
                else if (_deploymentProcess.State == State.TermsOfService)
                {
                    _deploymentProcess.AcceptCurrentTermsOfService();
                }
            }

            // The bar is reset before the worker starts, so a new step never shows the last step's
            // progress.
            SetProgress(0);
            if (_backgroundWorker != null)
            {
                // Only one step may run at a time. The buttons are disabled above, but a
                // programmatic call could still arrive here.
                throw new InvalidOperationException("BackgroundWorker already exists.");
            }

            _backgroundWorker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            _backgroundWorker.DoWork += BackgroundWorkerDoWork;
            _backgroundWorker.ProgressChanged += BackgroundWorkerProgressChanged;
            _backgroundWorker.RunWorkerCompleted += BackgroundWorkerCompleted;
            // advance is passed as the worker argument, and BackgroundWorkerDoWork casts it back
            // to bool.
            _backgroundWorker.RunWorkerAsync(advance);
            UpdateInteractiveControls();
        }

        /// <summary>
        /// May be raised on the worker thread, so each UI change below is marshalled or marshals
        /// itself.
        /// </summary>
        private void OnStateChanged(object sender, EventArgs<State> e)
        {
            if (e.Data == State.Restarting)
            {
                InvokeHelper.InvokeIfRequired(this, () =>
                    {
                        // The restart is set up first, then the message loop is ended. This
                        // handler never refreshes the controls for this state.
                        _deploymentProcess.PossiblyRestart();
                        // do not ask (via Environment.Exit) Windows Installer to exit, you'll get silent installer rollbacks:
                        // http://stackoverflow.com/questions/6761651/what-causes-and-how-to-solve-silent-rollback-for-ucm-style-msi-installers-during
                        Application.Exit();
                    });
            }
            else
            {
                UpdateStatusLabel();
                InvokeHelper.InvokeIfRequired(this, () =>
                {
                    var view = MainViewFactory.GetView(e.Data, _optionsView, _deploymentProcess);
                    // A null view keeps the view currently shown.
                    if (view != null)
                    {
                        view.Dock = DockStyle.Fill;
                        ViewsPanel.Controls.Clear();
                        ViewsPanel.Controls.Add(view);
                    }

                    // In individual-package mode, the selection pages put the installation id in
                    // the window title.
                    if (Settings.DeploymentMode == DeploymentMode.IndividualPackages && (e.Data == State.ProductManagementSelection || e.Data == State.FinalSelection))
                    {
                        Text = Settings.InstallationId;
                    }
                    if (e.Data == State.OptionsSelection)
                    {
                        UpdateInstallOptions();
                    }
                });
                UpdateInteractiveControls();
            }
        }

        private void OnSelectionModeChanged(object sender, EventArgs e)
        {
            UpdateContinueButton();
        }

        private void ProgressBar_VisibleChanged(object sender, EventArgs e)
        {
            // The taskbar shows paused while any translated message box is open, normal while the
            // bar is visible, and nothing otherwise.
            TaskbarManager.Instance.SetProgressState(ProgressBar.Visible
                                                         ? TranslatedMessageBox.Instances.Any() ? TaskbarProgressBarState.Paused : TaskbarProgressBarState.Normal
                                                         : TaskbarProgressBarState.NoProgress,
                                                     Handle);
        }

        private void OnTranslatedMessageBoxInstancesChanged(object sender, EventArgs e)
        {
            // Reuses the visibility handler so the taskbar state follows message boxes opening and
            // closing.
            ProgressBar_VisibleChanged(sender, e);
        }

        /// <summary>
        /// Runs on the worker thread. Continue and Back block until the step ends, and an exception
        /// here reaches BackgroundWorkerCompleted as e.Error.
        /// </summary>
        private void BackgroundWorkerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var advance = (bool)e.Argument;
            Logger.Instance.InfoFormat("BackgroundWorkerDoWork({0})", advance);
            if (advance)
            {
                _deploymentProcess.Continue();
            }
            else
            {
                _deploymentProcess.Back();
            }

            // Controls are not refreshed once restarting, because the form is about to exit.
            if (_deploymentProcess.State != State.Restarting)
            {
                UpdateInteractiveControls();
            }
        }

        private void BackgroundWorkerProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The monitor reports percent and the bar runs to 10000. For example, 37 becomes 3700,
            // and 120 is capped at 10000.
            int value = Math.Min(e.ProgressPercentage * 100, ProgressBar.Maximum);
            if (value > 0)
            {
                // Setting the value and then one lower makes the bar draw the new position at once
                // instead of animating toward it. SetProgress then sets the exact value.
                ProgressBar.Value = value;
                ProgressBar.Value = value - 1;
            }

            SetProgress(value);
            UpdateStatusLabel();
        }

        private void BackgroundWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Logger.Instance.Info("BackgroundWorkerCompleted()");
            // A step that threw past the process's own handling is logged and recorded as a
            // critical error, so the title reports the failure.
            if (e.Error != null)
            {
                Logger.Instance.Error(e.Error.ToString());
                _deploymentProcess.Errors.Add(new DeploymentError(e.Error.Message, true));
                UpdateStatusLabel();
            }
            // The handlers are detached and the field cleared before the controls refresh, because
            // enablement checks test _backgroundWorker for null.
            _backgroundWorker.DoWork -= BackgroundWorkerDoWork;
            _backgroundWorker.ProgressChanged -= BackgroundWorkerProgressChanged;
            _backgroundWorker.RunWorkerCompleted -= BackgroundWorkerCompleted;
            _backgroundWorker = null;
            UpdateInteractiveControls();
        }

        private void SetProgress(int value)
        {
            ProgressBar.Value = value;
            // The taskbar button mirrors the bar on the same 0–10000 scale.
            TaskbarManager.Instance.SetProgressValue(value, ProgressBar.Maximum, Handle);
        }

        /// <summary>
        /// Only ever shows the button. Hiding it happens when a step starts.
        /// </summary>
        private void UpdateBackButton()
        {
            var enabledByProcess = _backgroundWorker == null && _deploymentProcess.IsBackButtonEnabled;
            // In individual-package mode on the options page, Back needs a previous option set or
            // existing defaults to return to.
            var enabledByProcessState = _deploymentProcess.State != State.OptionsSelection || _optionsView.OptionSet > 0 || _deploymentProcess.Options.HasDefaults;
            BackButton.Enabled = enabledByProcess && ((Settings.DeploymentMode != DeploymentMode.IndividualPackages) || enabledByProcessState);
            if (BackButton.Enabled)
            {
                BackButton.Visible = true;
            }
        }

        private void UpdateContinueButton()
        {
            // In individual-package mode, the last option set needs a selection before Continue is
            // enabled. With three sets, sets 0 and 1 always pass, and set 2 needs HasSelection.
            ContinueButton.Enabled = _backgroundWorker == null && _deploymentProcess.IsContinueButtonEnabled &&
                                     (Settings.DeploymentMode != DeploymentMode.IndividualPackages ||
                                      _deploymentProcess.State != State.OptionsSelection ||
                                      _optionsView.OptionSet < _deploymentProcess.Options.OptionSets.Count - 1 ||
                                      _deploymentProcess.HasSelection);

            // && binds tighter than ||, so Finish shows either on the finished page or on an
            // options page in decision-only mode with nothing selected.
            if (_deploymentProcess.State == State.Finished || _deploymentProcess.State == State.OptionsSelection &&
                Settings.DeploymentMode == DeploymentMode.DecisionOnly &&
                !_deploymentProcess.HasSelection)
            {
                ContinueButton.Text = StringTranslator.T("&Finish");
                _finishVisible = true;
            }
            else if (_deploymentProcess.State == State.FinalSelection ||
                     _deploymentProcess.State == State.ProductManagementSelection &&
                     _deploymentProcess.SelectionMode != DeploymentSelection.Customize)
            {
                ContinueButton.Text = StringTranslator.T("&Install") + " >";
                _finishVisible = false;
            }
            else if (_deploymentProcess.State == State.TermsOfService)
            {
                ContinueButton.Text = StringTranslator.T("&Accept") + " >";
                _finishVisible = false;
            }
            else
            {
                ContinueButton.Text = StringTranslator.T("&Next") + " >";
                _finishVisible = false;
            }
        }

        private void UpdateInteractiveControls()
        {
            InvokeHelper.InvokeIfRequired(this, () =>
                {
                    UpdateContinueButton();
                    UpdateBackButton();
                    // Cancel is off once finished, while restarting, or whenever the continue
                    // button reads Finish.
                    UserCancelButton.Enabled = _deploymentProcess.State != State.Finished && _deploymentProcess.State != State.Restarting && !_finishVisible;
                    ProgressBar.Visible = _backgroundWorker != null && _deploymentProcess.State != State.Finished;
                    // While a step runs, the view is hidden and the progress bar takes its place,
                    // except on the finished page, where neither shows.
                    ViewsPanel.Visible = _backgroundWorker == null;
                    if (ContinueButton.Enabled)
                    {
                        // Focus moves to Continue so Enter, as the AcceptButton, continues.
                        ContinueButton.Focus();
                    }
                });
        }

        private void UpdateStatusLabel()
        {
            if (Settings.DeploymentMode == DeploymentMode.IndividualPackages && _deploymentProcess.State == State.OptionsSelection)
            {
                // In individual-package mode the options page is titled by the text of the current
                // option set instead of the state.
                InvokeHelper.InvokeIfRequired(this, () => StateTitleLabel.Text = _deploymentProcess.Options.OptionSets[_optionsView.OptionSet].Text);
            }
            else
            {
                var anyCriticalError = _deploymentProcess.Errors.Any(e => e.Critical);
                var obsolete = _deploymentProcess.ObsoleteInstallerException != null;
                // The title is built on the calling thread, and only the label assignment is
                // marshalled.
                string stateTitle = TranslationFactory.GetStateTitle(_deploymentProcess.State, Settings.DeploymentMode, anyCriticalError, obsolete, _progressMonitor.Progress);
                InvokeHelper.InvokeIfRequired(this, () => StateTitleLabel.Text = stateTitle);
            }
        }

        private void UpdateInstallOptions()
        {
            Logger.Instance.Info("UpdateInstallOptions()");
            InvokeHelper.InvokeIfRequired(this, () => _optionsView.UpdateInstallOptions(_deploymentProcess));
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            // The options view gets the same scale factor so its layout follows the form's DPI
            // scaling.
            _optionsView.Scale(factor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Disposes only the designer container. Form children are disposed by the base
                // class.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Controls added earlier sit in front, so the banner rectangle added last
        /// stays behind the logo and title, and the disabled ButtonBox only frames the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            Label bannerRectangle;
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            BannerLogo = new PictureBox();
            StateTitleLabel = new Label();
            ProgressBar = new ProgressBar();
            ViewsPanel = new Panel();
            ContinueButton = new Button();
            UserCancelButton = new Button();
            BackButton = new Button();
            bannerRectangle = new Label();
            ButtonBox = new GroupBox();
            ((System.ComponentModel.ISupportInitialize)BannerLogo).BeginInit();
            SuspendLayout();
            // 
            // BannerRectangle
            // 
            bannerRectangle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            bannerRectangle.BackColor = Color.FromArgb(0, 62, 103);
            bannerRectangle.BorderStyle = BorderStyle.Fixed3D;
            bannerRectangle.Location = new Point(-1, -1);
            bannerRectangle.Name = "BannerRectangle";
            bannerRectangle.Size = new Size(550, 50);
            bannerRectangle.TabIndex = 11;
            // 
            // ButtonBox
            // 
            ButtonBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            ButtonBox.Enabled = false;
            ButtonBox.Location = new Point(-1, 298);
            ButtonBox.Name = "ButtonBox";
            ButtonBox.Size = new Size(550, 59);
            ButtonBox.TabIndex = 13;
            ButtonBox.TabStop = false;
            ButtonBox.Text = "Lorladex";
            // 
            // BannerLogo
            // 
            BannerLogo.BackColor = Color.FromArgb(0, 62, 103);
            BannerLogo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            BannerLogo.Image = (Image)resources.GetObject("BannerLogo.Image");
            BannerLogo.Location = new Point(422, 0);
            BannerLogo.Name = "BannerLogo";
            BannerLogo.Size = new Size(127, 48);
            BannerLogo.SizeMode = PictureBoxSizeMode.StretchImage;
            BannerLogo.TabIndex = 11;
            BannerLogo.TabStop = false;
            // 
            // StateTitleLabel
            // 
            StateTitleLabel.BackColor = Color.FromArgb(0, 62, 103);
            StateTitleLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            StateTitleLabel.ForeColor = Color.White;
            StateTitleLabel.Location = new Point(12, 0);
            StateTitleLabel.Name = "StateTitleLabel";
            StateTitleLabel.Size = new Size(404, 44);
            StateTitleLabel.TabIndex = 1;
            StateTitleLabel.Text = "STATE TITLE";
            StateTitleLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // ProgressBar
            // 
            ProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ProgressBar.Location = new Point(12, 135);
            ProgressBar.Maximum = 10000;
            ProgressBar.Name = "ProgressBar";
            ProgressBar.Size = new Size(525, 21);
            ProgressBar.Style = ProgressBarStyle.Continuous;
            ProgressBar.TabIndex = 3;
            ProgressBar.Visible = false;
            ProgressBar.VisibleChanged += ProgressBar_VisibleChanged;
            // 
            // ViewsPanel
            // 
            ViewsPanel.Location = new Point(12, 63);
            ViewsPanel.Name = "ViewsPanel";
            ViewsPanel.Size = new Size(525, 229);
            ViewsPanel.TabIndex = 10;
            // 
            // ContinueButton
            // 
            ContinueButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            ContinueButton.Location = new Point(331, 316);
            ContinueButton.Name = "ContinueButton";
            ContinueButton.Size = new Size(100, 30);
            ContinueButton.TabIndex = 2;
            ContinueButton.Text = "CONTINUE >>";
            ContinueButton.UseVisualStyleBackColor = true;
            ContinueButton.Click += ContinueButtonClick;
            // 
            // UserCancelButton
            // 
            UserCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            UserCancelButton.DialogResult = DialogResult.Cancel;
            UserCancelButton.Location = new Point(437, 316);
            UserCancelButton.Name = "UserCancelButton";
            UserCancelButton.Size = new Size(100, 30);
            UserCancelButton.TabIndex = 5;
            UserCancelButton.Text = "CANCEL";
            UserCancelButton.UseVisualStyleBackColor = true;
            UserCancelButton.Click += CancelButtonClick;
            // 
            // BackButton
            // 
            BackButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BackButton.Location = new Point(225, 316);
            BackButton.Name = "BackButton";
            BackButton.Size = new Size(100, 30);
            BackButton.TabIndex = 2;
            BackButton.Text = "<< BACK";
            BackButton.UseVisualStyleBackColor = true;
            BackButton.Click += BackButton_Click;
            // 
            // MainForm
            // 
            AcceptButton = ContinueButton;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            CancelButton = UserCancelButton;
            ClientSize = new Size(549, 356);
            Controls.Add(BackButton);
            Controls.Add(UserCancelButton);
            Controls.Add(ProgressBar);
            Controls.Add(ContinueButton);
            Controls.Add(StateTitleLabel);
            Controls.Add(ViewsPanel);
            Controls.Add(BannerLogo);
            Controls.Add(ButtonBox);
            Controls.Add(bannerRectangle);
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "MainForm";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "PRODUCT UPDATE";
            FormClosing += MainForm_FormClosing;
            ((System.ComponentModel.ISupportInitialize)BannerLogo).EndInit();
            ResumeLayout(false);
        }
    }
}
