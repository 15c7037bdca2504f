// Stand-in for Unity IAP, UnityEngine.Purchasing (a billing service, not served by any registry): the calls IAPManager makes; there is no store, so nothing is paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        // Reports the configured products on the next frame; without a store their prices are empty.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The stub succeeds even with no products configured; Unity IAP instead reports
            // NoProductsAvailable through OnInitializeFailed when none of the products can be
            // fetched.
            PlayerLoop.Later(() =>
            {
                Console.WriteLine("[Unity IAP] initialized with " + builder.products.Count + " products");
                StoreController store = new StoreController(listener, builder.products);
                listener.OnInitialized(store, store);
            });
        }


    }

    public class StandardPurchasingModule
    {
        // Not Unity IAP API: only tests set it, to have purchases paid. False by default and after PlayerLoop.Cleared.
        public static bool ApprovePurchases;

        static StandardPurchasingModule()
        {
            PlayerLoop.Cleared += () => ApprovePurchases = false;
        }

        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal List<Product> products = new List<Product>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            // The stub drops the product type; Unity IAP keeps it on ProductDefinition.type, which
            // separates consumables from non-consumables, for example when restoring.
            products.Add(new Product(id));
            return this;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    // The store that is not there: answers each purchase on the next frame, unpaid unless a test approves.
    class StoreController : IStoreController, IExtensionProvider, IAppleExtensions
    {
        IStoreListener listener;

        public ProductCollection products { get; }

        internal StoreController(IStoreListener listener, List<Product> products)
        {
            this.listener = listener;
            this.products = new ProductCollection(products);
        }

        public void InitiatePurchase(string productId)
        {
            PlayerLoop.Later(() =>
            {
                Product product = products.WithID(productId);
                if (StandardPurchasingModule.ApprovePurchases)
                {
                    Console.WriteLine("[Unity IAP] purchase of '" + productId + "' paid");
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    Console.WriteLine("[Unity IAP] purchase of '" + productId + "' not paid: there is no store");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            });
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            PlayerLoop.Later(() =>
            {
                Console.WriteLine("[Unity IAP] restore: no purchases to restore");
                callback(true);
            });
        }
    }

    public class ProductCollection
    {
        List<Product> all;

        internal ProductCollection(List<Product> all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            return all.Find(product => product.definition.id == id);
        }
    }

    /// <summary>
    /// The stub has no hasReceipt, receipt or transactionID, which Unity IAP's Product carries
    /// after a purchase.
    /// </summary>
    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;

        internal Product(string id)
        {
            definition = new ProductDefinition { id = id };
            metadata = new ProductMetadata { localizedPriceString = "" };
        }
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;

        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }
    }

    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
    }
}
