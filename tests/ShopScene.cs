// The objects the shop's scene holds: ShopViewHandler with its two ad offer slots, the store side
// (InAppPurchaseManager with its Android and iOS children), CombineAdsManager, and what they call
// (popup, sounds, texts, menus, effects, the HUD). The store and ad stand-ins keep their state in
// statics, as the plug-ins do for the app's lifetime; the scene starts them as a fresh launch would.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShopScene
{
	public readonly ShopViewHandler shop;
	public readonly PopupMessageHandler popup;

	public ShopScene(bool adsReady)
	{
		FreshLaunch();
		Advertisement.NoAdReady = Heyzap.HZIncentivizedAd.NoAdReady = AdColony.Ads.NoAdReady = !adsReady;
		SceneBuilder.Build(typeof(SoundHandler), typeof(GameLanguageManager), typeof(PopupMessageHandler), typeof(InterfaceManager),
			typeof(MenuManager), typeof(TeammateViewHandler), typeof(VisualEffectManager), typeof(InAppPurchaseManager), typeof(CombineAdsManager), typeof(ShopViewHandler));
		shop = ShopViewHandler.instance;
		// the shop shows the two offers GameData keeps
		shop.adsItems = new[] { shop.adsItems[0], shop.adsItems[1] };
		// the menus are closed; the HUD's second tick (police, tower, offers) and the aim's target
		// belong to the battle scene, not to the shop
		InterfaceManager.instance.enabled = false;
		MenuManager.instance.group.SetActive(false);
		TeammateViewHandler.instance.group.SetActive(false);
		// the menu's buttons carry their image, as in the scene
		foreach (Button b in MenuManager.instance.GetComponentsInChildren<Button>(true)) b.gameObject.AddComponent<Image>();
		shop.group.SetActive(false);
		InterfaceManager.instance.aimHandler.target.enabled = false;
		popup = PopupMessageHandler.instance;
		// the popup's confirm button calls back with true, as the scene wires it
		popup.actionMessage.confirmButton.onClick.AddListener(() => popup.ActionMessageCallBack(true));
		Engine.RunFrames(2);
	}

	/// <summary>Presses the confirm button of the popup the last button opened.</summary>
	public void Confirm()
	{
		popup.actionMessage.confirmButton.onClick.Invoke();
	}

	/// <summary>The short message the popup shows (it writes the text once its frame is open).</summary>
	public string Message()
	{
		Engine.RunSeconds(0.3f);
		return popup.messageText.text;
	}

	/// <summary>The plug-ins' statics as a new app process has them: no store loaded, nothing owned or
	/// paid, ads ready, no listeners left from objects of an earlier scene.</summary>
	public static void FreshLaunch()
	{
		AndroidInAppPurchaseManager.NextPurchasePaid = IOSInAppPurchaseManager.NextPurchasePaid = false;
		Advertisement.NoAdReady = Heyzap.HZIncentivizedAd.NoAdReady = AdColony.Ads.NoAdReady = false;
		AndroidInAppPurchaseManager.Client.Inventory.Purchases.Clear();
		Set(typeof(IOSInAppPurchaseManager), "isStoreLoaded", false);
		Set(typeof(IOSInAppPurchaseManager), "lastPurchase", null);
		foreach (Type t in new[] { typeof(AndroidInAppPurchaseManager), typeof(IOSInAppPurchaseManager), typeof(AdColony.Ads) })
			foreach (EventInfo e in t.GetEvents())
			{
				FieldInfo f = t.GetField(e.Name, BindingFlags.Static | BindingFlags.NonPublic);
				foreach (Delegate d in ((Delegate)f.GetValue(null)).GetInvocationList())
					if (d.Target is UnityEngine.Object) f.SetValue(null, Delegate.Remove((Delegate)f.GetValue(null), d));
			}
	}

	static void Set(Type t, string field, object value)
	{
		t.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}
}
