/*
 * Defines the order of the wizard's steps and the ways of choosing what to deploy. Aliases map
 * several page names onto one step value.
 */
namespace SyreVan.Deployment.Client.Model.Process
{
    /// <summary>The wizard's states; names that stand for the same page share one value.</summary>
    public enum State
    {
        Start,
        /// <summary>
        /// An alias is the same value, so State.StartUp == State.Start is true, and a switch cannot
        /// list both names as separate cases.
        /// </summary>
        StartUp = Start,
        Checking,
        CheckingAgain,
        ViewLegalText,
        TermsOfService = ViewLegalText,
        PromptsOrInstall,
        ProductManagementSelection = PromptsOrInstall,
        Options = PromptsOrInstall,
        PromptAndOptions,
        OptionsSelection = PromptAndOptions,
        Update = PromptAndOptions,
        OptionsOrDeploy,
        FinalSelection = OptionsOrDeploy,
        StartInstall = OptionsOrDeploy,
        Initialising,
        Preparing,
        Relaunching,
        Downloading,
        Installing,
        Done,
        Finished = Done,
        Restarting
    }

    /// <summary>
    /// Customize equals Chosen.
    /// </summary>
    public enum DeploymentSelection { Default, All, Chosen, Customize = Chosen }
}
