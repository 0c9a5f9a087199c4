/*
 * Connects the game to Unity IAP. It registers one non-consumable ad-removal product and four
 * consumable coin packs, starts store initialization, and exposes one public method per product
 * for UI to call. The store controller and extension provider are static, so every Purchaser
 * shares them; purchases are attempted only once OnInitialized has stored both. When the store
 * reports a purchase, ProcessPurchase grants coins through ShopManager or saves the ad-removal
 * flag, then completes the transaction.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// 
/// 内购
/// 
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
    //// 移除广告
    public static string Buy_NoADS = "buy_no_ads";

    /// 500金币
    public static string Buy_500 = "buy_500";
    /// 1000金币
    public static string Buy_1000 = "buy_1000";
    /// 1500金币
    public static string Buy_1500 = "buy_1500";
    /// 2500金币
    public static string Buy_2500 = "buy_2500";

    // 商店控制器
    private static IStoreController m_StoreController;

    // 商店扩展器
    private static IExtensionProvider m_StoreExtensionProvider;

    void Start()
    {
        // Only instances created before a controller has arrived start initialization.
        if (m_StoreController == null)
        {
            // 开始初始化
            InitializePurchasing();
        }
    }

    /// <summary>
    /// 
    /// 初始化内购
    /// 
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        // Consumables can be bought repeatedly, each purchase reaching ProcessPurchase; the
        // non-consumable is bought once.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(Buy_NoADS, ProductType.NonConsumable);
        builder.AddProduct(Buy_500, ProductType.Consumable).AddProduct(Buy_1000, ProductType.Consumable);
        builder.AddProduct(Buy_1500, ProductType.Consumable).AddProduct(Buy_2500, ProductType.Consumable);
        // Initialization is asynchronous; the result arrives through OnInitialized or
        // OnInitializeFailed on this instance.
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// 
    /// 是否已经初始化
    /// 
    /// </summary>
    /// <returns></returns>
    private bool IsInitialized()
    {
        // Both references are assigned together in OnInitialized, so in practice they are either
        // both null or both set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    #region 购买 商品

    /// <summary>
    /// 移除广告
    /// </summary>
    public void BuyNoAds()
    {
        BuyProductID(Buy_NoADS);
    }

    /// <summary>
    /// 500金币
    /// </summary>
    public void Buy500()
    {
        BuyProductID(Buy_500);
    }

    /// <summary>
    /// 1000金币
    /// </summary>
    public void Buy1000()
    {
        BuyProductID(Buy_1000);
    }

    /// <summary>
    /// 1500金币
    /// </summary>
    public void Buy1500()
    {
        BuyProductID(Buy_1500);
    }

    /// <summary>
    /// 2500金币
    /// </summary>
    public void Buy2500()
    {
        BuyProductID(Buy_2500);
    }

    /// <summary>
    /// 购买 商品
    /// </summary>
    /// <param name="productId"></param>
    private void BuyProductID(string productId)
    {
        // 初始化过了的情况
        if (IsInitialized())
        {

            // WithID returns null for an ID that was not registered with the builder.
            Product product = m_StoreController.products.WithID(productId);

            // 产品不为null，并且可购买
            if (product != null && product.availableToPurchase)
            {

                // InitiatePurchase is asynchronous; the outcome comes back through ProcessPurchase
                // or OnPurchaseFailed.
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                // 发起购买...
                m_StoreController.InitiatePurchase(product);
            }

            // 商品不存在或不可购买
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }

        // 如果还没有初始化
        else
        {
            // Calls made before initialization finishes are only logged and are not retried.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    #endregion 购买 商品

    #region 回调的 初始化

    // IStoreListener回调方法
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    // IStoreListener回调方法
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // After a failure the controller stays null, so every buy call only logs until some
        // Purchaser runs InitializePurchasing again.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    #endregion 回调的 初始化

    #region 处理 商品

    /// <summary>
    /// 
    /// 处理购买
    /// 
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // 移除广告
        // 如果买的东西是 移除广告
        if (String.Equals(args.purchasedProduct.definition.id, Buy_NoADS, StringComparison.Ordinal))
        {
            // Ordinal comparison requires an exact match, case included; ad removal is recorded
            // only as the BuyAds flag in PlayerPrefs.
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            PlayerPrefs.SetInt("BuyAds", 1);
        }
        // 500金币
        else if (String.Equals(args.purchasedProduct.definition.id, Buy_500, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The coin packs are credited through ShopManager.Instance, so it must be set whenever
            // the store calls back.
            ShopManager.Instance.AddMoney(500);
        }
        // 1000金币
        else if (String.Equals(args.purchasedProduct.definition.id, Buy_1000, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ShopManager.Instance.AddMoney(1000);
        }
        // 1500金币
        else if (String.Equals(args.purchasedProduct.definition.id, Buy_1500, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ShopManager.Instance.AddMoney(1500);
        }
        // 2500金币
        else if (String.Equals(args.purchasedProduct.definition.id, Buy_2500, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ShopManager.Instance.AddMoney(2500);
        }

        // 未识别商品ID
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Returning Complete for every product, unrecognized ones included, tells the store the
        // transaction is finished and should not be delivered again.
        return PurchaseProcessingResult.Complete;
    }

    #endregion 处理 商品

    #region 采购的 失败

    // IStoreListener回调方法
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific ID rather than the product ID used elsewhere in this class.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    #endregion 采购的 失败
}
