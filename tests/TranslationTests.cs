/*
 * Tests loading the translation table for the current UI culture, picking the best available
 * language, and looking strings up by context. The loader type is reached by reflection from the
 * installer assembly. StringTranslator is static, so each test restores it in a finally block,
 * leaving later tests with the translations their own culture loads.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using SyreVan.Logging;
using SyreVan.Services;
using SyreVan.Translation;
using Xunit;

namespace SyreVan.Deployment.Client.Tests
{
    public class TranslationTests
    {
        /// <summary>
        /// true makes GetType throw when the type is missing, so the class fails to initialise
        /// instead of failing later on a null reference.
        /// </summary>
        static readonly Type Loader = Type.GetType("SyreVan.Deployment.Client.Localisation.TranslationLoader, LorladexInstaller", true);

        [Theory]
        [InlineData("ar-SA", true)]
        [InlineData("ar-EG", true)]
        [InlineData("en-GB", false)]
        [InlineData("fr-FR", false)]
        public void TranslationsFollowTheUICulture(string culture, bool arabic)
        {
            ServiceContainer.GlobalInstance.AddService<ILogger>(new DesktopLogger());
            var saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                // LoadTranslations is static, hence the null target. It is called after the
                // culture is set, because the result follows CurrentUICulture.
                Loader.GetMethod("LoadTranslations").Invoke(null, null);
                Assert.Equal(arabic, StringTranslator.T("&Next") != "&Next");
                Assert.Equal(arabic, Loader.GetProperty("IsRightToLeft").GetValue(null));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
                // Reloads under the restored culture so the translator does not stay on the tested
                // language for other tests.
                Loader.GetMethod("LoadTranslations").Invoke(null, null);
            }
        }

        /// <summary>
        /// AR-jo has no exact match, so the language part is compared case-insensitively and ar-SA,
        /// listed before ar-EG, wins. fr-FR matches nothing and gets the fallback xx.
        /// </summary>
        [Theory]
        [InlineData("ar-EG", "ar-EG")]
        [InlineData("AR-jo", "ar-SA")]
        [InlineData("fr-FR", "xx")]
        public void BestLanguageIsExactThenSameLanguageThenFallback(string desired, string expected)
        {
            Assert.Equal(expected, LanguageSelector.GetBestLanguage(desired, new[] { "en-GB", "ar-SA", "ar-EG" }, "xx"));
        }

        [Fact]
        public void TranslatorLooksUpByContextAndKeepsMissingStrings()
        {
            // Each line is context, tab, source text, tab, translation; T without a context looks
            // in General.
            var table = "General\t&Next\tN1\nOther\t&Next\tN2\n";
            StringTranslator.Initialise("x", l => new MemoryStream(Encoding.UTF8.GetBytes(table)));
            try
            {
                Assert.Equal("N1", StringTranslator.T("&Next"));
                Assert.Equal("N2", StringTranslator.T("&Next", "Other"));
                // An unknown context returns the key unchanged rather than falling back to the
                // General entry.
                Assert.Equal("&Next", StringTranslator.T("&Next", "Missing"));
                Assert.Equal("&Back", StringTranslator.T("&Back"));
            }
            finally
            {
                // An empty stream leaves an empty table, so later lookups return their keys.
                StringTranslator.Initialise("x", l => new MemoryStream());
            }
        }
    }
}
