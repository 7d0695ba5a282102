/*
 * Runs a command component's program to completion in the working folder. A relative FileName is
 * resolved below that folder, while Path.Combine keeps a rooted one as it is.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SyreVan.Deployment.Client.Model.Components.Installers
{
    public static class CommandInstaller
    {
        /// <summary>Runs the command in the working folder and waits; a non-zero exit code throws.</summary>
        public static void Install(CommandComponent command)
        {
            // UseShellExecute must be false for CreateNoWindow to take effect.
            var startInfo = new ProcessStartInfo(Path.Combine(Settings.WorkingFolder, command.FileName), command.Arguments ?? string.Empty)
            {
                WorkingDirectory = Settings.WorkingFolder,
                UseShellExecute = false,
                CreateNoWindow = !command.ShowWindow
            };
            using (var process = System.Diagnostics.Process.Start(startInfo))
            {
                process.WaitForExit();
                // ComponentDeployerFactory returns this exception, and the wizard records it as a
                // non-critical error.
                if (process.ExitCode != 0)
                    throw new Exception($"{(command.FileName + " " + command.Arguments).Trim()} ended with exit code {process.ExitCode}.");
            }
        }
    }
}
