/*
 * Sets or deletes one registry value, opening the named hive in the 32- or 64-bit view. Install
 * creates missing keys on the way, while Remove leaves keys in place and passes over an absent key
 * or value.
 */
using System;
using Microsoft.Win32;

namespace SyreVan.Deployment.Client.Model.Components.Installers
{
    public static class RegistryInstaller
    {
        public static void Install(RegistryComponent registry)
        {
            using (var baseKey = OpenBaseKey(registry))
            using (var key = baseKey.CreateSubKey(registry.Key))
                key.SetValue(registry.Field, registry.Value, registry.ValueKind);
        }

        public static void Remove(RegistryComponent registry)
        {
            using (var baseKey = OpenBaseKey(registry))
            using (var key = baseKey.OpenSubKey(registry.Key, true))
                key?.DeleteValue(registry.Field, false);
        }

        /// <summary>The hive named like HKEY_CURRENT_USER, in the view the component asks for.</summary>
        private static RegistryKey OpenBaseKey(RegistryComponent registry)
        {
            // For HKEY_CURRENT_USER, stripping HKEY_ and the underscores gives CURRENTUSER, which
            // the case-insensitive parse matches to RegistryHive.CurrentUser; a name that matches
            // no hive throws.
            var hive = (RegistryHive)Enum.Parse(typeof(RegistryHive), registry.Root.Replace("HKEY_", string.Empty).Replace("_", string.Empty), true);
            return RegistryKey.OpenBaseKey(hive, registry.X64 ? RegistryView.Registry64 : RegistryView.Registry32);
        }
    }
}
