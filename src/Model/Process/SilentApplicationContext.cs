using System;
using System.Windows.Forms;

namespace SyreVan.Deployment.Client.Model.Process
{
    /// <summary>
    /// Runs the deployment without a window: it continues with the default selection until
    /// Finished, then restarts the caller and ends the message loop. Legal texts are never
    /// accepted for the user, so an unaccepted one ends the run with an error.
    /// </summary>
    public class SilentApplicationContext : ApplicationContext
    {
        public SilentApplicationContext()
        {
            Application.Idle += OnIdle;
        }

        private void OnIdle(object sender, EventArgs e)
        {
            Application.Idle -= OnIdle;
            DeploymentProcess deploymentProcess = null;
            deploymentProcess = new DeploymentProcess(new ProgressMonitor(() => deploymentProcess.State));
            while (deploymentProcess.State != State.Restarting)
                deploymentProcess.Continue();
            deploymentProcess.PossiblyRestart();
            ExitThread();
        }
    }
}
