// Stand-ins for the Unity Ads and Unity IAP services, not those packages: no ad is shown and nothing is sold.
// The ad is always ready and its video finishes. The store always answers unpaid: a purchase fails and Apple's
// restore finds nothing. Only tests may call IStoreListener.ProcessPurchase themselves.

namespace UnityEngine.Advertisements {
public enum ShowResult { Failed, Skipped, Finished }

public class ShowOptions {
    public Action<ShowResult> resultCallback;
}

public static class Advertisement {
    public static bool IsReady() => true;
    /// <summary>
    /// The callback runs before Show returns, while Unity Ads calls it only once the ad has been
    /// shown.
    /// </summary>
    public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(ShowResult.Finished);
}
}

namespace UnityEngine.Purchasing {
public enum ProductType { Consumable, NonConsumable, Subscription }
public enum PurchaseProcessingResult { Complete, Pending }
public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

public interface IStoreListener {
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
}

public interface IStoreController {
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
}

public interface IStoreExtension {}
public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
public interface IPurchasingModule {}

public class StandardPurchasingModule : IPurchasingModule {
    public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
}

public class ConfigurationBuilder {
    internal readonly List<Product> products = new();
    /// <summary>
    /// The module is ignored and each call gives a new, empty builder.
    /// </summary>
    public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

    public ConfigurationBuilder AddProduct(string id, ProductType type) {
        products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id, type = type } });
        return this;
    }
}

public class ProductDefinition {
    public string id, storeSpecificId;
    public ProductType type;
}

// No price is known here.
public class ProductMetadata {
    public string localizedPriceString = "";
}

public class Product {
    public ProductDefinition definition;
    public ProductMetadata metadata = new ProductMetadata();
    public bool availableToPurchase = true;
}

public class ProductCollection {
    readonly List<Product> all;
    internal ProductCollection(List<Product> all) => this.all = all;
    public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
}

public class PurchaseEventArgs {
    public Product purchasedProduct;
    public PurchaseEventArgs(Product purchasedProduct) => this.purchasedProduct = purchasedProduct;
}

public static class UnityPurchasing {
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
        Store store = new Store(listener, new ProductCollection(builder.products));
        // OnInitialized runs before Initialize returns and OnInitializeFailed never runs, while
        // Unity IAP reports back later, once the store has answered.
        listener.OnInitialized(store, store);
    }

    class Store : IStoreController, IExtensionProvider, IAppleExtensions {
        readonly IStoreListener listener;
        public ProductCollection products { get; }
        public Store(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }
        public void InitiatePurchase(Product product) => listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);
        public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;
        public void RestoreTransactions(Action<bool> callback) => callback(false);
    }
}
}
