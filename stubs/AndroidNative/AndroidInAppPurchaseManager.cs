// Stand-in for the Android native plugin's Google Play billing: a plain store that always answers unpaid.
// NOTHING here marks a product paid except a test's own call to AndroidInAppPurchaseManager.MarkPaidForTest(sku):
// no setting, start or example does. Purchase() always fails (response 1, user cancelled / not paid).
// Events fire synchronously, inside the call that causes them.
using System;
using System.Collections.Generic;

// One result of a billing call. Response 0 is success; the others follow Play billing's codes.
public class BillingResult {
	public const int OK = 0;
	public const int USER_CANCELED = 1;
	public const int ITEM_UNAVAILABLE = 4;
	public const int ERROR = 6;
	public const int ITEM_ALREADY_OWNED = 7;
	public const int ITEM_NOT_OWNED = 8;

	public int response;
	public string message;
	public GooglePurchaseTemplate purchase;

	public BillingResult (int response, string message, GooglePurchaseTemplate purchase = null) {
		this.response = response;
		this.message = message;
		this.purchase = purchase;
	}

	public bool isSuccess {
		get { return response == OK; }
	}
}

public class GooglePurchaseTemplate {
	public string SKU;

	public GooglePurchaseTemplate (string sku) {
		SKU = sku;
	}
}

public class GoogleProductTemplate {
	public string SKU;
	public string title;

	public GoogleProductTemplate (string sku, string title) {
		SKU = sku;
		this.title = title;
	}
}

// What the store told this device: the product list (after RetrieveProducDetails) and what it owns.
public class AndroidInventory {
	public List<GoogleProductTemplate> products = new List<GoogleProductTemplate>();
	public HashSet<string> owned = new HashSet<string>();

	public bool IsProductPurchased (string sku) {
		return sku != null && owned.Contains(sku);
	}
}

// One shared instance per type, made on first use.
public static class SA_Singleton<T> where T : class, new() {
	static T instance;

	public static T Instance {
		get { return instance ?? (instance = new T()); }
	}

	internal static void Drop () {
		instance = null;
	}
}

public class AndroidInAppPurchaseManager {
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	// Host setting: RetrieveProducDetails answers failure (no connection to the store).
	public static bool storeFails = false;

	// The store's catalogue: one product per SKU the game sells.
	public static readonly GoogleProductTemplate[] storeProducts = {
		new GoogleProductTemplate("no_ads", "No Ads"),
		new GoogleProductTemplate("souls_pack", "Souls Pack"),
		new GoogleProductTemplate("double_diamond", "Double Diamond"),
		new GoogleProductTemplate("diamond_pack_1", "Diamond Pack 1"),
		new GoogleProductTemplate("diamond_pack_2", "Diamond Pack 2"),
		new GoogleProductTemplate("diamond_pack_3", "Diamond Pack 3"),
	};

	public AndroidInventory inventory = new AndroidInventory();
	public bool isConnected = false;

	public void LoadStore () {
		isConnected = true;
		Raise(ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "Billing connected"));
	}

	public void RetrieveProducDetails () {
		if (storeFails || !isConnected) {
			Raise(ActionRetrieveProducsFinished, new BillingResult(BillingResult.ERROR, "Store unreachable"));
			return;
		}
		inventory.products = new List<GoogleProductTemplate>(storeProducts);
		Raise(ActionRetrieveProducsFinished, new BillingResult(BillingResult.OK, "Products retrieved"));
	}

	// Never pays: the answer is always a failure, and nothing becomes owned.
	public void Purchase (string sku) {
		BillingResult result;
		if (!IsStoreSku(sku)) {
			result = new BillingResult(BillingResult.ITEM_UNAVAILABLE, "Item unavailable", new GooglePurchaseTemplate(sku));
		} else if (inventory.IsProductPurchased(sku)) {
			result = new BillingResult(BillingResult.ITEM_ALREADY_OWNED, "Item already owned", new GooglePurchaseTemplate(sku));
		} else {
			result = new BillingResult(BillingResult.USER_CANCELED, "Not paid", new GooglePurchaseTemplate(sku));
		}
		Raise(ActionProductPurchased, result);
	}

	public void Consume (string sku) {
		BillingResult result;
		if (inventory.IsProductPurchased(sku)) {
			inventory.owned.Remove(sku);
			result = new BillingResult(BillingResult.OK, "Consumed", new GooglePurchaseTemplate(sku));
		} else {
			result = new BillingResult(BillingResult.ITEM_NOT_OWNED, "Item not owned", new GooglePurchaseTemplate(sku));
		}
		Raise(ActionProductConsumed, result);
	}

	// TEST ONLY: the one way a product becomes paid. Marks it owned and answers as the service would after a payment.
	public static void MarkPaidForTest (string sku) {
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.owned.Add(sku);
		Raise(ActionProductPurchased, new BillingResult(BillingResult.OK, "Paid (test)", new GooglePurchaseTemplate(sku)));
	}

	// Host reset: owned products, the singleton, dialogs, shares, storeFails and every event subscriber.
	public static void ResetStandIn () {
		SA_Singleton<AndroidInAppPurchaseManager>.Drop();
		storeFails = false;
		ActionProductPurchased = null;
		ActionProductConsumed = null;
		ActionBillingSetupFinished = null;
		ActionRetrieveProducsFinished = null;
		AndroidMessage.shown.Clear();
		AndroidSocialGate.shares.Clear();
	}

	private static bool IsStoreSku (string sku) {
		foreach (GoogleProductTemplate p in storeProducts) {
			if (p.SKU == sku) {
				return true;
			}
		}
		return false;
	}

	private static void Raise (Action<BillingResult> handlers, BillingResult result) {
		if (handlers != null) {
			handlers(result);
		}
	}
}
