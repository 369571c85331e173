using System;
using CommonEngine;
using CommonEngine.IAP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What premium gives, with a buy button; okButton closes it.
/// </summary>
public class PremiumInfoState : PopupState<PremiumInfoStateView> {
    public override void Init(StateInitParams initParams) {
        // A store that failed to initialize gets another try; a ready one returns at once.
        IAPManager.Instance.Initialize();
        base.Init(initParams);
        ((PremiumInfoStateView)view).InitBuyButton(() => { OnBuy(); });
    }

    void OnBuy() {
        if (!ConnectionManager.Instance.HasInternetConnection()) {
            StateManager.Instance.PushState<NoConnectionState>();
            return;
        }
        IAPManager.Instance.BuyProduct(IAPManager.Instance.GetProductByName("Premium").productID);
    }
}

public class PremiumInfoStateView : NoConnectionStateView {
    [SerializeField] Button buyButton;

    public void InitBuyButton(Action onBuy) {
        buyButton.onClick.RemoveAllListeners();
        buyButton.onClick.AddListener(() => { onBuy(); });
    }
}
