/*
 * String-keyed configuration values with typed getters that return the caller's default when a key
 * is absent.
 */
using System.Collections.Generic;
using System.Globalization;

namespace CommonEngine
{
	public class Settings
	{
        private Dictionary<string, string> settings;

        public Settings()
        {
            settings = new Dictionary<string, string>();
        }

        /// <summary>
        /// The dictionary reference is stored as passed, so later changes to that dictionary show
        /// through here.
        /// </summary>
        public Settings(Dictionary<string, string> settings)
        {
            this.settings = settings;
        }

        public string GetStringByKey(string key, string valueIfNotFound)
        {
            if(ContainsKey(key))
            {
                return settings[key];
            }

            return valueIfNotFound;
        }

        public int GetIntByKey(string key, int valueIfNotFound)
        {
            if(ContainsKey(key))
            {
                // Parsing happens on every call and throws on text that is not an integer; a
                // present key never falls back to the default.
                return int.Parse(settings[key]);
            }

            return valueIfNotFound;
        }

        public float GetFloatByKey(string key, float valueIfNotFound)
        {
            if(ContainsKey(key))
            {
                // Invariant culture makes "1.5" parse as 1.5 even on devices whose locale uses a
                // comma as the decimal separator.
                return float.Parse(settings[key], CultureInfo.InvariantCulture);
            }

            return valueIfNotFound;
        }

        public bool ContainsKey(string key)
        {
            return settings.ContainsKey(key);
        }
    }
}
