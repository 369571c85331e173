using CommonEngine;
using UnityEngine;

/// <summary>
/// Shown while a purchase is pending. A failure shows the text of its key and an OK button that
/// pops the state.
/// </summary>
public class PurchasePendingState : PopupState<PurchasePendingStateView> {
    public override void Init(StateInitParams initParams) {
        base.Init(initParams);
        ((PurchasePendingStateView)view).ShowText("purchasePending", false);
    }

    public void ShowFailure(string textKey) {
        ((PurchasePendingStateView)view).ShowText(textKey, true);
    }
}

public class PurchasePendingStateView : NoConnectionStateView {
    [SerializeField] CustomText infoText;

    public void ShowText(string textKey, bool showOkButton) {
        infoText.SetTextByKey(textKey);
        okButton.gameObject.SetActive(showOkButton);
    }
}
