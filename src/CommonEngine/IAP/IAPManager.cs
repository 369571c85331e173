/*
 * Singleton that configures Unity IAP with the serialized product list and acts as its store
 * listener, passing purchase outcomes to an IPurchaseHandler component on the same GameObject.
 * Awake starts initialization, and the store later answers through OnInitialized or
 * OnInitializeFailed. BuyProduct first marks a purchase as pending, then either starts the store
 * purchase or reports failure at once. Completed purchases arrive through ProcessPurchase and
 * failures arrive through OnPurchaseFailed.
 */
using System;
using CommonEngine.Utils;
using UnityEngine;
using UnityEngine.Purchasing;

namespace CommonEngine.IAP
{
    [RequireComponent(typeof(IPurchaseHandler))]
    public class IAPManager : MonoBehaviourSingleton<IAPManager>, IStoreListener
    {
        [SerializeField]
        private IAP_ProductObject[] iapProducts;

        private IStoreController storeController;

        /// <summary>
        /// Only OnInitialized sets this flag; after that, Initialize returns early, so products are
        /// not registered again.
        /// </summary>
        private bool initialized = false;
        /// <summary>
        /// Counts store initialization failures. The handler is only told from the second failure
        /// on; the first failure is just logged.
        /// </summary>
        private int initializeFailsCounter;

        private void Awake()
        {
            Initialize();
        }

        public void Initialize()
        {
            if (initialized)
                return;

            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            
            foreach(IAP_ProductObject product in iapProducts)
            {
                builder.AddProduct(product.productID, product.productType);
            }

            Debug.Log("IAPManager: " + iapProducts.Length + " products added");

            UnityPurchasing.Initialize(this, builder);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            initialized = true;
            storeController = controller;

            Debug.Log("IAPManager initialized!");
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning("IAPManager initialize failed! " + error);
            initializeFailsCounter += 1;

            if(initializeFailsCounter > 1)
            {
                GetComponent<IPurchaseHandler>().HandleProductPurchaseFailed("purchaseFailed");
            }
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        {
            Debug.LogWarning("IAPManager purchase failed! " + p);

            GetComponent<IPurchaseHandler>().HandleProductPurchaseFailed("purchaseFailed");
        }

        public void BuyProduct(string productId)
        {
            IPurchaseHandler purchaseHandler = GetComponent<IPurchaseHandler>();
            // The pending state is pushed before any check. Each path below then either starts a
            // store purchase or calls HandleProductPurchaseFailed on the same handler.
            purchaseHandler.PushPurchasePendingState();

            if (initialized)
            {                
                Product product = storeController.products.WithID(productId);

                // WithID returns null for an ID that is not in the configured catalog.
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    storeController.InitiatePurchase(product);
                }
                else
                {
                    Debug.LogWarning("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    purchaseHandler.HandleProductPurchaseFailed("purchaseFailed");
                }
            }
            else
            {
                Debug.LogWarning("BuyProductID FAIL. Not initialized.");
                purchaseHandler.HandleProductPurchaseFailed("purchaseFailed");
            }
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            // The handler's return value tells Unity IAP whether the purchase is complete or still
            // pending.
            return GetComponent<IPurchaseHandler>().HandleProductPurchase(args);
        }

        public bool Initialized()
        {
            return initialized;
        }

        public IAP_ProductObject[] GetIAP_Products()
        {
            return iapProducts;
        }

        public IAP_ProductObject GetProductByName(string productName)
        {
            // Matches the asset's Unity object name, not its productID, and returns null when
            // nothing matches.
            IAP_ProductObject product = Array.Find(iapProducts, x => x.name.Equals(productName));
            return product;
        }
    }
}
