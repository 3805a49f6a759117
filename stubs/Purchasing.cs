// Stand-in for Unity IAP (UnityEngine.Purchasing), the app store: a billing stand-in. Initialize
// answers OnInitialized with the builder's products; InitiatePurchase always answers unpaid
// (OnPurchaseFailed). Only a test's own call, StoreStandIn.Paid, makes it answer paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class ProductDefinition
    {
        public string id, storeSpecificId;
        public ProductType type;
    }
    public class Product
    {
        public ProductDefinition definition;
        public bool availableToPurchase = true;
    }
    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }
    public class PurchaseEventArgs { public Product purchasedProduct; }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            StoreStandIn.Last = new StoreStandIn(listener, builder.products);
            // OnInitialized runs at once, inside Initialize. Unity IAP answers later and
            // asynchronously, and can call OnInitializeFailed instead.
            listener.OnInitialized(StoreStandIn.Last, StoreStandIn.Last);
        }
    }

    public class StoreStandIn : IStoreController, IExtensionProvider
    {
        /// <summary>The store that the last Initialize made.</summary>
        public static StoreStandIn Last;
        readonly IStoreListener listener;
        public ProductCollection products { get; }

        internal StoreStandIn(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("Store: " + product.definition.id + " not paid");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        /// <summary>For tests only: answers as if the product was paid.</summary>
        public PurchaseProcessingResult Paid(string productId)
        {
            return listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = products.WithID(productId) });
        }
    }
}

namespace UnityEngine.Purchasing.Security { }
