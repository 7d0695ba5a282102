/*
 * Looks up translations by context and source text. Initialise loads a whole table, and T returns
 * the source text unchanged when no entry matches.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SyreVan.Translation
{
    /// <summary>
    /// Translates source strings (British English) by context. A table holds one string per
    /// line: context TAB source TAB translation.
    /// </summary>
    public static class StringTranslator
    {
        private static Dictionary<string, string> _translations = new Dictionary<string, string>();

        public static string T(string text, string context = "General")
        {
            // The key is the context, a tab, then the text, so T("Password:") looks up the
            // "General" entry for "Password:".
            return _translations.TryGetValue(context + "\t" + text, out var translation) ? translation : text;
        }

        public static void Initialise(string language, Func<string, Stream> load)
        {
            var translations = new Dictionary<string, string>();
            using (var reader = new StreamReader(load(language), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var fields = line.Split('\t');
                    // Lines without exactly three fields are skipped, so a tab inside a
                    // translation drops the whole line. A later duplicate key overwrites an
                    // earlier one.
                    if (fields.Length == 3)
                        translations[fields[0] + "\t" + fields[1]] = fields[2];
                }
            }
            // The new table replaces the old one in a single assignment, so T sees either the old
            // table or the new one, never a half-filled one.
            _translations = translations;
        }
    }
}
