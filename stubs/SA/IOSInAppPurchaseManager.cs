// Stand-in for Stan's Assets' iOS Native IOSInAppPurchaseManager: App Store billing and receipt
// verification. LoadStore loads the added product ids at once. It answers unpaid: BuyProduct fails
// (SKErrorPaymentCancelled) unless a test sets NextPurchasePaid, which pays for the next purchase
// only; an id that was not loaded fails as not available. Receipts are production receipts: the
// production verifyReceipt URL answers status 0, the sandbox URL 21008, and verifying with no
// purchase made answers 21002, as Apple does. Every product counts as a consumable, so restoring
// gives nothing back, as the App Store does for consumables.
using System;
using System.Collections.Generic;
using SA.Common.Models;
using SA.Common.Pattern;

public class IOSInAppPurchaseManager : Singleton<IOSInAppPurchaseManager> {

	public static event Action<Result> OnStoreKitInitComplete = delegate { };
	public static event Action<bool> OnPurchasesStateSettingsLoaded = delegate { };
	public static event Action<IOSStoreKitResult> OnTransactionComplete = delegate { };
	public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete = delegate { };

	// Test switches: the next purchase is paid (then it resets to false); payments allowed on the device.
	public static bool NextPurchasePaid;
	public static bool PaymentsEnabled = true;

	private static readonly List<string> productIds = new List<string>();
	private static readonly List<IOSProductTemplate> products = new List<IOSProductTemplate>();
	private static bool isStoreLoaded;
	private static IOSStoreKitResult lastPurchase;
	private static int transactionCount;

	public bool IsStoreLoaded { get { return isStoreLoaded; } }
	public bool IsWaitingLoadResult { get { return false; } }
	public bool IsInAppPurchasesEnabled { get { return PaymentsEnabled; } }
	public List<IOSProductTemplate> Products { get { return products; } }

	public void AddProductId(string productId) {
		if (!productIds.Contains(productId)) {
			productIds.Add(productId);
		}
	}

	public void LoadStore(bool forceLoad) {
		if (isStoreLoaded && !forceLoad) {
			return;
		}
		products.Clear();
		foreach (string id in productIds) {
			products.Add(new IOSProductTemplate(id));
		}
		isStoreLoaded = true;
		OnStoreKitInitComplete(new Result());
		OnPurchasesStateSettingsLoaded(PaymentsEnabled);
	}

	public void BuyProduct(string productId) {
		OnTransactionComplete(Buy(productId));
	}

	private IOSStoreKitResult Buy(string productId) {
		if (!isStoreLoaded || !products.Exists(p => p.Id == productId)) {
			return new IOSStoreKitResult(productId, new Error(5, "Product not available: " + productId));
		}
		if (!PaymentsEnabled) {
			return new IOSStoreKitResult(productId, new Error(4, "Payments are not allowed"));
		}
		if (!NextPurchasePaid) {
			return new IOSStoreKitResult(productId, new Error(2, "Payment cancelled"));
		}
		NextPurchasePaid = false;
		transactionCount++;
		string transactionId = "1000000" + transactionCount.ToString("D9");
		string receipt = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
		lastPurchase = new IOSStoreKitResult(productId, transactionId, receipt);
		return lastPurchase;
	}

	public void VerifyLastPurchase(string url) {
		IOSStoreKitVerificationResponse resp = new IOSStoreKitVerificationResponse();
		if (lastPurchase == null) {
			resp.status = 21002;
		} else {
			resp.status = url.Contains("sandbox") ? 21008 : 0;
			resp.receipt = lastPurchase.Receipt;
			resp.productIdentifier = lastPurchase.ProductIdentifier;
		}
		resp.originalJSON = resp.status == 0
			? "{\"receipt\":{\"product_id\":\"" + resp.productIdentifier + "\",\"transaction_id\":\""
				+ lastPurchase.TransactionIdentifier + "\",\"quantity\":\"1\"},\"status\":0}"
			: "{\"status\":" + resp.status + "}";
		OnVerificationComplete(resp);
	}

	public void RestorePurchases() {
		// The stand-in sells consumables only, which the App Store never restores.
	}
}
