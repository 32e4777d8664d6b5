/*
 * Runs the iOS StoreKit purchase flow through IOSInAppPurchaseManager. init registers the product
 * ids, with diamond packs carrying a fixed prefix and starter packs none, hooks the store events
 * and loads the store. A purchase goes from InAppPurchaseRequest to OnTransactionComplete, which
 * asks for receipt verification when a transaction is purchased or restored.
 * OnVerificationComplete drops repeated receipts and bad status fields in the returned JSON.
 * FinishPurchase_DiamondToUser then strips the prefix and passes the product to
 * InAppPurchaseManager. isPurchasing blocks overlapping requests until a failure or a grant.
 */
using UnityEngine;
using SA.Common.Pattern;
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class InAppPurchase_IOS : MonoBehaviour {

	bool isPurchasing = false;

    GameObject startPost;

	/// <summary>
	/// Receipts already credited in this process; static, and nothing here ever clears it.
	/// </summary>
	static List<string> listOfPurchase = new List<string>();
	static bool IsInitialized = false;

    void Start () {
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			init();
		}
    }

	public void init() {
		// Skips registering products and handlers again while the store is loaded or still
		// loading.
		if(!IOSInAppPurchaseManager.Instance.IsStoreLoaded && !IOSInAppPurchaseManager.Instance.IsWaitingLoadResult) {
			IOSInAppPurchaseManager.Instance.AddProductId (PurchaseItem.starter_pack_a.ToString());
			IOSInAppPurchaseManager.Instance.AddProductId (PurchaseItem.starter_pack_b.ToString());
			
			IOSInAppPurchaseManager.Instance.AddProductId ("blocky_gta_" + PurchaseItem.diamond_40.ToString ());
			IOSInAppPurchaseManager.Instance.AddProductId ("blocky_gta_" + PurchaseItem.diamond_75.ToString ());
			IOSInAppPurchaseManager.Instance.AddProductId ("blocky_gta_" + PurchaseItem.diamond_190.ToString ());
			IOSInAppPurchaseManager.Instance.AddProductId ("blocky_gta_" + PurchaseItem.diamond_348.ToString ());
			IOSInAppPurchaseManager.Instance.AddProductId ("blocky_gta_" + PurchaseItem.diamond_832.ToString ());
			IOSInAppPurchaseManager.Instance.AddProductId ("blocky_gta_" + PurchaseItem.diamond_1806.ToString ());
			
			IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
			IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
			IOSInAppPurchaseManager.OnVerificationComplete += OnVerificationComplete;
			
			IOSInAppPurchaseManager.Instance.LoadStore(false);
		}
	}


    void OnStoreKitInitComplete(SA.Common.Models.Result result) {
        IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
        if (result.IsSucceeded) {
            Debug.Log ("StoreKit Init Succeeded"
			+ "Available products count: " + IOSInAppPurchaseManager.Instance.Products.Count);
            // The payments-enabled state is only listened for after a successful init.
            IOSInAppPurchaseManager.OnPurchasesStateSettingsLoaded += OnPurchasesStateSettingsLoaded;
        } else {
			isPurchasing = false;
            Debug.Log ("StoreKit Init Failed"
                + "Error code: " + result.Error.Code + "\n"
                + "Error description:" + result.Error.Message);
        }

    }

    static void OnPurchasesStateSettingsLoaded(bool IsInAppPurchasesEnabled) {
        IOSInAppPurchaseManager.OnPurchasesStateSettingsLoaded -= OnPurchasesStateSettingsLoaded;
        // When payments are disabled the player sees a popup and IsInitialized stays false.
        if (!IOSInAppPurchaseManager.Instance.IsInAppPurchasesEnabled) {
            IOSNativePopUpManager.showMessage ("Payments Settings State",
                "Payments is Disabled");
        } else {
            IsInitialized = true;
        }

    }

    public void InAppPurchaseRequest(string productString) {
        if (isPurchasing) {
			return;
		}

		isPurchasing = true;

        // For example, "diamond_40" is sent with the same prefix init registered it with, while
        // "starter_pack_a" is sent unchanged.
        IOSInAppPurchaseManager.Instance.BuyProduct(productString.StartsWith("diamond_") ? "blocky_gta_" + productString : productString);
    }

    void OnTransactionComplete(IOSStoreKitResult response) {
        Debug.Log ("OnTransactionComplete: " + response.ProductIdentifier);
        Debug.Log ("OnTransactionComplete: state: " + response.State);
        Debug.Log ("OnTransactionComplete: Receipt: " + response.Receipt);
        Debug.Log ("OnTransactionComplete: TransactionIdentifier: " + response.TransactionIdentifier);


        switch (response.State) {
            case InAppPurchaseState.Purchased:

                // Verification is asked of both the production and the sandbox endpoint. Each
                // answer comes back through OnVerificationComplete, where the receipt checks let
                // only the first answer for a non-empty receipt through.
                IOSInAppPurchaseManager.Instance.VerifyLastPurchase ("https://buy.itunes.apple.com/verifyReceipt");
                IOSInAppPurchaseManager.Instance.VerifyLastPurchase ("https://sandbox.itunes.apple.com/verifyReceipt");
                break;
            case InAppPurchaseState.Restored:
                IOSInAppPurchaseManager.Instance.VerifyLastPurchase ("https://buy.itunes.apple.com/verifyReceipt");
                IOSInAppPurchaseManager.Instance.VerifyLastPurchase ("https://sandbox.itunes.apple.com/verifyReceipt");

                Debug.Log ("Transaction Restored ");


                break;
            case InAppPurchaseState.Deferred:
                Debug.Log ("Transaction Deferred ");
                break;
            case InAppPurchaseState.Failed:
                Debug.Log ("Transaction failed with error, code: " + response.Error.Code);
                Debug.Log ("Transaction failed with error, description: " + response.Error.Message);
                break;
        }
        // Only a failure clears isPurchasing here; a success clears it in
        // FinishPurchase_DiamondToUser, and a deferred transaction leaves it set.
        if (response.State == InAppPurchaseState.Failed) {
            isPurchasing = false;
            Debug.Log ("Transaction Failed" + "Error code: " + response.Error.Code + "\n"
            + "Error description:" + response.Error.Message);
        } else {
            Debug.Log ("Store Kit Response" + "product " + response.ProductIdentifier + " state: " + response.State);

        }

    }

	// Only for IOS
	public void RecoverLastItem () {

		// Restored transactions come back to OnTransactionComplete in the Restored state and go
		// through the same verification and grant path.
		IOSInAppPurchaseManager.Instance.RestorePurchases ();

	}

    void OnVerificationComplete(IOSStoreKitVerificationResponse resp) {
        // Only responses with status 0 are handled; any other status is ignored.
        if (resp.status == 0) {
			if (resp.receipt != null && resp.receipt != string.Empty && listOfPurchase.Contains (resp.receipt)) {
				return;
			}
			
			listOfPurchase.Add(resp.receipt);
			
			string jsonString = resp.originalJSON;
			// Strips the outer receipt wrapper and every closing brace, then splits on commas so
			// each piece is roughly one key:value pair. A piece such as "\"status\":5" mentions
			// status but not "\"status\":0", so the grant is refused.
			jsonString = jsonString.Replace ("{\"receipt\":{", string.Empty);
			jsonString = jsonString.Replace ("}", string.Empty);
			
			string[] spiltJSON = jsonString.Split (new char[]{ ',' });
			
			bool isOKtoBuy = true;

			// The ES2 key carries encrypt and password settings, with the password being the
			// stored USER_UNIQUE_ID minus its dashes, so the last credited receipt is kept
			// encrypted on disk across runs.
			string GameID = PlayerPrefs.GetString ("USER_UNIQUE_ID").Replace ("-", string.Empty);
			
			string receipt = resp.receipt;

			string keyString = "IOS_LastPurchase_Receipt?encrypt=true&password=" + GameID;
			if(ES2.Exists(keyString)) {
				string savedReceipt = ES2.Load<string>(keyString);
				
				// A receipt equal to the last saved one is refused even after a restart, which
				// catches repeats the in-memory list cannot.
				if(receipt.Equals(savedReceipt)) {
					isOKtoBuy = false;
				}
			} 
			
			
			foreach (string i in spiltJSON) {
				if (i.Contains ("status") && !i.Contains ("\"status\":0")) {
					isOKtoBuy = false;
					print ("status : " + isOKtoBuy);
				}
			}
			
			if (isOKtoBuy) {
				// The receipt is saved before the grant, so a later verification of the same
				// receipt is turned away.
				ES2.Save<string>(receipt, keyString);


				// Blocky GTA Add Diamond and Items
				FinishPurchase_DiamondToUser(resp);
			}
		} 
    }

	private void FinishPurchase_DiamondToUser(IOSStoreKitVerificationResponse resp) {
		// For example, a prefixed diamond_75 id loses its prefix and parses to
		// PurchaseItem.diamond_75; an id that is not a member name makes Enum.Parse throw before
		// isPurchasing is cleared.
		InAppPurchaseManager.GetInstance().PurchaseFinish((PurchaseItem)Enum.Parse(typeof(PurchaseItem), resp.productIdentifier.Replace("blocky_gta_", string.Empty)));
        isPurchasing = false;
    }

}
