/*
 * Sends purchase requests to the Android or iOS store component by product name and hands out
 * rewards once a store reports a finished purchase. In the macOS or Windows editor a request skips
 * the store and grants at once. PurchaseFinish is where rewards are applied: each product adds
 * diamonds to both the stored and the displayed total, and the starter packs also add potions and
 * random equipment. It then sends an analytics event and saves the profile five seconds later.
 */
using UnityEngine;
using System;

public class InAppPurchaseManager : MonoBehaviour {

	public InAppPurchase_An iap_An;
	public InAppPurchase_IOS iap_IOS;

	private static InAppPurchaseManager Instance;
	private GameObject GemsFromObject;
	private static Action rg;
	// Use this for initialization
	void Start () {
		// Instance is set in Start, so GetInstance returns null until this component has started.
		Instance = this;
	}

	public static InAppPurchaseManager GetInstance() {
		return Instance;
	}

	public void InAppPurchaseRequest(PurchaseItem productId) {
		string productStr = "none";
		// The enum member's name becomes the product id that the store components register and
		// buy.
		productStr = productId.ToString ();

		if (productStr == "none") {
			return;
		}

		if(Application.platform == RuntimePlatform.Android) {
			iap_An.InAppPurchaseRequest (productStr);

		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			iap_IOS.InAppPurchaseRequest (productStr);

		} else if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			PurchaseFinish(productId);
		}
	}

	/// <summary>
	/// Asks for earlier purchases again: Android fetches the inventory again and uses up anything
	/// still owned, iOS asks the store to restore purchases, and other platforms do nothing.
	/// </summary>
	public void RecoverLastItem () {
		if(Application.platform == RuntimePlatform.Android) {
			iap_An.RecoverLastItem();

		} else if(Application.platform == RuntimePlatform.IPhonePlayer) {
			iap_IOS.RecoverLastItem ();
		}

	}

	public void PurchaseFinish(PurchaseItem productId) {
		// A product that matches no case grants nothing but still schedules the delayed save
		// below.
		switch (productId) {
		
		
			case PurchaseItem.starter_pack_a :

				// The stored and the displayed diamond totals are raised by the same amount, so
				// the shown value keeps pace with the real one.
				GameData.AddDiamond (300);
				GameData.displayDiamond += 300;

			GameData.AddConsumeItemValue(ConsumeItemType.RespawningPotion, 9);
			GameData.AddConsumeItemValue(ConsumeItemType.ExpBonusPotion, 9);

				
				EquipmentGeneratorManager.RandomCustomEquipment(3, 1, EquipmentType.Gun);
				MenuManager.instance.SetupNewItemTips(EquipmentType.Gun);
				MenuManager.instance.SetupNewItemTips(EquipmentType.Item);

				UnityAnalyticsManager.UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType.StarterPackA);
				break;

			case PurchaseItem.starter_pack_b :
				GameData.AddDiamond (400);
				GameData.displayDiamond += 400;

			GameData.AddConsumeItemValue(ConsumeItemType.RespawningPotion, 9);
			GameData.AddConsumeItemValue(ConsumeItemType.ExpBonusPotion, 9);

			EquipmentGeneratorManager.RandomCustomEquipment (3, 3, EquipmentType.Gun);
			EquipmentGeneratorManager.RandomCustomEquipment (3, 0, EquipmentType.Mask);
			EquipmentGeneratorManager.RandomCustomEquipment (3, 0, EquipmentType.Bag);

				MenuManager.instance.SetupNewItemTips(EquipmentType.Gun);
				MenuManager.instance.SetupNewItemTips(EquipmentType.Item);

				UnityAnalyticsManager.UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType.StarterPackB);
				break;
		
			case PurchaseItem.diamond_40 :
				GameData.AddDiamond (40);
				GameData.displayDiamond += 40;

				UnityAnalyticsManager.UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType.Diamond_40);
				break;

			case PurchaseItem.diamond_75 :
				GameData.AddDiamond (75);
				GameData.displayDiamond += 75;

				UnityAnalyticsManager.UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType.Diamond_75);
				break;
	
			case PurchaseItem.diamond_190 :
				GameData.AddDiamond (190);
				GameData.displayDiamond += 190;
				
				UnityAnalyticsManager.UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType.Diamond_190);
				break;

			case PurchaseItem.diamond_348 :
				GameData.AddDiamond (348);
				GameData.displayDiamond += 348;
				
				UnityAnalyticsManager.UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType.Diamond_348);
				break;

			case PurchaseItem.diamond_832 :
				GameData.AddDiamond (832);
				GameData.displayDiamond += 832;
				
				UnityAnalyticsManager.UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType.Diamond_832);
				break;

			case PurchaseItem.diamond_1806 :
				GameData.AddDiamond (1806);
				GameData.displayDiamond += 1806;
				
				UnityAnalyticsManager.UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType.Diamond_1806);
				break;
			
		}

		// The save runs five seconds after the grant; if the app closes first,
		// GameStartUpManager's OnApplicationQuit also saves the profile.
		LeanTween.delayedCall (5, () => {
			StaticHelper.SaveUserProfile_Locally();
		});
	}
	
}
