using UnityEngine;

namespace CommonEngine.Utils
{
    /// <summary>
    /// The scene's one T, found on first use and again once that one is destroyed.
    /// </summary>
    public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }

                return instance;
            }
        }
    }
}
