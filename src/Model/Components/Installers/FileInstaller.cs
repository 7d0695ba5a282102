using System;
using System.IO;
using System.Linq;

namespace SyreVan.Deployment.Client.Model.Components.Installers
{
    public static class FileInstaller
    {
        /// <summary>
        /// Asked with the names of the running programs that hold a target file: true means cancel,
        /// false means check again.
        /// </summary>
        public static Func<string[], bool> ShowProgramsNeedClosingMessageAction { get; set; }

        public static void Install(FileComponent file)
        {
            var target = TargetPath(file);
            string[] programs;
            while ((programs = ProgramsHolding(target)).Any())
            {
                if (ShowProgramsNeedClosingMessageAction?.Invoke(programs) ?? true)
                    throw new OperationCanceledException($"{target} is in use by {string.Join(", ", programs)}.");
            }

            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(Path.Combine(Settings.StagingFolder, file.Source), target, true);
        }

        public static void Remove(FileComponent file)
        {
            File.Delete(TargetPath(file));
        }

        private static string TargetPath(FileComponent file) => Path.GetFullPath(Path.Combine(Settings.WorkingFolder, file.Target));

        /// <summary>The names of the processes whose main module is the file.</summary>
        private static string[] ProgramsHolding(string path)
        {
            return System.Diagnostics.Process.GetProcesses().Where(p =>
            {
                try
                {
                    return string.Equals(p.MainModule?.FileName, path, StringComparison.OrdinalIgnoreCase);
                }
                catch
                {
                    return false; // another user's or an exited process
                }
            }).Select(p => p.ProcessName).ToArray();
        }
    }
}
