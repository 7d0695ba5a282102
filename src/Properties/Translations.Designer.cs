using System.Resources;

namespace SyreVan.Deployment.Client.Properties
{
    /// <summary>
    /// The translation tables in Translations.resx: one byte array per language, named like
    /// en_GB.
    /// </summary>
    internal static class Translations
    {
        internal static ResourceManager ResourceManager { get; } = new ResourceManager("SyreVan.Deployment.Client.Properties.Translations", typeof(Translations).Assembly);
    }
}
