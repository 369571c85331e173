/*
 * Unity UI component that fills its sibling Text with a translation looked up by key from
 * ModelManager, then applies a casing mode before assigning it. Start translates the serialized
 * key, and SetTextByKey swaps the key at runtime and translates again. Because Start reads
 * ModelManager.Instance.Translations directly, translations must already be loaded when it runs.
 */
using CommonEngine.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace CommonEngine
{
    [RequireComponent(typeof(Text))]
	public class CustomText : MonoBehaviour
	{
		[SerializeField]
		private string key;

        [SerializeField]
        private CustomTextMode mode;

        void Start()
        {
            string text = MonoBehaviourSingleton<ModelManager>.Instance.Translations.GetTextByKey(key);

            SetText(text);
        }

        public void SetTextByKey(string key)
        {
            // The key is stored so that, if Start has not run yet, Start translates this new key
            // rather than the serialized one.
            this.key = key;

            string text = MonoBehaviourSingleton<ModelManager>.Instance.Translations.GetTextByKey(key);

            SetText(text);
        }

        private void SetText(string text)
        {
            switch (mode)
            {
                // Only the first character is upper-cased, so "hello world" becomes "Hello world".
                case CustomTextMode.FirstCapital:
                    {
                        char[] letters = text.ToCharArray();
                        letters[0] = char.ToUpper(letters[0]);
                        text = new string(letters);
                        break;
                    }                    
                // Text is split on single spaces and the first letter of each word is upper-cased.
                // For example, "new  game" gives the words "new", "", "game"; the empty word is
                // kept and rejoined, so the double space survives as "New  Game".
                case CustomTextMode.EveryFirstCapital:
                    {
                        string[] words = text.Split(' ');
                        text = string.Empty;

                        for (int i = 0; i < words.Length; i++)
                        {
                            char[] letters = words[i].ToCharArray();
                            if (letters.Length > 0)
                            {
                                letters[0] = char.ToUpper(letters[0]);
                            }
                            text += new string(letters);

                            if(i + 1 < words.Length)
                            {
                                text += " ";
                            }
                        }
                        break;
                    }
                case CustomTextMode.ToLower:
                    {
                        text = text.ToLower();
                        break;
                    }
                case CustomTextMode.ToUpper:
                    {
                        text = text.ToUpper();
                        break;
                    }
            }

            GetComponent<Text>().text = text;
        }
	}
}
