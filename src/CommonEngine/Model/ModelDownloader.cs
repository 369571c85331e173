/*
 * Fetches the settings and translations sheets as text from the URLs held on ModelManager, each in
 * its own coroutine, and hands the response text to a callback whether or not the request
 * succeeded. LoadLocalTranslations instead reads a bundled Resources text asset named Translations
 * and calls back synchronously.
 */
using System.Collections;
using UnityEngine;

namespace CommonEngine.Model
{
    public class ModelDownloader : MonoBehaviour
    {
        [SerializeField]
        private float maxDownloadTime = 7;

        public void DownloadSettings(System.Action<string> onDownload)
        {
            StartCoroutine(DownloadSettingsCoroutine(onDownload));
        }

        public void DownloadTranslations(System.Action<string> onDownload)
        {
            StartCoroutine(DownloadTranslationsCoroutine(onDownload));
        }

        public void LoadLocalTranslations(System.Action<string> onLoad)
        {
            // Resources.Load searches for a TextAsset at path Translations inside any Resources
            // folder.
            TextAsset txt = Resources.Load<TextAsset>("Translations");

            if(txt == null)
            {
                Debug.LogError("Can't find local translations!");
            }

            onLoad.Invoke(txt.text);
        }

        private IEnumerator DownloadSettingsCoroutine(System.Action<string> onDownload)
        {
            string url = CommonEngine.Utils.MonoBehaviourSingleton<ModelManager>.Instance.settingsURL;
            WWW www = new WWW(url);

            // Yielding the WWW suspends the coroutine until the request finishes or fails.
            yield return www;

            if (www.error == null)
            {
                Debug.Log("Settings downloaded successfully!");
            }
            else
            {
                Debug.LogWarning("Error while downloading settings: " + www.error);
            }

            // The callback also runs after an error, so the caller decides what to do with failed
            // or empty text.
            onDownload.Invoke(www.text);
        }

        private IEnumerator DownloadTranslationsCoroutine(System.Action<string> onDownload)
        {
            string url = CommonEngine.Utils.MonoBehaviourSingleton<ModelManager>.Instance.translationsURL;
            WWW www = new WWW(url);

            yield return www;

            if (www.error == null)
            {
                Debug.Log("Translations downloaded successfully!");
            }
            else
            {
                Debug.LogWarning("Error while downloading translations: " + www.error);
            }

            onDownload.Invoke(www.text);
        }
    }
}
