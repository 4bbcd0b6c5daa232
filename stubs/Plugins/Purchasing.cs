// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app store behind it. Initialize answers
// on a later frame with the products the game added, priced from the stand-in's own table. A
// purchase answers unpaid unless a test's own call to AppStore.Approve allowed it; nothing else
// can. Restoring transactions fails.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> ids = new List<string>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The product type is dropped here; Unity IAP keeps it with the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ids.Add(id);
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get { return id; } }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        /// <summary>
        /// Always true here, whereas the store can mark a product as unavailable.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
    }

    public class ProductCollection
    {
        internal readonly Dictionary<string, Product> all = new Dictionary<string, Product>();

        public Product WithID(string id) { Product p; return all.TryGetValue(id, out p) ? p : null; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            AppStore store = new AppStore(listener);
            foreach (string id in builder.ids)
                store.products.all[id] = new Product { definition = new ProductDefinition { id = id }, metadata = new ProductMetadata { localizedPriceString = AppStore.Price(id) } };
            // Initialize never calls OnInitializeFailed, unlike Unity IAP, which reports it when
            // purchasing cannot start.
            Engine.Later(() => listener.OnInitialized(store, store));
        }
    }

    /// <summary>The app store: it takes no payment, so it charges no purchase.</summary>
    public class AppStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        static readonly List<string> approved = new List<string>();
        readonly IStoreListener listener;
        readonly ProductCollection collection = new ProductCollection();

        internal AppStore(IStoreListener storeListener) { listener = storeListener; }

        /// <summary>For tests only: lets the next purchase of this product go through as paid.</summary>
        public static void Approve(string productId) { approved.Add(productId); }

        internal static string Price(string id)
        {
            if (id.StartsWith("promo_")) return "$0.99";
            if (id.Contains("_pack")) return "$4.99";
            if (id.StartsWith("char") || id.StartsWith("upgrade") || id.StartsWith("horse")) return "$1.99";
            return "$0.99";
        }

        public ProductCollection products { get { return collection; } }

        public void InitiatePurchase(Product product)
        {
            Engine.Later(() =>
            {
                // Remove takes away one approval, so each Approve call pays for a single purchase;
                // the result ProcessPurchase returns is ignored, whereas Unity IAP keeps a Pending
                // purchase open until it is confirmed.
                if (approved.Remove(product.definition.id)) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            });
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

        public void RestoreTransactions(Action<bool> callback) { Engine.Later(() => callback(false)); }
    }
}
