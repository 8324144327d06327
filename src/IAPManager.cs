/*
 * Sets up Unity IAP with three consumable crystal packs and one non-consumable ad-removal product,
 * and credits purchases. Start calls InitializePurchasing only while the shared static controller
 * is unset. OnInitialized stores the controller and extensions, and until both exist the Buy
 * methods only log. A started purchase ends in ProcessPurchase or OnPurchaseFailed, which the
 * store calls.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so one initialization serves later instances and scenes; IsInitialized needs both
    /// this and the extension provider.
    /// </summary>
    private static IStoreController m_StoreController;          
    private static IExtensionProvider m_StoreExtensionProvider; 
    public static string PRODUCT_10CRYSTALS = "1_crystal";
    public static string PRODUCT_50CRYSTALS = "2_crystal";
    public static string PRODUCT_100CRYSTALS = "3_crystal";
    public static string PRODUCT_NOAD = "remove_ad";


    private void Awake() {
        // Each Awake overwrites Instance, so the most recent object wins.
        Instance = this;
    }

    public static IAPManager Instance { get; set; }

    private void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        // Product ids must match the ids in the store listing; crystal packs can be bought
        // repeatedly, while the ad-removal product is bought once.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_10CRYSTALS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_50CRYSTALS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_100CRYSTALS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_NOAD, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    public void BuyProduct10Crystals()
    {
        BuyProductID(PRODUCT_10CRYSTALS);
    }

    public void BuyProduct50Crystals() {
        BuyProductID(PRODUCT_50CRYSTALS);
    }

    public void BuyProduct100Crystals() {
        BuyProductID(PRODUCT_100CRYSTALS);
    }

    public void BuyProductRemoveAd() {
        BuyProductID(PRODUCT_NOAD);
    }

    /// <summary>
    /// Looks the id up in the controller's catalog and starts the purchase only when the product
    /// exists and is purchasable, otherwise just logging. The purchase runs asynchronously.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Ids are matched by ordinal comparison. Crystal packs add 10, 50 or 100 crystals, and the
    /// ad-removal product only logs. Every known product refreshes the shop text, so an object
    /// tagged GameController with a ShopScript must exist. Returning Complete marks the transaction
    /// finished, unknown ids included.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_10CRYSTALS, StringComparison.Ordinal))
        {
            PlayerAtributes.Instance.crystals += 10;
            GameObject.FindGameObjectWithTag("GameController").GetComponent<ShopScript>().SetTextCoins();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_50CRYSTALS, StringComparison.Ordinal))
        {
            PlayerAtributes.Instance.crystals += 50;
            GameObject.FindGameObjectWithTag("GameController").GetComponent<ShopScript>().SetTextCoins();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_100CRYSTALS, StringComparison.Ordinal))
        {
            PlayerAtributes.Instance.crystals += 100;
            GameObject.FindGameObjectWithTag("GameController").GetComponent<ShopScript>().SetTextCoins();
        }
        else if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_NOAD, StringComparison.Ordinal))
        {
            Debug.Log("No more ads");
            GameObject.FindGameObjectWithTag("GameController").GetComponent<ShopScript>().SetTextCoins();
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Logs the store-specific id and the reason, and credits nothing.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
