/*
 * Offers three ways to pick install options and keeps DeploymentProcess.SelectionMode in step with
 * the checked radio button. The captions show the default and full install sizes, and the
 * all-options choice is hidden when both sizes are equal.
 */
using System;
using System.Windows.Forms;
using SyreVan.Deployment.Client.Localisation;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Deployment.Model.Utils;
using SyreVan.Translation;

namespace SyreVan.Deployment.Client.Views
{
	public partial class PromptView : UserControl
	{
		private readonly DeploymentProcess _deploymentProcess;

		public PromptView(DeploymentProcess deploymentProcess)
		{
			InitializeComponent();

			_deploymentProcess = deploymentProcess;

			RadioInstallDefault.Text = FormatSize(StringTranslator.T("Install the &most common options ({0})", "Lorladex Installer"), _deploymentProcess.Options.DefaultOptionsSize);
			RadioInstallAll.Text = FormatSize(StringTranslator.T("Install &all options ({0})", "Lorladex Installer"), _deploymentProcess.Options.AllOptionsSize);
			RadioInstallCustom.Text = StringTranslator.T("&Let me choose installation options", "Lorladex Installer");

			if (_deploymentProcess.Options.DefaultOptionsSize == _deploymentProcess.Options.AllOptionsSize)
			{
				RadioInstallAll.Visible = false;

				RadioInstallCustom.Top = RadioInstallAll.Top;
			}

			// A stored All selection shows as Default when the all-options button is hidden.
			if (_deploymentProcess.SelectionMode == DeploymentSelection.Chosen)
				RadioInstallCustom.Checked = true;
			else if (_deploymentProcess.SelectionMode == DeploymentSelection.All && RadioInstallAll.Visible)
				RadioInstallAll.Checked = true;
			else
				RadioInstallDefault.Checked = true;
		}

		/// <summary>
		/// Fills {0} of the translated caption with the size formatted through SizeFormatString.
		/// </summary>
		string FormatSize(string text, long size)
		{
			return string.Format(text, Md5Helper.ToSize(size, TranslationFactory.SizeFormatString));
		}

		/// <summary>
		/// Wired to all three buttons and reads their current state rather than the sender. The
		/// events raised by the button turning off and by the one turning on therefore both yield
		/// the same mode.
		/// </summary>
		private void RadioInstall_CheckedChanged(object sender, EventArgs e)
		{
			bool isCustom = RadioInstallCustom.Checked;

			_deploymentProcess.SelectionMode =
				isCustom ? DeploymentSelection.Chosen : RadioInstallAll.Checked ? DeploymentSelection.All : DeploymentSelection.Default;
		}
	}
}
