using Microsoft.Win32;

namespace SyreVan.Deployment.Client.Model.Utils
{
    public static class FileAssociationHelper
    {
        /// <summary>True when the registry's classes root names a program for ".extension".</summary>
        public static bool IsExtensionAssociated(string extension)
        {
            using (var key = Registry.ClassesRoot.OpenSubKey("." + extension))
                return !string.IsNullOrEmpty(key?.GetValue(null) as string);
        }
    }
}
