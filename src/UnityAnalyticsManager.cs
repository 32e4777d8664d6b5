/*
 * Sends custom events to Unity Analytics. Each method builds a parameter dictionary and posts it
 * under a fixed event name. One event is a snapshot of level, coin, diamond and special-point
 * values from GameData. The rest send a single counter of 1, keyed by the item number or by the
 * enum value's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnityAnalyticsManager : MonoBehaviour {

	public static void UserBasicDataEvent()
	{
		string in_event = "UserBasicDataEvent";

		// Add some parameters to custom event
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// 基本數值
		parameters.Add(UserBasicDataEventType.Level.ToString(), GameData.level);
		// Keys are enum member names; for example, UserBasicDataEventType.Coin becomes the key
		// Coin.
		parameters.Add(UserBasicDataEventType.Coin.ToString(), GameData.coin);
		parameters.Add(UserBasicDataEventType.Diamond.ToString(), GameData.diamond);
		// 特殊金幣
		parameters.Add(UserBasicDataEventType.Chip.ToString(), GameData.specialPoint);

		UnityEngine.Analytics.Analytics.CustomEvent(in_event, parameters);
		
	}

	public static void UserBoughtBuddyDataEvent(int in_type)
	{
		string in_event = "UserBoughtBuddyDataEvent";
		
		// Add some parameters to custom event
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// The key carries the type number, so type 3 sends Buddy_3 = 1 and each type is counted
		// separately.
		parameters.Add("Buddy_" + in_type.ToString(), 1);
		
		UnityEngine.Analytics.Analytics.CustomEvent(in_event, parameters);
		
	}

	public static void UserBoughtCarDataEvent(int in_type)
	{
		string in_event = "UserBoughtCarDataEvent";
		
		// Add some parameters to custom event
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// Uses the same scheme for cars; for example, type 2 sends Car_2 = 1.
		parameters.Add("Car_" + in_type.ToString(), 1);
		
		UnityEngine.Analytics.Analytics.CustomEvent(in_event, parameters);
		
	}

	public static void UserVideoOfferDataEvent(UserVideoOfferDataEventType in_type)
	{
		string in_event = "UserVideoOfferDataEvent";
		
		// Add some parameters to custom event
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// 基本數值
		parameters.Add(in_type.ToString(), 1);
		
		// The value is always 1; the enum name alone tells which offer type occurred.
		UnityEngine.Analytics.Analytics.CustomEvent(in_event, parameters);
		
	}

	public static void UserInAppPurchaseDataEvent(UserInAppPurchaseDataEventType in_type)
	{
		string in_event = "UserInAppPurchaseDataEvent";
		
		// Add some parameters to custom event
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// 基本數值
		parameters.Add(in_type.ToString(), 1);
		
		// Same one-counter form, keyed by the purchase type's name.
		UnityEngine.Analytics.Analytics.CustomEvent(in_event, parameters);
		
	}

	public static void UserUseDiamondDataEvent(UserUseDiamondDataEventType in_type)
	{
		string in_event = "UserUseDiamondDataEvent";
		
		// Add some parameters to custom event
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// 基本數值
		parameters.Add(in_type.ToString(), 1);
		
		// Same one-counter form, keyed by the diamond use type's name.
		UnityEngine.Analytics.Analytics.CustomEvent(in_event, parameters);
	}

	public static void UserSpinWheelDataEvent(UserSpinWheelDataEventType in_type)
	{
		string in_event = "UserSpinWheelDataEvent";
		
		// Add some parameters to custom event
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// 基本數值
		parameters.Add(in_type.ToString(), 1);
		
		// Same one-counter form, keyed by the spin wheel type's name.
		UnityEngine.Analytics.Analytics.CustomEvent(in_event, parameters);
	}
}
