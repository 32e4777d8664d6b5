// Stand-in for Stan's Assets' Android Native AndroidInAppPurchaseManager: Google Play billing.
// It answers unpaid: a purchase fails with USER_CANCELED unless a test sets NextPurchasePaid, which
// pays for the next purchase only. A paid purchase stays owned in the Inventory until it is consumed;
// consuming what is not owned (e.g. the same purchase twice) fails with ITEM_NOT_OWNED, and buying
// what is still owned fails with ITEM_ALREADY_OWNED, as Google Play does. Store state is static, so it
// outlives the plug-in's GameObject.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class AndroidInventory {

	public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	// Purchases paid for and not consumed yet.
	public readonly List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();

	public bool IsProductPurchased(string sku) {
		return Purchases.Exists(p => p.SKU == sku);
	}
}

public class AndroidInAppPurchaseManager : Singleton<AndroidInAppPurchaseManager> {

	public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };
	public static event Action<BillingResult> ActionProductPurchased = delegate { };
	public static event Action<BillingResult> ActionProductConsumed = delegate { };

	// Test switch: the next purchase is paid (then it resets to false).
	public static bool NextPurchasePaid;

	private static readonly AndroidInventory inventory = new AndroidInventory();
	private static bool isConnected;

	// The licence key the game connected with.
	public static string Base64Key { get; private set; }

	public static AndroidInAppPurchaseManager Client { get { return Instance; } }

	public AndroidInventory Inventory { get { return inventory; } }

	public void AddProduct(string sku) {
		if (!inventory.Products.Exists(p => p.SKU == sku)) {
			inventory.Products.Add(new GoogleProductTemplate(sku));
		}
	}

	public void Connect(string base64Key) {
		Base64Key = base64Key;
		if (string.IsNullOrEmpty(base64Key)) {
			ActionBillingSetupFinished(new BillingResult(BillingResult.ERROR, "No licence key"));
			return;
		}
		isConnected = true;
		ActionBillingSetupFinished(new BillingResult(BillingResult.OK, "Setup successful"));
	}

	// The product details come back asynchronously (the game subscribes right after this call).
	public void RetrieveProducDetails() {
		BillingResult result = isConnected
			? new BillingResult(BillingResult.OK, "Products retrieved")
			: new BillingResult(BillingResult.ERROR, "Billing is not connected");
		PluginStandInCallbacks.NextFrame(() => ActionRetrieveProducsFinished(result));
	}

	public void Purchase(string sku) {
		ActionProductPurchased(Buy(sku));
	}

	private BillingResult Buy(string sku) {
		if (!isConnected) {
			return new BillingResult(BillingResult.ERROR, "Billing is not connected");
		}
		if (!inventory.Products.Exists(p => p.SKU == sku)) {
			return new BillingResult(BillingResult.ITEM_UNAVAILABLE, "Item unavailable: " + sku);
		}
		if (inventory.IsProductPurchased(sku)) {
			return new BillingResult(BillingResult.ITEM_ALREADY_OWNED, "Item already owned: " + sku);
		}
		if (!NextPurchasePaid) {
			return new BillingResult(BillingResult.USER_CANCELED, "Purchase not paid");
		}
		NextPurchasePaid = false;
		GooglePurchaseTemplate purchase = new GooglePurchaseTemplate(sku, Guid.NewGuid().ToString("N"));
		inventory.Purchases.Add(purchase);
		return new BillingResult(BillingResult.OK, "Purchase successful", purchase);
	}

	public void Consume(string sku) {
		GooglePurchaseTemplate purchase = inventory.Purchases.Find(p => p.SKU == sku);
		if (!isConnected) {
			ActionProductConsumed(new BillingResult(BillingResult.ERROR, "Billing is not connected", purchase));
		} else if (purchase == null) {
			ActionProductConsumed(new BillingResult(BillingResult.ITEM_NOT_OWNED, "Item not owned: " + sku));
		} else {
			inventory.Purchases.Remove(purchase);
			ActionProductConsumed(new BillingResult(BillingResult.OK, "Consume successful", purchase));
		}
	}
}
