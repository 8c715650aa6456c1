/*
 * Wraps an Android in-app billing plugin. init subscribes the handlers once and loads the store; a
 * successful connection then fetches product details, and success there runs UpdateStoreData and
 * marks the manager ready. Purchases are granted by SKU into PlayerPrefs: the three permanent
 * items set IAPItem flags, while diamond packs add diamonds and are consumed at once so they can
 * be bought again.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour {	
	
	/// <summary>
	/// Purchase results are matched on these SKU strings, so they must equal the product IDs in the
	/// store.
	/// </summary>
	public const string NO_ADS = "no_ads";
	public const string SOULS_PACK = "souls_pack";
	public const string DOUBLE_DIAMOND = "double_diamond";
	public const string DIAMOND_PACK_1 = "diamond_pack_1";
	public const string DIAMOND_PACK_2 = "diamond_pack_2";
	public const string DIAMOND_PACK_3 = "diamond_pack_3";
	
    /// <summary>
    /// Set only after product details load successfully; purchase and consume do not check it.
    /// </summary>
    private static bool _isInited = false;
    /// <summary>
    /// Stays true for the whole session whatever the setup result, so any later init call returns
    /// at once without subscribing handlers twice.
    /// </summary>
    private static bool ListnersAdded = false;
	
	private void Start () {
		init();
	}

    /// <summary>
    /// The ActionBillingSetupFinished subscription is made before LoadStore so the connection
    /// result is not missed.
    /// </summary>
    public static void init () {
        if (ListnersAdded) {
            return;
        }
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore ();
        ListnersAdded = true;
    }

    /// <summary>
    /// Returns before the result is known; the outcome arrives later through OnProductPurchased.
    /// </summary>
    public static void purchase (string SKU) {
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase (SKU);
    }

    /// <summary>
    /// Consuming releases a consumable SKU so it can be bought again; the result arrives through
    /// OnProductConsumed.
    /// </summary>
    public static void consume (string SKU) {
        SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume (SKU);
    }

    public static bool isInited {
        get {
            return _isInited;
        }
    }

    /// <summary>
    /// Runs only for successful purchases, and an unknown SKU matches no case.
    /// </summary>
    private static void OnProcessingPurchasedProduct (GooglePurchaseTemplate purchase) {
        switch (purchase.SKU) {
            case IAPManager.NO_ADS:
                PlayerPrefs.SetInt("IAPItem_1", 1);
                break; 
                
            case IAPManager.SOULS_PACK:
                PlayerPrefs.SetInt("IAPItem_2", 1);
                break; 
                
            case IAPManager.DOUBLE_DIAMOND:
                PlayerPrefs.SetInt("IAPItem_3", 1);
                break;

            case IAPManager.DIAMOND_PACK_1:
                // Diamonds are credited before consume is requested, so if a pack is still owned
                // on a later load, UpdateStoreData consumes it without crediting it again.
                int result1 = PlayerPrefs.GetInt("CurrentDiamond") + 4500;
                PlayerPrefs.SetInt("CurrentDiamond", result1);
                consume(IAPManager.DIAMOND_PACK_1);
                break;
                
            case IAPManager.DIAMOND_PACK_2:
                int result2 = PlayerPrefs.GetInt("CurrentDiamond") + 16200;
                PlayerPrefs.SetInt("CurrentDiamond", result2);
                consume(IAPManager.DIAMOND_PACK_2);
                break;
                
            case IAPManager.DIAMOND_PACK_3:
                int result3 = PlayerPrefs.GetInt("CurrentDiamond") + 33750;
                PlayerPrefs.SetInt("CurrentDiamond", result3);
                consume(IAPManager.DIAMOND_PACK_3);
                break;
        }
    }

    private static void OnProcessingConsumeProduct (GooglePurchaseTemplate purchase) {
        switch (purchase.SKU) {
            case IAPManager.DIAMOND_PACK_1:
                break;
                
            case IAPManager.DIAMOND_PACK_2:
                break;
                
            case IAPManager.DIAMOND_PACK_3:
                break;
        }
    }

    /// <summary>
    /// Logs every response, but grants items only on success.
    /// </summary>
    private static void OnProductPurchased (BillingResult result) {
        if (result.isSuccess) {
            OnProcessingPurchasedProduct(result.purchase);
        }
        
        Debug.Log(("Purchased Response: " + result.response.ToString() + " " + result.message));
    }

    private static void OnProductConsumed (BillingResult result) {
        if (result.isSuccess) {
            OnProcessingConsumeProduct(result.purchase);
        }
        
        Debug.Log(("Cousume Response: " + result.response.ToString() + " " + result.message));
    }

    /// <summary>
    /// Unsubscribes itself first so it runs once, and on success chains into the product details
    /// request.
    /// </summary>
    private static void OnBillingConnected (BillingResult result) {
	    AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

	    if (result.isSuccess) {
	       	// Subscribed before the request so the completion callback is not missed.
	       	AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
	        SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails ();
	    }
	    
	    Debug.Log(("Connection Response: " + result.response.ToString() + " " + result.message));
    }

    private static void OnRetrieveProductsFinised (BillingResult result) {
        // A one-shot handler, like OnBillingConnected.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;

	    if (result.isSuccess) {
	        UpdateStoreData ();
	        _isInited = true;
		}else{
			if(PlayerPrefs.GetString("CurrentLanguage") == "en_US"){
				AndroidMessage.Create("Connection Response", "Please confirm your network connection and try again.");
			}else if(PlayerPrefs.GetString("CurrentLanguage") == "zh_TW"){
				AndroidMessage.Create("連接訊息", "請確認網路與版本是否正確後再嘗試。");
			}else if(PlayerPrefs.GetString("CurrentLanguage") == "zh_CN"){
				AndroidMessage.Create("连接信息", "请确认网路与版本是否正确后再尝试。");
			}
		}
    }

    private static void UpdateStoreData () {
        foreach (GoogleProductTemplate product in SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.products) {
            Debug.Log("Loaded product: " + product.title);
        }
        
        // Any diamond pack still owned is consumed here without adding diamonds.
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased (IAPManager.DIAMOND_PACK_1)) {
            consume(IAPManager.DIAMOND_PACK_1);
        } 
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased (IAPManager.DIAMOND_PACK_2)) {
            consume(IAPManager.DIAMOND_PACK_2);
        } 
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased (IAPManager.DIAMOND_PACK_3)) {
            consume(IAPManager.DIAMOND_PACK_3);
        } 
        // Permanent items set their IAPItem flags again from the inventory; nothing here clears a
        // flag.
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased (IAPManager.NO_ADS)) {
            PlayerPrefs.SetInt("IAPItem_1", 1);
        } 
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased (IAPManager.SOULS_PACK)) {
            PlayerPrefs.SetInt("IAPItem_2", 1);
        } 
        if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased (IAPManager.DOUBLE_DIAMOND)) {
            PlayerPrefs.SetInt("IAPItem_3", 1);
        } 
    }
}
