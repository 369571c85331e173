/*
 * Singleton that loads the game's settings and translations and tells the loading state when each
 * one is ready. Init counts the session, then either downloads both sheets through ModelDownloader
 * when online, or loads the bundled CSV translations and uses empty settings when offline. An
 * empty downloaded translations text switches to the local copy. Each completion notifies
 * LoadingState only while it is the active state.
 */
using CommonEngine.Model;
using CommonEngine.Utils;
using UnityEngine;

namespace CommonEngine
{
    public class ModelManager : MonoBehaviourSingleton<ModelManager>
    {
        /// <summary>
        /// These are public so ModelDownloader can read them; an empty URL skips that download and
        /// takes the matching empty or local path.
        /// </summary>
        public string settingsURL;
        public string translationsURL;

        public Settings Settings { get; private set; }
        public Translations Translations { get; private set; }
        
        private SystemLanguage Language;
        /// <summary>
        /// Used when the sheet has no column named after the device's system language.
        /// </summary>
        private SystemLanguage defaultLanguage = SystemLanguage.English;

        public void Init()
        {
            // Incremented on every Init and saved in PlayerPrefs, so the first session stores 1.
            PlayerPrefs.SetInt("sessionNumber", PlayerPrefs.GetInt("sessionNumber", 0) + 1);

            if (MonoBehaviourSingleton<ConnectionManager>.Instance.HasInternetConnection())
            {
                if(!string.IsNullOrEmpty(settingsURL))
                {
                    GetComponent<ModelDownloader>().DownloadSettings(OnSettingsDownloaded);
                }
                else
                {
                    Debug.LogWarning("Settings not downloaded, URL is empty.");
                    OnSettingsDownloaded(null);
                }

                if(!string.IsNullOrEmpty(translationsURL))
                {
                    GetComponent<ModelDownloader>().DownloadTranslations(OnTranslationsDownloaded);
                }
                else
                {
                    Debug.LogWarning("Translations not downloaded, URL is empty.");
                    OnTranslationsDownloaded(null);
                }
            }
            else
            {
                GetComponent<ModelDownloader>().LoadLocalTranslations(OnLoadLocalTranslations);
                Debug.LogWarning("Settings not downloaded, no internet connection.");
                OnSettingsDownloaded(null);
            }
        }

        public int GetSessionNumber()
        {
            // The default of 1 matches the count after the first Init, and the method also returns
            // 1 before any Init.
            return PlayerPrefs.GetInt("sessionNumber", 1);
        }

        private void OnTranslationsDownloaded(string sheetText)
        {
            if(!string.IsNullOrEmpty(sheetText))
            {
                SetTranslations(sheetText, SheetExtension.TSV);
            }
            else
            {
                // Empty or failed text loads the bundled CSV instead. That load's callback
                // notifies the loading state itself, so this method returns early.
                GetComponent<ModelDownloader>().LoadLocalTranslations(OnLoadLocalTranslations);
                return;
            }

            if(MonoBehaviourSingleton<StateManager>.Instance.GetActiveState() is LoadingState)
            {
                MonoBehaviourSingleton<StateManager>.Instance.GetState<LoadingState>().OnTranslationsDownloaded();
            }            
        }

        private void OnSettingsDownloaded(string sheetText)
        {
            SetSettings(sheetText, SheetExtension.TSV);

            if (MonoBehaviourSingleton<StateManager>.Instance.GetActiveState() is LoadingState)
            {
                MonoBehaviourSingleton<StateManager>.Instance.GetState<LoadingState>().OnSettingsDownloaded();
            }               
        }

        private void OnLoadLocalTranslations(string sheetText)
        {
            SetTranslations(sheetText, SheetExtension.CSV);

            if (MonoBehaviourSingleton<StateManager>.Instance.GetActiveState() is LoadingState)
            {
                MonoBehaviourSingleton<StateManager>.Instance.GetState<LoadingState>().OnTranslationsDownloaded();
            }
        }

        private void SetTranslations(string sheetText, SheetExtension ext = SheetExtension.TSV)
        {
            // For example, system language French selects a French column if the header has one
            // and otherwise the English column. Header names must match SystemLanguage.ToString
            // names such as French.
            Language = SheetParser.ColumnExists(sheetText, Application.systemLanguage.ToString(), ext) ? Application.systemLanguage : defaultLanguage;
            Translations = new Translations(SheetParser.SheetToDictionary(sheetText, Language.ToString(), ext));
        }

        private void SetSettings(string sheetText, SheetExtension ext = SheetExtension.TSV)
        {
            if(!string.IsNullOrEmpty(sheetText))
            {
                // Settings always come from the column named Android, on every platform.
                this.Settings = new Settings(SheetParser.SheetToDictionary(sheetText, "Android", ext));
            }
            else
            {
                this.Settings = new Settings();
            }                     
        }
    }
}
