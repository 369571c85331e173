/*
 * Parameter bundle that carries a scene name and a callback, passed to a state's Init through the
 * StateInitParams base.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CommonEngine
{
    public class SceneLoadInitParams : StateInitParams
    {
        public string sceneName;
        public System.Action onSceneLoad;

        public SceneLoadInitParams(string sceneName, System.Action onSceneLoad)
        {
            this.sceneName = sceneName;
            this.onSceneLoad = onSceneLoad;
        }
    }
}
