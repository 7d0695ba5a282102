using System;
using System.Windows.Forms;

namespace SyreVan.Deployment.Client.Utils
{
    public static class InvokeHelper
    {
        /// <summary>Runs the action on the control's thread, waiting for it when called from another.</summary>
        public static void InvokeIfRequired(Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
