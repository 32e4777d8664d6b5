// Values are the shop buttons' Inspector arguments (ShopViewHandler.InAppPurchaseButton), in this order from 0.
public enum UserInAppPurchaseDataEventType
{
	StarterPackA = 0,
	StarterPackB = 1,
	Diamond_40 = 2,
	Diamond_75 = 3,
	Diamond_190 = 4,
	Diamond_348 = 5,
	Diamond_832 = 6,
	Diamond_1806 = 7,
}
