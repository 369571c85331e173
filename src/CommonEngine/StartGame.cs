/*
 * Bootstrap component in the start scene. It loads the main scene additively, waits for it to
 * finish, initializes StateManager and then ModelManager, disables itself and unloads the scene
 * named Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CommonEngine
{
	public class StartGame : MonoBehaviour
	{
        private AsyncOperation loadOperation;

        [SerializeField]
        private string loadSceneName = "MainScene";

        private void Start()
        {
            loadOperation = SceneManager.LoadSceneAsync(loadSceneName, LoadSceneMode.Additive);
        }

        private void Update()
        {
            if (loadOperation != null && loadOperation.isDone)
            {
                OnMainSceneLoaded();
            }
        }

        private void OnMainSceneLoaded()
        {
            StateManager.Instance.Init();
            ModelManager.Instance.Init();

            this.enabled = false;
            SceneManager.UnloadSceneAsync("Start");
        }
    }
}
