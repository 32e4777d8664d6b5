// The reference tables, the profile's save and load, and the saved value strings.
using System.IO;
using UnityEngine;
using Xunit;

public class DataLayerTests : GameTest
{
	[Fact]
	public void InitFillsEveryTableOnceAndASecondCallChangesNothing()
	{
		// Each of the eleven tables must be non-empty after Init.
		GameDatabase.Init();
		int[] counts = { GameDatabase.gunInformationMap.Count, GameDatabase.buddyMap.Count, GameDatabase.carMap.Count,
			GameDatabase.talentMap.Count, GameDatabase.undergroundBuildingMap.Count, GameDatabase.equirpmentSpecialEffectMap.Count,
			GameDatabase.itemDatabase.Count, GameDatabase.towerBuildingMap.Count, GameDatabase.cityMap.Count,
			GameDatabase.dailyRewardMap.Count, GameDatabase.captureDefenderMap.Count };
		Assert.All(counts, c => Assert.True(c > 0));
		Assert.Equal(4, GameDatabase.gunInformationMap.Count);
		Assert.Equal(5, GameDatabase.itemDatabase.Count);

		// A second Init must not add duplicates, so the buddy and city counts must equal the first
		// ones.
		GameDatabase.Init();
		Assert.Equal(counts[1], GameDatabase.buddyMap.Count);
		Assert.Equal(counts[8], GameDatabase.cityMap.Count);
	}

	[Fact]
	public void ANewProfileIsSavedAndLoadsBackWithTheSameValues()
	{
		// No save exists yet, so loading reports false.
		Assert.False(StaticHelper.LoadUserProfile_Locally());

		DataObject.UserProfile profile = StaticHelper.CreateNewProfile();
		profile.setUserDisplayName("Saved Name");
		profile.setUserCoins(4321);
		profile.setUserGameID(987654321L);
		StaticHelper.SaveUserProfile_Locally();
		// The in-memory profile is replaced with an empty one, so the values checked after loading
		// can only come from the file.
		StaticHelper.UpdateUserProfile(new DataObject.UserProfile());

		Assert.True(StaticHelper.LoadUserProfile_Locally());
		DataObject.UserProfile loaded = StaticHelper.GetUserProfile();
		Assert.NotSame(profile, loaded);
		Assert.Equal("Saved Name", loaded.getUserDisplayName());
		Assert.Equal(4321L, loaded.getUserCoins());
		Assert.Equal(987654321L, loaded.getUserGameID());
	}

	[Fact]
	public void ASaveThatCannotBeReadIsNotLoaded()
	{
		StaticHelper.CreateNewProfile();
		// Four arbitrary bytes overwrite "savedGames"; loading must return false instead of
		// producing a profile.
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "savedGames"), new byte[] { 1, 2, 3, 4 });
		Assert.False(StaticHelper.LoadUserProfile_Locally());
	}

	[Fact]
	public void SavedValueStringsRoundTripIntsAndLongs()
	{
		Assert.Equal(-123456, SpecialValue.StringToIntValue(SpecialValue.IntValueToString(-123456)));
		Assert.Equal(9876543210123L, SpecialValue.StringToLongValue(SpecialValue.LongValueToString(9876543210123L)));
		// LoadSave writes the diamond default as a long and reads it as an int.
		Assert.Equal(0, SpecialValue.StringToIntValue(SpecialValue.LongValueToString(0)));
		// Each key is 20 characters long.
		Assert.Equal(20, SpecialValue.CreateKey().Length);
	}

	[Fact]
	public void MoneyTextKeepsLargeAmountsAndCountsTheSignOutOfTheDigits()
	{
		// 10^18 is shown as 1,000,000.00 with a red "T", while FullValue keeps all nineteen
		// digits.
		Assert.Equal("1,000,000.00<color=red>T</color>", new UnitValue(1e18).value);
		Assert.Equal("1,000,000,000,000,000,000", new UnitValue(1e18).FullValue);
		Assert.Equal("123,456,789", new UnitValue((CodeStage.AntiCheat.ObscuredTypes.ObscuredLong)123456789L).FullValue);
		// The minus sign is not counted as a digit. −123456 has six digits, so no unit is used and
		// the color tag is empty.
		Assert.Equal("-123,456<color=red></color>", new UnitValue(-123456L).value);
		Assert.Equal("-1.23<color=red>T</color>", new UnitValue(-1234567890123L).value);
		// 123.456… is cut to 123.45 rather than rounded to 123.46.
		Assert.Equal("-123.45<color=red>B</color>", new UnitValue(-123456789012L).value);
	}

	[Fact]
	public void PowerMultipliesTheBaseOncePerExponentStep()
	{
		// Int, ObscuredInt and float exponents give the same results: 3^1 = 3 and 3^2 = 9.
		Assert.Equal(3.0, (double)(new UnitValue(3L) ^ 1).realValue);
		Assert.Equal(9.0, (double)(new UnitValue(3L) ^ (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)2).realValue);
		Assert.Equal(9.0, (double)(new UnitValue(3L) ^ 2f).realValue);
	}
}
