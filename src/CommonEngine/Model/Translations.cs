/*
 * Lookup over a key-to-text dictionary that returns the placeholder "UNDEFINED TEXT" for a missing
 * key instead of throwing.
 */
using System.Collections.Generic;

namespace CommonEngine.Model
{
    public class Translations
    {
        private const string errorText = "UNDEFINED TEXT";
        private Dictionary<string, string> translations;

        public Translations(Dictionary<string, string> translations)
        {
            this.translations = translations;
        }

        public string GetTextByKey(string key)
        {
            return translations.ContainsKey(key) ? translations[key] : errorText;
        }
    }
}
