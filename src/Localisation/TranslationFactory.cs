/*
 * Builds the translated user-facing strings for the deployment wizard: the window title, a heading
 * for each process state, and the intro and closing texts. Every method picks its wording from
 * Settings.DeploymentMode, with Update and Uninstall handled explicitly and any other mode using
 * installer wording. Several texts insert Settings.InstallationId. Nothing is cached, so each call
 * reflects the current language and settings.
 */
using System;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Translation;

namespace SyreVan.Deployment.Client.Localisation
{
	internal static class TranslationFactory
	{
		/// <summary>
		/// Formats the number to three significant digits and follows it with the second argument.
		/// 12.3456 and "MB" give "12.3 MB", while 1234.5 gives "1.23E+03", because G3 switches to
		/// exponent form from 1000 upwards.
		/// </summary>
		public const string SizeFormatString = "{0:G3} {1}";

		/// <summary>
		/// Used as the caption of every TranslatedMessageBox, so the title changes with the
		/// deployment mode.
		/// </summary>
		public static string GetWindowTitle()
		{
			switch (Settings.DeploymentMode)
			{
				case DeploymentMode.Update:
					return StringTranslator.T("Lorladex Update", "Lorladex Update");
				case DeploymentMode.Uninstall:
					return StringTranslator.T("Lorladex Uninstaller", "Lorladex Uninstaller");
				default:
					return StringTranslator.T("Lorladex Installer", "Lorladex Installer");
			}
		}

		/// <summary>
		/// Any state not listed in the switch returns an empty string. So does the Update state
		/// when the mode is neither Update nor Uninstall.
		/// </summary>
		public static string GetStateTitle(State state, DeploymentMode mode, bool failed, bool redownload, double progress)
		{
			switch (state)
            {
                //StartUp
				case State.StartUp:
					switch (Settings.DeploymentMode)
					{
						case DeploymentMode.Update:
							return StringTranslator.T("Automated internet update", "Lorladex Update");
						case DeploymentMode.Uninstall:
							// The uninstall start heading names the installation when
							// Settings.InstallationId is set, and otherwise uses a generic
							// heading; null and empty both count as unset.
							return string.IsNullOrEmpty(Settings.InstallationId) ? StringTranslator.T("Uninstall Lorladex programs", "Lorladex Uninstaller") : string.Format(StringTranslator.T("Uninstall {0}", "Lorladex Uninstaller"), Settings.InstallationId);
						default:
							// In install mode the start heading is the installation id itself, not
							// translated.
							return Settings.InstallationId;
					}
                //Checking
				case State.Checking:
				case State.CheckingAgain:
					switch (Settings.DeploymentMode)
					{
						case DeploymentMode.Update:
							return StringTranslator.T("Checking for software updates...", "Lorladex Update");
						case DeploymentMode.Uninstall:
							return StringTranslator.T("Checking software on your computer...", "General");
						default:
							return StringTranslator.T("Checking software details...", "Lorladex Installer");
					}
                //Options
				case State.Options:
					return StringTranslator.T("Select installation options", "Lorladex Installer");
                //Update
				case State.Update:
					switch (Settings.DeploymentMode)
					{
						case DeploymentMode.Update:
							return StringTranslator.T("Program updates", "Lorladex Update");
						case DeploymentMode.Uninstall:
							return StringTranslator.T("Select programs to uninstall", "Lorladex Uninstaller");
						default:
							return string.Empty;
					}
                //StartInstall
				case State.StartInstall:
					return StringTranslator.T("Start installation", "Lorladex Installer");
                //Initialising
                case State.Initialising:
				// Initialising, Preparing and Relaunching all share the same checking text.
				case State.Preparing:
                case State.Relaunching:
                    return StringTranslator.T("Checking software on your computer...", "General");
                //Downloading
				case State.Downloading:
					// The progress value has no format specifier, so 42 shows as "42%" and 42.5 as
					// "42.5%", with the current culture's decimal separator.
					return string.Format(StringTranslator.T("Downloading files ({0}%)...", "General"), progress);
                //Installing
				case State.Installing:
					return StringTranslator.T("Updating your computer...", "General");
                //Finished
				case State.Finished:
					switch (Settings.DeploymentMode)
					{
						case DeploymentMode.Update:
							return failed ? StringTranslator.T("Update failed", "Lorladex Update") : StringTranslator.T("Update complete", "Lorladex Update");
						case DeploymentMode.Uninstall:
							return failed ? StringTranslator.T("Uninstallation failed", "Lorladex Uninstaller") : StringTranslator.T("Uninstallation complete", "Lorladex Uninstaller");
						default:
							// For installs, redownload takes precedence over failed: a pending
							// newer installer always shows the new-version heading.
							if (!redownload)
								return failed ? StringTranslator.T("Installation failed", "Lorladex Installer") : StringTranslator.T("Installation complete", "Lorladex Installer");
							else
								return StringTranslator.T("New version available", "Lorladex Installer");
					}

				default:
					return String.Empty;
			}
		}

		public static string GetIntroText()
		{
			switch (Settings.DeploymentMode)
			{
				case DeploymentMode.Uninstall:
					return StringTranslator.T("Click 'Next' to check your computer for software to uninstall.", "Lorladex Uninstaller");
				case DeploymentMode.Update:
					// Two newlines leave a blank line between the description and the 'Next'
					// instruction; the install variant below does the same.
					return StringTranslator.T("This program will update installed Lorladex programs.", "Lorladex Update") + Environment.NewLine + Environment.NewLine + StringTranslator.T("Click 'Next' to check for updates.", "Lorladex Update");
				default:
					return string.Format(StringTranslator.T("This program will install {0}.", "Lorladex Installer"), Settings.InstallationId) + Environment.NewLine + Environment.NewLine + StringTranslator.T("Click 'Next' to determine installation options.", "Lorladex Installer");
			}
		}

		/// <summary>
		/// Each mode has a success sentence and a failure sentence; the install variants insert the
		/// installation id into {0}.
		/// </summary>
		public static string GetOutroText(bool failed)
		{
			switch (Settings.DeploymentMode)
			{
				case DeploymentMode.Update:
					return failed
						? StringTranslator.T("Updating wasn't completed because of a problem:", "Lorladex Update")
						: StringTranslator.T("Your Lorladex programs have been updated.", "Lorladex Update");
				case DeploymentMode.Uninstall:
					return failed
						? StringTranslator.T("Uninstallation wasn't completed because of a problem:", "Lorladex Uninstaller")
						: StringTranslator.T("The selected Lorladex programs have been uninstalled.", "Lorladex Uninstaller");
				default:
					return failed
						? string.Format(StringTranslator.T("Installation of {0} wasn't completed because of a problem:", "Lorladex Installer"), Settings.InstallationId)
						: string.Format(StringTranslator.T("{0} is now installed.", "Lorladex Installer"), Settings.InstallationId);
			}
		}

		public static string GetRedownloadOutroText()
		{
			return string.Format(StringTranslator.T("A newer installer for {0} is available.  Click 'Finish' to launch the Lorladex website and download the latest version.", "Lorladex Installer"), Settings.InstallationId);
		}

		public static string GetNoUpdatesOutroText()
		{
			return StringTranslator.T("No updates are available for your Lorladex programs.", "Lorladex Update");
		}
	}
}
