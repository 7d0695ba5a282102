/*
 * Builds the final screen from a finished DeploymentProcess. It picks the outro text: an obsolete
 * installer first, then a display-update run with no selection, then the normal text with its
 * critical-error variant. It hides the PDF reader offer outside installs, after critical errors,
 * or when .pdf already has an association. Any errors are listed in a scrollable box. The button
 * runs a bundled installer when present and otherwise opens a download page in the browser.
 */
using SyreVan.Deployment.Client.Localisation;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Components;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Deployment.Client.Model.Utils;
using SyreVan.Deployment.Client.Utils;
using SyreVan.Deployment.Model;
using SyreVan.Translation;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SyreVan.Deployment.Client.Views
{
    public partial class CompleteView : UserControl
    {
        public CompleteView(DeploymentProcess dp)
        {
            InitializeComponent();
            // Replaces the designer's placeholder captions with translated text.
            AcrobatLabel.Text = StringTranslator.T("To view the help files for Lorladex programs you will need the Adobe Acrobat Reader.  If you do not have it installed, click on the button below to launch the installer.", "Lorladex Installer");
            AcrobatButton.Text = StringTranslator.T("Install Acrobat Reader", "Lorladex Installer");

            // An obsolete-installer exception overrides every other outcome below.
            var obsolete = dp.ObsoleteInstallerException != null;
            var critical = dp.Errors.Any(e => e.Critical);

            if (obsolete)
            {
                ResultLabel.Text = TranslationFactory.GetRedownloadOutroText();
            }
            else if (Settings.DeploymentMode == DeploymentMode.DisplayUpdate && !dp.HasSelection)
            {
                ResultLabel.Text = TranslationFactory.GetNoUpdatesOutroText();
            }
            else
            {
                ResultLabel.Text = TranslationFactory.GetOutroText(critical);
            }

            // Only show the Acrobat installer button for an install.
            // Don't show it if there were critical errors or if Acrobat is already installed. 
            if (Settings.DeploymentMode != DeploymentMode.Install || critical || FileAssociationHelper.IsExtensionAssociated("pdf"))
            {
                AcrobatPanel.Visible = false;
                // Stretches the error box down to where the hidden panel ended. At designer sizes,
                // the box bottom is 36+103=139 and the panel bottom is 145+99=244, so the height
                // grows by 105 to 208.
                TextBoxErrors.Height += AcrobatPanel.Bottom - TextBoxErrors.Bottom;
            }

            if (obsolete)
            {
                // For an obsolete installer, the label fills the view and no error list is shown.
                ResultLabel.Dock = DockStyle.Fill;
            }
            else if (dp.Errors.Any())
            {
                // Get user to scroll to see error messages, in case of large manifests.
                TextBoxErrors.Text = string.Join(Environment.NewLine, dp.Errors.Select(e => (e.Critical ? "▪ " : "▫ ") + e.Message).Distinct().ToArray());
                // Critical errors get a filled square and others a hollow one. Distinct runs after
                // prefixing, so the same message reported both as critical and non-critical
                // appears twice.
                TextBoxErrors.Visible = true;
            }
        }

        void AcrobatButton_Click(object sender, EventArgs e)
        {
            // Looks for the installer in a "support" folder under the working folder.
            var acrobatInstaller = Path.Combine(Settings.WorkingFolder, "support", "AdobeReader.exe");

            if (File.Exists(acrobatInstaller))
            {
                var c = new CommandComponent { FileName = acrobatInstaller, ShowWindow = true, X64 = true};
                // Deploy returns a sequence of exceptions; only the first one is examined.
                var exs = ComponentDeployerFactory.Deploy(c);
                var ex = exs.FirstOrDefault();

                // The first error is shown unless its message contains "7000".
                if (ex != null && !ex.Message.Contains("7000") )
                {
                    using (var dialog = new TranslatedMessageBox())
                    {
                        dialog.Show(this, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    }
                }
            }
            else
            {
                // With no bundled installer, it falls back to opening the vendor's download page.
                LaunchWebsite(this, "http://get.adobe.com/reader/");
            }
        }

        /// <summary>
        /// Any exception thrown while starting the URL is caught, and its message is shown in a
        /// dialog owned by owner.
        /// </summary>
        public static void LaunchWebsite(IWin32Window owner, string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                using (var dialog = new TranslatedMessageBox())
                {
                    dialog.Show(owner, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }
            }
        }


    }
}
