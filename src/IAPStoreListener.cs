using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using Firebase.Analytics;

public class IAPStoreListener : IStoreListener {
    private IStoreController m_Controller;
    private IAppleExtensions m_AppleExtensions;

    private IAProduct[] allProducts;

    private System.Action onInit; // on init callback
    public bool isInitialised;

    int m_SelectedItemIndex = -1; // -1 == no product


    public IAPStoreListener(IAProduct[] allProducts, Action onInit) {
        this.allProducts = allProducts;
        this.onInit = onInit;
        this.isInitialised = false;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        m_Controller = controller;
        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();

        InitNonConsumables(controller);

        this.isInitialised = true;
        onInit();
    }

    void InitNonConsumables(IStoreController controller) {
        string noAdsId = ShopManager.Instance.noAds.ID;
        Product noAdsProduct = controller.products.WithID(noAdsId);

        if (noAdsProduct != null && noAdsProduct.hasReceipt) {
            DeliverItem(noAdsId);
        }
    }

    static void LogProducts(Product[] products) {
        Debug.Log("Available items:");
        foreach (var item in products) {
            if (item.availableToPurchase) {
                Debug.Log(string.Join(" - ", new[]{item.metadata.localizedTitle, item.metadata.localizedDescription, item.metadata.isoCurrencyCode,item.metadata.localizedPrice.ToString(),item.metadata.localizedPriceString}));
            }
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e) {
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);

        var id = e.purchasedProduct.definition.id;
        var eventName = (id == "braketodie.no_ads") ? "BuyNoAds" : "BuyCoinPack";

        if (!Validate(e)) {
            FirebaseAnalytics.LogEvent(eventName, new Parameter("pack", id), new Parameter("cheater", 1));
            FirebaseAnalytics.SetUserProperty("Cheater", "true");
            return PurchaseProcessingResult.Complete;
        }

        if (DeliverItem(id)) {
            FirebaseAnalytics.LogEvent(eventName, new Parameter("pack", id), new Parameter("cheater", 0));
            FirebaseAnalytics.LogEvent(
                  FirebaseAnalytics.EventEcommercePurchase,
                  FirebaseAnalytics.ParameterItemId, id);
            return PurchaseProcessingResult.Complete; // Finish Purchase
        }
        else {
            Debug.LogErrorFormat("Fail to deliver purchace id: {0}", id);
            return PurchaseProcessingResult.Complete;
        }
    }

    bool Validate(PurchaseEventArgs e) {
        bool isValidPurchase = true;

#if (UNITY_ANDROID || UNITY_IOS) && !UNITY_EDITOR
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
        try {
            // On Google Play, result has a single product ID.
            // On Apple stores, receipts contain multiple products.
            var result = validator.Validate(e.purchasedProduct.receipt);
        }
        catch {
            Debug.Log("Something went wrong");
            isValidPurchase = false;
        }
#endif

        return isValidPurchase;
    }

    bool DeliverItem(string id) {
        Debug.Log("Delivering item:" + id);
        foreach (var iap in allProducts) {
            if (iap.ID == id) {
                iap.Buy();
                ShopManager.Instance.ShowThankYouPanel();
                return true;
            }
        }
        return false;
    }

    private bool isCurrentPurchase(string receipt) {
        try {
            // Get the purchaseTime
            int purchaseStartIndex = receipt.IndexOf("purchaseTime");
            int purchaseColonIndex = receipt.IndexOf(":", purchaseStartIndex);
            int purchaseCommaIndex = receipt.IndexOf(",", purchaseColonIndex);
            string purchaseTimeString = receipt.Substring(purchaseColonIndex + 1, purchaseCommaIndex - purchaseColonIndex - 4);
            long purchaseTime = Int64.Parse(purchaseTimeString);
            // Compare to the current UTC epoch time
            double now = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            double timeDifference = now - purchaseTime;
            // 5 minute threshold
            return timeDifference < 300;
        }
        catch (Exception) {
            return false;
        }
    }

    public void OnPurchaseFailed(Product item, PurchaseFailureReason r) {
        Handheld.StopActivityIndicator();
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);
    }

    public void OnInitializeFailed(InitializationFailureReason error) {
        Debug.Log("Billing failed to initialize!");

        switch (error) {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    public void InitializeIAP() {
        Debug.Log("Initializing Unity IAP - should be called once");

        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(module);

        foreach (var iap in allProducts) {
            builder.AddProduct(iap.ID, iap.ProductType, new IDs(){
                {iap.ID, GooglePlay.Name},
                {iap.ID, AppleAppStore.Name}
            });
        }

        UnityPurchasing.Initialize(this, builder);
    }

    public void RestoreTransactions() {
        m_AppleExtensions.RestoreTransactions((result) => {

            if (result) {
                Debug.Log("Restore trasactions - Success");
            }
            else {
                Debug.Log("Restore trasactions - Fail");
            }

        });
    }

    void OnTransactionsRestored(bool success) {
        Debug.Log("Transactions restored.");
    }

    void OnDeferred(Product item) {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    public void BuyItem(string id) {
        Debug.Log("Buying " + id);


        if (m_Controller == null || !isInitialised) {
            Debug.LogError("Error: Trying to buy with not initialised store");
            return;
        }

        Product item = m_Controller.products.WithID(id);

        if (item != null && item.availableToPurchase) {
            m_Controller.InitiatePurchase(item);
            Handheld.StartActivityIndicator();
            return;
        }

        Debug.Log("Can not purchace" + id);
    }

    public string GetPrice(string id) {
        Product item = m_Controller.products.WithID(id);
        return item.metadata.localizedPriceString;
    }
}
