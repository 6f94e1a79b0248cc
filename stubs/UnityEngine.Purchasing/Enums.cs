// Stand-in for the enums of UnityEngine.Purchasing (Unity IAP): product kinds, failure reasons, processing result.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable }

    public enum PurchaseProcessingResult { Complete }
}
