/*
 * Chooses the UI language once and initialises StringTranslator with it. The embedded resource
 * names, with underscores turned into hyphens, give the available cultures. The best match for the
 * desired culture is picked, with en-GB supplied as the fallback. The translator's loader then
 * maps a culture name back to its resource name and wraps the resource bytes in a stream.
 */
using System.IO;
using System.Linq;
using System.Globalization;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Properties;
using SyreVan.Translation;

namespace SyreVan.Deployment.Client.Localisation
{
	internal static class TranslationLoader
	{
		/// <summary>
		/// False until LoadTranslations runs, so it must run before any view or message box reads
		/// it.
		/// </summary>
		public static bool IsRightToLeft { get; private set; }

		public static void LoadTranslations()
		{
			string desiredUI = CultureHelper.DesiredUICultureName;
			Logger.Instance.InfoFormat("Current UI Culture is '{0}'", desiredUI);

			var resourceKeys = Translations.ResourceManager.GetResourceSet(CultureInfo.CurrentCulture, true, true).Cast<System.Collections.DictionaryEntry>().Select(l => l.Key.ToString().Replace("_", "-")).ToArray();
			desiredUI = LanguageSelector.GetBestLanguage(desiredUI, resourceKeys, "en-GB");

			IsRightToLeft = RightToLeftHelper.IsRightToLeft(desiredUI);

			Logger.Instance.InfoFormat("Loading '{0}' translations ({1})...", desiredUI, IsRightToLeft ? "RTL" : "LTR");

			StringTranslator.Initialise(desiredUI, l => new MemoryStream((byte[])Translations.ResourceManager.GetObject(l.Replace("-", "_"))));
		}
	}
}
