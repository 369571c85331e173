using CommonEngine;
using CommonEngine.IAP;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Answers the IAPManager on its object: the pending state, failures, and a bought premium product.
/// </summary>
public class PurchaseHandler : MonoBehaviour, IPurchaseHandler {
    public void PushPurchasePendingState() {
        StateManager.Instance.PushState<PurchasePendingState>();
    }

    public void HandleProductPurchaseFailed(string textKey) {
        if (!(StateManager.Instance.GetActiveState() is PurchasePendingState)) {
            PushPurchasePendingState();
        }
        StateManager.Instance.GetState<PurchasePendingState>().ShowFailure(textKey);
    }

    public PurchaseProcessingResult HandleProductPurchase(PurchaseEventArgs args) {
        if (args.purchasedProduct.definition.id == IAPManager.Instance.GetProductByName("Premium").productID) {
            GameData.Instance.premiumEnabled = true;
            GameDataHandler.Save<GameData>(GameData.Instance, "data");
            StateManager.Instance.GetState<MainScreenState>().HandlePremiumActive(true);
            StateManager.Instance.PopStateUntil<MainScreenState>();
        }
        return PurchaseProcessingResult.Complete;
    }
}
