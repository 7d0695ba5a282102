/*
 * Small wrappers over CultureInfo that give the user's UI culture name and tell whether a culture
 * writes right to left.
 */
using System.Globalization;

namespace SyreVan.Translation
{
    public static class CultureHelper
    {
        public static string DesiredUICultureName => CultureInfo.CurrentUICulture.Name;
    }

    public static class RightToLeftHelper
    {
        public static bool IsRightToLeft(string cultureName) => CultureInfo.GetCultureInfo(cultureName).TextInfo.IsRightToLeft;
    }
}
