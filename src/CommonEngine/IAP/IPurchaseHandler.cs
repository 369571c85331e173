using UnityEngine.Purchasing;

namespace CommonEngine.IAP
{
    public interface IPurchaseHandler
    {
        void PushPurchasePendingState();
        void HandleProductPurchaseFailed(string textKey);
        PurchaseProcessingResult HandleProductPurchase(PurchaseEventArgs args);
    }
}
