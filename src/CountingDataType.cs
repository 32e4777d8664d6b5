/// <summary>
/// Ten values numbered 0 to 9 by order, HighestCityLevel first, ShopRevenus last.
/// </summary>
public enum CountingDataType
{
	HighestCityLevel,
	MaximunDamage,
	TotalKilledEnemies,
	TotalShopRobbery,
	TotalGainTreasureBoxes,
	TotalVisitedCities,
	StockRevenue,
	SicBoGameRevenue,
	SlotMachineRevenue,
	ShopRevenus,
}
