// The start, as the host runs it: a new profile the first time, the same one loaded the second.
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void FirstStartMakesAProfileAndSecondStartLoadsTheSameOne()
	{
		// The data folder is a new path made in the constructor, so this first start has nothing
		// there to load and must build a profile.
		StartGame();
		Engine.RunFrames(5);
		Engine.Quit();
		DataObject.UserProfile first = StaticHelper.GetUserProfile();
		Assert.Contains("Create new Profile", Debug.messages);
		Assert.Equal(1, (int)first.getUserCurrentFloor());
		Assert.Equal(1, first.getUserGunMap().Count);
		Assert.Equal(1, first.getUserMaskMap().Count);
		Assert.Equal(1, first.getUserBagMap().Count);
		Assert.NotEqual("12345678901234567890", first.getUserValueKey());
		Assert.Equal(1, (int)GameData.currentFloor);
		long gameId = first.getUserGameID();
		int gun = first.getUserCurrentGun();

		// The engine, the log and the in-memory profile are cleared, but dataPath stays the same.
		// The second start can get the first profile's game id, gun and coins only from what the
		// first run left in that folder.
		Engine.Reset();
		Debug.messages.Clear();
		StaticHelper.UpdateUserProfile(null);
		StartGame();
		Engine.RunFrames(5);

		DataObject.UserProfile second = StaticHelper.GetUserProfile();
		Assert.DoesNotContain("Create new Profile", Debug.messages);
		Assert.NotSame(first, second);
		Assert.Equal(gameId, second.getUserGameID());
		Assert.Equal(gun, (int)second.getUserCurrentGun());
		Assert.Equal(first.getUserCoins(), second.getUserCoins());
	}
}
