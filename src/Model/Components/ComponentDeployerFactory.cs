using System;
using System.Collections.Generic;
using SyreVan.Deployment.Client.Model.Components.Installers;

namespace SyreVan.Deployment.Client.Model.Components
{
    /// <summary>
    /// Installs or removes a component through the installer for its kind, and returns the
    /// exceptions it met (none when all went well).
    /// </summary>
    public static class ComponentDeployerFactory
    {
        public static IList<Exception> Deploy(Component component)
        {
            return Run(component, true);
        }

        /// <summary>Undoes Deploy for uninstalling; a command is not undone.</summary>
        public static IList<Exception> Remove(Component component)
        {
            return Run(component, false);
        }

        private static IList<Exception> Run(Component component, bool install)
        {
            try
            {
                switch (component)
                {
                    case FileComponent file:
                        if (install) FileInstaller.Install(file); else FileInstaller.Remove(file);
                        break;
                    case RegistryComponent registry:
                        if (install) RegistryInstaller.Install(registry); else RegistryInstaller.Remove(registry);
                        break;
                    case CommandComponent command:
                        if (install) CommandInstaller.Install(command);
                        break;
                }
                return new Exception[0];
            }
            catch (Exception ex)
            {
                Logger.Instance?.Error(ex.ToString());
                return new[] { ex };
            }
        }
    }
}
