using System.Collections.Generic;
using System.Linq;
using SyreVan.Deployment.Client.Model.Components;

namespace SyreVan.Deployment.Model.Utils
{
    public static class ModulesHelper
    {
        /// <summary>Each module followed by its nested modules, depth first.</summary>
        public static IEnumerable<Module> GetModulesRecursive(this IEnumerable<Module> modules)
        {
            return modules.SelectMany(m => new[] { m }.Concat(m.Modules.GetModulesRecursive()));
        }

        /// <summary>
        /// The referenced source modules, nested ones included, each once.
        /// </summary>
        public static IEnumerable<Module> GetReferencedModules(IEnumerable<ModuleReference> references, IEnumerable<Module> sourceModules)
        {
            var ids = new HashSet<string>(references.Select(r => r.Id));
            return sourceModules.GetModulesRecursive().Where(m => ids.Contains(m.Id)).GetModulesRecursive().Distinct();
        }

        /// <summary>
        /// The bytes to download for the referenced source modules (nested ones included) whose Id
        /// is not among the installed ones.
        /// </summary>
        public static long CalculateSizeEstimate(IEnumerable<ModuleReference> references, IEnumerable<Module> sourceModules, ISet<string> installedIds)
        {
            return GetReferencedModules(references, sourceModules)
                .Where(m => !installedIds.Contains(m.Id))
                .Sum(m => m.Components.OfType<FileComponent>().Sum(f => f.Size));
        }
    }
}
