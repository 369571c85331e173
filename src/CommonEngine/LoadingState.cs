/*
 * Loading screen state that waits for three flags: settings loaded, translations loaded, and the
 * minimum display time elapsed. Two coroutines run side by side, and once every flag is set the
 * state replaces itself with the target state from LoadingStateParams. ModelManager sets the two
 * data flags through the public callbacks.
 */
using System.Collections;
using UnityEngine;

namespace CommonEngine
{
    public class LoadingStateParams : StateInitParams
    {
        public State stateToLoad;

        public LoadingStateParams(State stateToLoad)
        {
            this.stateToLoad = stateToLoad;
        }
    }

	public class LoadingState : State
	{
        [SerializeField]
        private float minWaitTime = 3;

        private bool settingsDownloaded;
        private bool translationsDownloaded;
        private bool idleWaitingFinished;
        private State stateToLoad;

        public override void Init(StateInitParams initParams)
        {
            stateToLoad = ((LoadingStateParams)initParams).stateToLoad;

            CreateView<LoadingStateView>();

            StartCoroutine(WaitUntilLoadedCoroutine());
            StartCoroutine(IdleWaitCoroutine());
        }

        public void OnSettingsDownloaded()
        {
            settingsDownloaded = true;
        }

        public void OnTranslationsDownloaded()
        {
            translationsDownloaded = true;
        }

        /// <summary>
        /// WaitUntil polls this every frame. For example, with minWaitTime 3 and data ready after 1
        /// second, the switch happens at about 3 seconds.
        /// </summary>
        private bool LoadingFinished()
        {
            return settingsDownloaded && translationsDownloaded && idleWaitingFinished;
        }

        private void OnLoadingFinished()
        {
            // Popping first takes the loading state off the stack, so the target state replaces it
            // instead of sitting above it.
            StateManager.Instance.PopState();
            StateManager.Instance.PushState(stateToLoad);
        }

        private IEnumerator WaitUntilLoadedCoroutine()
        {
            yield return new WaitUntil(LoadingFinished);
            OnLoadingFinished();
        }

        private IEnumerator IdleWaitCoroutine()
        {
            yield return new WaitForSeconds(minWaitTime);
            idleWaitingFinished = true;
        }
	}

    public class LoadingStateView : StateView
    {

    }
}
