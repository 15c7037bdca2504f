/*
 * Registers every product in Iaps with Unity IAP at Start, then waits for the store to call back.
 * OnInitialized keeps the controller and extensions and fills each item's localized Price; BuyIAP
 * and Restore only act after that. ProcessPurchase matches a bought product by id against Iaps,
 * invokes each match's OnPurchased event and always reports the purchase Complete.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP for the store's products. Each entry's event is wired in the scene to its reward
/// (IapCallBakManager.OnIAP_1 to OnIAP_4).
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public IapItem[] Iaps;

    IStoreController storeController;
    IExtensionProvider storeExtensions;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (IapItem iap in Iaps)
        {
            builder.AddProduct(iap.ProductId, iap.Type);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtensions = extensions;
        foreach (IapItem iap in Iaps)
        {
            // Price keeps its empty default until this runs.
            iap.Price = controller.products.WithID(iap.ProductId).metadata.localizedPriceString;
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP initialization failed: " + error);
    }

    public void BuyIAP(int index)
    {
        // Before OnInitialized, or after a failed initialization, a purchase is only logged.
        if (storeController == null)
        {
            Debug.Log("IAP not initialized");
            return;
        }
        // index picks an entry of Iaps in order, so BuyIAP(0) buys the first product.
        storeController.InitiatePurchase(Iaps[index].ProductId);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // Every entry with the bought id has its event invoked, so a duplicated id fires twice.
        foreach (IapItem iap in Iaps)
        {
            if (iap.ProductId == e.purchasedProduct.definition.id)
            {
                iap.OnPurchased.Invoke();
            }
        }
        // Complete tells Unity IAP the purchase is finished, so it is not handed to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("IAP purchase of " + product.definition.id + " failed: " + reason);
    }

    public void Restore()
    {
        if (storeExtensions == null)
        {
            Debug.Log("IAP not initialized");
            return;
        }
        // The callback only logs the result; restored products come back through ProcessPurchase.
        storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => Debug.Log("IAP restore finished: " + result));
    }
}

[System.Serializable]
public class IapItem
{
    public string ProductId;
    public ProductType Type;
    public string Price = "";
    /// <summary>
    /// Created here so Invoke has an event even when no listener is wired.
    /// </summary>
    public UnityEvent OnPurchased = new UnityEvent();
}
