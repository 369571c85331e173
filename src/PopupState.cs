using CommonEngine;

/// <summary>
/// A state whose view's one button (okButton) pops it.
/// </summary>
public class PopupState<T> : State where T : NoConnectionStateView {
    public override void Init(StateInitParams initParams) {
        CreateView<T>();
        ((T)view).Init(() => { StateManager.Instance.PopState(); });
    }
}
