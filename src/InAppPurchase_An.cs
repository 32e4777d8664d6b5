/*
 * Runs Google Play billing through AndroidInAppPurchaseManager. It registers the product ids,
 * connects with a key built from An_Key_keeper parts, and fetches the inventory once connected.
 * Each purchase is used up (consumed) right after it succeeds. Rewards come only from the consume
 * callback, after the purchase token is checked against a static list so one token is credited
 * once per run. Items found still owned when the products are fetched are consumed and credited
 * the same way. isPurchasing blocks a second request until a purchase fails or a consume finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class InAppPurchase_An : MonoBehaviour {

    /// <summary>
    /// Static, so recorded tokens outlive this component within one process; nothing here ever
    /// clears the list.
    /// </summary>
    static List<string> lastConsumeList = new List<string>();
    GooglePurchaseTemplate tempPurchase;
    static bool IsInitialized = false;
    bool isPurchaseConsume = false;
    bool isPurchasing = false;

    GameObject startPost;

    // Use this for initialization
    void Start() {

        if (Application.platform == RuntimePlatform.Android) {


            // IsInitialized is static and set only after a successful product fetch, so later
            // instances skip adding the products again.
            if (!IsInitialized) {
                AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.starter_pack_a.ToString());
                AndroidInAppPurchaseManager.Client.AddProduct (PurchaseItem.starter_pack_b.ToString());

                AndroidInAppPurchaseManager.Client.AddProduct(PurchaseItem.diamond_40.ToString());
                AndroidInAppPurchaseManager.Client.AddProduct(PurchaseItem.diamond_75.ToString());
                AndroidInAppPurchaseManager.Client.AddProduct(PurchaseItem.diamond_190.ToString());
                AndroidInAppPurchaseManager.Client.AddProduct(PurchaseItem.diamond_348.ToString());
                AndroidInAppPurchaseManager.Client.AddProduct(PurchaseItem.diamond_832.ToString());
                AndroidInAppPurchaseManager.Client.AddProduct(PurchaseItem.diamond_1806.ToString());
            }

            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;

            //This key is a base64 encoded string
            string base64Key = An_Key_keeper.A1() + An_Key_keeper.B2() + An_Key_keeper.A3() + An_Key_keeper.A4() + An_Key_keeper.B5();

            AndroidInAppPurchaseManager.Client.Connect(base64Key);

        }

    }

    void OnBillingConnected(BillingResult result) {
        // Unsubscribes first so this setup handler runs once per subscription.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;

        if (result.IsSuccess) {

            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
        }

        Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
    }

    public void RecoverLastItem() {
        // The result goes to OnRetrieveProductsFinised, which consumes any product still marked as
        // purchased, and that leads to a grant in OnProductConsumed.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
        AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
    }

    void OnRetrieveProductsFinised(BillingResult result) {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if (result.IsSuccess) {
            IsInitialized = true;

            foreach (GoogleProductTemplate item in AndroidInAppPurchaseManager.Client.Inventory.Products) {
                try {
                    // Setting isPurchaseConsume before each consume lets the consume callback pass
                    // its guard for items found here as well.
                    isPurchaseConsume = true;
                    if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased (item.SKU)) {
                        AndroidInAppPurchaseManager.Client.Consume (item.SKU);
                    }

                } catch (Exception e) {
                    Debug.LogError (e);
                }
            }
        }



    }

    public void InAppPurchaseRequest(string productString) {
        // A request made while another is pending is dropped; the flag is cleared when a purchase
        // fails, when a consume fails, or after a grant.
        if (isPurchasing) {
            return;
        }

        isPurchasing = true;

        AndroidInAppPurchaseManager.Client.Purchase (productString);
    }

    /// <summary>
    /// A successful purchase grants nothing yet; it only starts the consume step.
    /// </summary>
    void OnProductPurchased(BillingResult result) {
        if (result.IsSuccess) {
            OnProcessingPurchasedProduct (result.Purchase);
        } else {
            isPurchasing = false;
        }
    }

    void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        isPurchaseConsume = true;

        if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased (purchase.SKU)) {
            AndroidInAppPurchaseManager.Client.Consume (purchase.SKU);
        }
    }

    void OnProductConsumed(BillingResult result) {
        if (result.IsSuccess) {
            OnProcessingConsumeProduct (result.Purchase);
        } else {
            // A failed consume resets both flags so the player can try again, and nothing is
            // granted.
            isPurchaseConsume = false;
            isPurchasing = false;
            AndroidMessage.Create ("Product Cousume Failed", result.Response.ToString() + " " + result.Message);
        }
    }
    void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
        // Ignores consume results that neither a purchase nor a recovery from this component
        // started.
        if (!isPurchaseConsume) {
            return;
        }
        // If token "abc" was already credited in this run, a second callback carrying "abc"
        // returns here. Null or empty tokens skip this check, and null ones are never recorded.
        if (purchase.Token != null && purchase.Token != string.Empty && lastConsumeList.Contains (purchase.Token)) {
            return;
        }

        if (purchase.Token != null) {
            lastConsumeList.Add (purchase.Token);
        }

        tempPurchase = null;
        tempPurchase = purchase;

        // The SKU must match a PurchaseItem member name exactly; otherwise Enum.Parse throws and
        // the two flags below stay set.
        InAppPurchaseManager.GetInstance().PurchaseFinish((PurchaseItem)Enum.Parse(typeof(PurchaseItem), purchase.SKU));

        isPurchasing = false;
        isPurchaseConsume = false;
    }
}
