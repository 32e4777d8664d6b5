// Values are the shop buttons' Inspector arguments (ShopViewHandler.PurchaseItemByDiamondButton), in this order from 0.
public enum UserUseDiamondDataEventType
{
	AttackPotion = 0,
	DefensePotion = 1,
	TalentPotion = 2,
	Chip_75 = 3,
	Chip_450 = 4,
	Chip_900 = 5,
	Coin_12000 = 6,
	Coin_24000 = 7,
	Coin_48000 = 8,
	Coin_115200 = 9,
	Coin_260000 = 10,
	Coin_560000 = 11,
	BossStageRespawning = 12,
	Capture_UnlockDefender = 13,
	Capture_UpgradeBoss = 14,
	ResetEquipment = 15,
	SpinWheel = 16,
}
