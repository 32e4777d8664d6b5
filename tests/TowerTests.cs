using System.Linq;
using UnityEngine;
using Xunit;

public class TowerTests : GameTest
{
	readonly TowerScene scene;

	public TowerTests()
	{
		StartGame();
		scene = new TowerScene();
	}

	[Fact]
	public void StartButtonOpensTheTowerBuiltFromTheMap()
	{
		GameData.localTowerMap[0].setHasUnlocked(true);
		GameData.localTowerMap[0].setItemId(0);
		scene.tower.StartButton();
		Engine.RunSeconds(1f);
		Assert.Equal(new string[0], Debug.messages.Where(m => m.Contains("Exception")).ToArray());
		Assert.True(scene.tower.group.activeSelf);
		Assert.True(scene.tower.boxes[0].gameObject.activeSelf);
		Assert.False(scene.tower.boxes[1].gameObject.activeSelf);
	}
}
