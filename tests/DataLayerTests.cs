// Issue 2: the reference tables, the profile's save and load, and the saved value strings.
using System.IO;
using UnityEngine;
using Xunit;

public class DataLayerTests : GameTest
{
	[Fact]
	public void InitFillsEveryTableOnceAndASecondCallChangesNothing()
	{
		GameDatabase.Init();
		int[] counts = { GameDatabase.gunInformationMap.Count, GameDatabase.buddyMap.Count, GameDatabase.carMap.Count,
			GameDatabase.talentMap.Count, GameDatabase.undergroundBuildingMap.Count, GameDatabase.equirpmentSpecialEffectMap.Count,
			GameDatabase.itemDatabase.Count, GameDatabase.towerBuildingMap.Count, GameDatabase.cityMap.Count,
			GameDatabase.dailyRewardMap.Count, GameDatabase.captureDefenderMap.Count };
		Assert.All(counts, c => Assert.True(c > 0));
		Assert.Equal(4, GameDatabase.gunInformationMap.Count);
		Assert.Equal(5, GameDatabase.itemDatabase.Count);

		GameDatabase.Init();
		Assert.Equal(counts[1], GameDatabase.buddyMap.Count);
		Assert.Equal(counts[8], GameDatabase.cityMap.Count);
	}

	[Fact]
	public void ANewProfileIsSavedAndLoadsBackWithTheSameValues()
	{
		Assert.False(StaticHelper.LoadUserProfile_Locally());

		DataObject.UserProfile profile = StaticHelper.CreateNewProfile();
		profile.setUserDisplayName("Saved Name");
		profile.setUserCoins(4321);
		profile.setUserGameID(987654321L);
		StaticHelper.SaveUserProfile_Locally();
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
		Assert.Equal(20, SpecialValue.CreateKey().Length);
	}
}
