using System;
using System.Linq;

namespace SyreVan.Translation
{
    public static class LanguageSelector
    {
        /// <summary>
        /// The available name equal to the desired one, else one of the same language (ar-EG finds
        /// ar-SA), else the fallback.
        /// </summary>
        public static string GetBestLanguage(string desired, string[] available, string fallback)
        {
            var language = desired.Split('-')[0];
            return available.FirstOrDefault(a => string.Equals(a, desired, StringComparison.OrdinalIgnoreCase))
                ?? available.FirstOrDefault(a => string.Equals(a.Split('-')[0], language, StringComparison.OrdinalIgnoreCase))
                ?? fallback;
        }
    }
}
