// Stands in for the engine's in-app purchasing (UnityEngine.Purchasing): a store that answers unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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
        void InitiatePurchase(string productId);
        void InitiatePurchase(Product product);
    }
    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void RegisterPurchaseDeferredListener(Action<Product> callback);
    }
    public interface IPurchasingModule { }
    public abstract class AbstractPurchasingModule : IPurchasingModule { }
    public class StandardPurchasingModule : AbstractPurchasingModule { public static StandardPurchasingModule Instance() => new StandardPurchasingModule(); }

    public class ProductDefinition { public string id, storeSpecificId; public ProductType type; }
    public class ProductMetadata { public string localizedPriceString = ""; }
    public class Product
    {
        public ProductDefinition definition; public ProductMetadata metadata = new ProductMetadata();
    }
    public class ProductCollection
    {
        public Product[] all;
        public Product WithID(string id) => Array.Find(all, p => p.definition.id == id);
    }
    public class PurchaseEventArgs { public PurchaseEventArgs(Product p) { purchasedProduct = p; } public Product purchasedProduct { get; } }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> defs = new List<ProductDefinition>();
        /// <summary>
        /// The modules are ignored here; in Unity they choose the stores that the builder
        /// configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            defs.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type }); return this;
        }
    }

    public static class UnityPurchasing
    {
        // Reports the builder's products as initialized at once, with no prices.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var c = new StoreController(listener, builder);
            StoreTestHooks.Controller = c;
            listener.OnInitialized(c, c);
        }
    }

    // Every purchase fails and nothing is restored; only TestPay (a test's own call) completes one.
    public sealed class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        internal StoreController(IStoreListener l, ConfigurationBuilder b)
        {
            listener = l;
            products = new ProductCollection { all = b.defs.ConvertAll(d => new Product { definition = d }).ToArray() };
        }
        public ProductCollection products { get; }
        public void InitiatePurchase(string productId) => InitiatePurchase(products.WithID(productId));
        public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PurchasingUnavailable);
        public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;
        public void RestoreTransactions(Action<bool> callback) => callback?.Invoke(true);
        /// <summary>
        /// The callback is dropped and never invoked; in Unity the Apple store calls it when a
        /// purchase is deferred.
        /// </summary>
        public void RegisterPurchaseDeferredListener(Action<Product> callback) { }
        public PurchaseProcessingResult TestPay(string productId) => listener.ProcessPurchase(new PurchaseEventArgs(products.WithID(productId)));
    }

    public static class StoreTestHooks
    {
        // The controller of the last UnityPurchasing.Initialize.
        public static StoreController Controller;
        public static PurchaseProcessingResult Pay(string productId) => Controller.TestPay(productId);
    }
}
