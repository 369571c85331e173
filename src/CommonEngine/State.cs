using UnityEngine;

namespace CommonEngine
{
    public class StateInitParams
    {
    }

    public abstract class State : MonoBehaviour
    {
        protected StateView view;

        public abstract void Init(StateInitParams initParams);

        /// <summary>
        /// Shows this state's own view of type T, kept in view.
        /// </summary>
        protected void CreateView<T>() where T : StateView
        {
            view = GetComponentInChildren<T>(true);
            view.gameObject.SetActive(true);
        }

        /// <summary>
        /// The view stays visible but takes no clicks until Unfreeze.
        /// </summary>
        public void Freeze()
        {
            view.GetComponent<CanvasGroup>().interactable = false;
        }

        public void Unfreeze()
        {
            view.GetComponent<CanvasGroup>().interactable = true;
        }

        public void Finish()
        {
            view.gameObject.SetActive(false);
        }
    }

    [RequireComponent(typeof(CanvasGroup))]
    public class StateView : MonoBehaviour
    {
    }
}
