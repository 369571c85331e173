/*
 * State that shows a no-connection view whose OK button pops this state off the stack.
 */
using CommonEngine;
using CommonEngine.Utils;
using UnityEngine;
using UnityEngine.UI;

public class NoConnectionState : State
{
    public override void Init(StateInitParams initParams)
    {
        CreateView<NoConnectionStateView>();

        ((NoConnectionStateView)view).Init(OnOk);
    }

    private void OnOk()
    {
        MonoBehaviourSingleton<StateManager>.Instance.PopState();
    }
}

public class NoConnectionStateView : StateView
{
    public Button okButton;

    public void Init(System.Action onOk)
    {
        // Clearing earlier listeners first means repeated Init calls leave only one OK handler.
        okButton.onClick.RemoveAllListeners();
        okButton.onClick.AddListener(() => { onOk(); });
    }
}
