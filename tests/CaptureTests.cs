// The game's server through the WWW stand-in and the stand-in server (stubs/GameServer) on
// 127.0.0.1: the version check, the network check and capture mode from its buttons.
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CaptureTests : GameTest
{
	/// <summary>
	/// xUnit builds a new class instance for each test, so each test gets its own server and the
	/// constructor and Dispose run once per test.
	/// </summary>
	readonly GameServer server = new GameServer();
	/// <summary>
	/// The URL variable's value from before the test is kept so that Dispose can put it back; the
	/// version test clears the variable, and without the restore that change would carry into later
	/// tests.
	/// </summary>
	readonly string oldUrl = Environment.GetEnvironmentVariable(WWW.ServerUrlVariable);
	CaptureViewHandler capture;

	public CaptureTests()
	{
		server.Start(0);
		// The game takes its server address from this variable, so it is set before StartGame,
		// while the server is already running.
		Environment.SetEnvironmentVariable(WWW.ServerUrlVariable, server.url);
		StartGame();
	}

	public override void Dispose()
	{
		// Tests that already stopped the server (the network check without a server, and the rank
		// test) reach this line too, so Stop runs a second time for them.
		server.Stop();
		Environment.SetEnvironmentVariable(WWW.ServerUrlVariable, oldUrl);
		base.Dispose();
	}

	/// <summary>The city scene (FightScene) with the capture view and the screens it calls, capture
	/// mode unlocked. Exceptions logged while it is built are not the capture jobs'.</summary>
	void Scene()
	{
		new FightScene();
		// Only handler types not already present are built, so calling Scene after StartGame does
		// not add a second copy of a handler the game already created.
		SceneBuilder.Build(new[] { typeof(CaptureViewHandler), typeof(CapturePvpResultHandler), typeof(TowerViewHandler), typeof(SettingViewHandler),
			typeof(ShopViewHandler), typeof(CarViewHandler), typeof(BuddyViewHandler), typeof(TeammateViewHandler), typeof(TalentViewHandler) }
			.Where(t => UnityEngine.Object.FindObjectOfType(t) == null).ToArray());
		capture = CaptureViewHandler.instance;
		// Keeps the first four map spots, which match the four rivals OpenWithRivals seeds. With
		// ten boxes, RemoveRange(4, 6) leaves indexes 0–3. The call needs at least four boxes,
		// because a smaller count gives a negative range.
		capture.boxes.RemoveRange(4, capture.boxes.Count - 4);
		// a rank row shows the 4 defenders of a team
		foreach (CaptureViewRankBoxData row in capture.rankHandler.boxes.Append(capture.rankHandler.playerData)) Array.Resize(ref row.defenderIcons, 4);
		// An Image is added only when the button has none, so pvpWorldButton.image is not null for
		// the view.
		if (capture.pvpWorldButton.image == null) capture.pvpWorldButton.gameObject.AddComponent<Image>();
		// The tutorial flag and a highest city level of 36 put the player in the unlocked capture
		// state that the summary describes.
		GameData.localPlayerInfoMap[0].setUserPvpTutorial(true);
		GameData.SetCountingData(CountingDataType.HighestCityLevel, 36);
		// Two frames let the newly built handlers run their startup before the test acts.
		Engine.RunFrames(2);
		BattleManager.instance.car.status = AIStatus.Idle;
		// The log length is recorded here, so NoExceptions checks only messages logged after the
		// scene is built.
		mark = Debug.messages.Count;
	}
	int mark;

	/// <summary>Runs frames (the requests end on background tasks) until done holds, a few seconds at most.</summary>
	static void RunUntil(Func<bool> done)
	{
		// This allows up to 1000 steps with 5 ms sleeps, about five seconds plus step time. Each
		// Step lets the game pick up requests finished on background tasks. The final Assert
		// checks done again, so a timeout fails the test instead of letting it go on.
		for (int i = 0; i < 1000 && !done(); i++) { Engine.Step(); Thread.Sleep(5); }
		Assert.True(done());
	}

	/// <summary>A rank entry posted to the server as the game posts its own.</summary>
	void Seed(long id, string name, int dp, int attack, int level)
	{
		// The sum dp + attack is computed as a number before it is joined to the text. Seed(103,
		// "Rival3", 300, 30, 3) hashes "330", then the key text, then "103". Names are not
		// URL-escaped, so they must be plain letters and digits as used here.
		string body = "id=" + id + "&name=" + name + "&defensepower=" + dp + "&attackscore=" + attack + "&ceoid=2&countryid=0&level=" + level
			+ "&teamids=0,-1,-1,-1&teamlevels=1,1,1,1&bosslevel=1&equipmentids=0,0,0,0&value=" + Md5Functions.ComputeHash((dp + attack) + "YOUR_SECRET_KEY" + id);
		using (HttpClient client = new HttpClient())
			Assert.True(client.PostAsync(server.url + "/any/capturemaprank_submit.php", new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded")).Result.IsSuccessStatusCode);
	}

	/// <summary>
	/// Sets coins and diamonds to exact amounts by adding the difference, which is negative when
	/// the current value is higher: with 1000 coins, Give(405, …) adds −595. The display fields are
	/// set directly so the shown figures match at once.
	/// </summary>
	static void Give(long coin, int diamond)
	{
		GameData.AddCoin(coin - GameData.coin);
		GameData.AddDiamond(diamond - GameData.diamond);
		GameData.displayCoin = coin;
		GameData.displayDiamond = diamond;
	}

	/// <summary>
	/// The player's own game id, which is the owner of a spot they win and the id of their rank
	/// row.
	/// </summary>
	static long MyId { get { return StaticHelper.GetUserProfile().getUserGameID(); } }

	void NoExceptions()
	{
		// Keeps only messages after mark that start with "Exception" and mention "Capture". It
		// cuts each to its first four lines joined by " | " and drops repeats, so the failure text
		// lists each distinct error once.
		string[] e = Debug.messages.Skip(mark).Where(m => m.StartsWith("Exception") && m.Contains("Capture")).Select(m => string.Join(" | ", m.Split('\n').Take(4))).Distinct().ToArray();
		Assert.True(e.Length == 0, string.Join("\n", e));
	}

	[Theory, InlineData("1.0.1", true), InlineData("0.9.9", false), InlineData(null, false)]
	public void VersionCheckPromptsOnlyForANewerServerVersion(string serverVersion, bool prompts)
	{
		// The app is at 1.0.0, so 1.0.1 is newer and prompts, and 0.9.9 is older and does not.
		Application.version = "1.0.0";
		server.version = serverVersion;
		// With the variable cleared, no server is reached, so the saved ServerVersion is expected
		// to fall back to the app's own "1.0.0" with no "Server: " log line.
		if (serverVersion == null) Environment.SetEnvironmentVariable(WWW.ServerUrlVariable, null);
		SceneBuilder.Build(typeof(SoundHandler), typeof(GameLanguageManager), typeof(CoverViewHandler));
		CoverViewHandler cover = UnityEngine.Object.FindObjectOfType<CoverViewHandler>();
		// The version group is hidden first, so the final assertion sees only what the check turns
		// on.
		cover.versionGroup.SetActive(false);
		Engine.RunFrames(2);
		// Waits until the saved version matches and exactly one "Server: " line has been logged,
		// or none when there is no server.
		RunUntil(() => PlayerPrefs.GetString("ServerVersion") == (serverVersion ?? "1.0.0") && Debug.messages.Count(m => m.StartsWith("Server: ")) == (serverVersion == null ? 0 : 1));
		Engine.RunFrames(2);
		Assert.Equal(prompts, cover.versionGroup.activeSelf);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void NetworkCheckRunsTheActionOnlyWithTheServersAnswer(bool withServer)
	{
		Scene();
		if (!withServer) server.Stop();
		// The popup is hidden first, so its appearing can mark that the check failed.
		PopupMessageHandler.instance.miniGroup.SetActive(false);
		bool ran = false;
		GameController.instance.NetworkCheck(() => ran = true);
		RunUntil(() => ran || PopupMessageHandler.instance.miniGroup.activeSelf);
		// Half a second lets a late callback or popup arrive before the assertions.
		Engine.RunSeconds(0.5f);
		Assert.Equal(withServer, ran);
		// A null message counts as empty. With the server the text stays empty; without it, the
		// text is the language entry 5028.
		Assert.Equal(withServer ? "" : GameLanguageManager.languageMap[5028], PopupMessageHandler.instance.messageText.text ?? "");
	}

	void OpenWithRivals()
	{
		// Seeds ids 101–104. For i = 3 this gives id 103, "Rival3", DP 300, attack 30 and level 3,
		// which the open test reads back as "Rival3 DP: 300".
		for (int i = 1; i <= 4; i++) Seed(100 + i, "Rival" + i, 100 * i, 10 * i, i);
		capture.OpenButton();
		// The view's group turning active marks that the rival fetch has finished.
		RunUntil(() => capture.group.activeSelf);
	}

	[Fact]
	public void OpenButtonFetchesRivalsAndFillsTheSpots()
	{
		Scene();
		OpenWithRivals();
		NoExceptions();
		// The ids are sorted, so the four spots must hold exactly the seeded rivals in any order.
		Assert.Equal(new long[] { 101, 102, 103, 104 }, Enumerable.Range(0, 4).Select(i => (long)GameData.localCaptureLocation[i].getPlayerId()).OrderBy(x => x));
		CaptureViewMapDataBox box = capture.boxes.First(b => b.data.getPlayerId() == 103);
		Assert.Equal(CaptureViewMapDataBox.Status.OtherPlayer, box.status);
		Assert.Equal("Rival3 DP: 300", box.nameText.text + " " + box.defensePowerText.text);
		Assert.True(box.actionButtonAttack.gameObject.activeSelf);
	}

	[Fact]
	public void AttackingASpotChecksTheNetworkAndStartsTheRaid()
	{
		Scene();
		OpenWithRivals();
		CaptureViewMapDataBox box = capture.boxes[2];
		box.ActionButton();
		// Answers yes to the confirm popup, which leads to the network check and then the raid.
		PopupMessageHandler.instance.ActionMessageCallBack(true);
		RunUntil(() => BattleManager.instance.gameMode == GameModeStatus.CaptureMap_PvpEmemy);
		Assert.Equal(3600, (int)box.data.getNextAttackTime());
		Assert.Equal(box.data.getPlayerId(), GameData.capturePvpLocationData.playerId);
		Assert.Equal(1, (int)GameData.capturePvpLocationData.defenderCount);
		// After 1.5 seconds the capture view is closed and the battle manager reports no battle.
		Engine.RunSeconds(1.5f);
		NoExceptions();
		Assert.False(capture.group.activeSelf);
		Assert.Equal(BattleManager.Status.NonBattle, BattleManager.instance.status);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void PvpResultAppliesScoreBattleLogAndTimers(bool win)
	{
		Scene();
		CapturePvpResultHandler.instance.group.SetActive(false);
		GameData.capturePvpLocationData = new CaptureMapPvpData { id = 1, playerId = 77, playerName = "Rival", defensePower = 400, level = 5 };
		GameData.localCaptureLocation[1].setPlayerId(77);
		GameData.localCaptureLocation[1].setPlayerName("Rival");
		int before = GameData.captureAttackPoint;
		// The expected score comes from the same formula, using a DP of 400 for the rival set up
		// above.
		int score = Formula.getCaptureAttackScoreByDP(win, 400);
		CapturePvpResultHandler.instance.StartAnimation(win);
		// StartAnimation applies the score, log and spot changes at once, so they are checked
		// before any frames run.
		Assert.Equal(before + score, (int)GameData.captureAttackPoint);
		DataObject.UserBattleLog log = GameData.localUserBattleLogMap.Values.Single();
		Assert.True(log.getIsAttacker() && log.getIsWin() == win && log.getName() == "Rival" && log.getScore() == score);
		DataObject.UserCaptureLocation spot = GameData.localCaptureLocation[1];
		// On a win the spot passes to MyId with a reward time of 21600 and no attack wait. On a
		// loss it stays with 77, with reward time 0 and an attack wait of 3600.
		Assert.Equal((win ? MyId : 77, win ? 21600 : 0, win ? 0 : 3600), ((long)spot.getPlayerId(), (int)spot.getRewardTime(), (int)spot.getNextAttackTime()));
		Assert.Equal(win, spot.getNextResetTime() >= 1800);
		Engine.RunSeconds(1.5f);
		NoExceptions();
		Assert.True(CapturePvpResultHandler.instance.group.activeSelf);
	}

	[Fact]
	public void BossLevelUpCostsCoinsAndItsCapCostsTenDiamonds()
	{
		Scene();
		int level = GameData.captureBossLevel, cap = GameData.captureBossMaxLevel;
		long cost = Formula.getCaptureBossLevelupByCoin(level);
		// Five coins and two diamonds are meant to remain. If cost is 200, Give(205, 12) leaves 5
		// coins after the level-up and 2 diamonds after the 10-diamond cap raise.
		Give(cost + 5, 12);
		capture.teamHandler.UpgradeBossMaxLevelButton();
		PopupMessageHandler.instance.ActionMessageCallBack(true);
		Assert.Equal((cap + 10, 2), ((int)GameData.captureBossMaxLevel, (int)GameData.diamond));
		capture.teamHandler.LevelUpBossButton();
		Assert.Equal((level + 1, 5L), ((int)GameData.captureBossLevel, (long)GameData.coin));
		Engine.RunSeconds(0.5f);
		NoExceptions();
		// The label shows level over cap, for example "8 / 60" when level 7 and cap 50 each grow.
		Assert.Equal((level + 1) + " / " + (cap + 10), capture.teamHandler.bossBox.levelText.text);
	}

	[Fact]
	public void DefenderDetailLevelsUpAnUnlockedDefenderAndUnlocksTheNext()
	{
		Scene();
		DataObject.UserUnlockItem first = GameData.localCaptureDefenderMap[0], second = GameData.localCaptureDefenderMap[1];
		// defender 0 levels up for 100 coins, defender 1 unlocks for 300
		Give(400, 0);
		int level = first.getLevel();
		capture.defenderHandler.OpenButton();
		capture.defenderHandler.SelectedBoxButton(0);
		capture.defenderHandler.detailBox.LevelUpAndUnlockButton();
		// 400 − 100 = 300 coins remain after the level-up.
		Assert.Equal((level + 1, 300L), ((int)first.getLevel(), (long)GameData.coin));
		capture.defenderHandler.SelectedBoxButton(1);
		capture.defenderHandler.detailBox.LevelUpAndUnlockButton();
		// 300 − 300 = 0 coins remain after the unlock.
		Assert.Equal((true, 0L), (second.getHasUnlocked(), (long)GameData.coin));
		Engine.RunSeconds(0.5f);
		NoExceptions();
		Assert.True(capture.defenderHandler.boxes[1].infoGroup.activeSelf);
	}

	[Fact]
	public void TeamSelectConfirmAssignsThePickedDefenders()
	{
		Scene();
		// Defender 1 is unlocked so that it can be picked in the select screen.
		GameData.localCaptureDefenderMap[1].setHasUnlocked(true);
		capture.teamHandler.OpenButton();
		capture.teamHandler.boxes[0].SelectButton();
		CaptureViewTeamSelectHandler select = capture.teamHandler.selectHandler;
		select.SelectButton(0);
		select.SelectButton(1);
		select.ConfirmButton();
		Engine.RunSeconds(0.5f);
		NoExceptions();
		// Picking defender 0 and then defender 1 for slot 0 ends with 1 assigned, so the later
		// pick replaces the earlier one. The other three slots stay at −1.
		Assert.Equal(new[] { 1, -1, -1, -1 }, GameData.localCaptureDefenderTeamMap.Values.Select(t => (int)t.getAssignId()));
		Assert.False(select.gameObject.activeSelf);
		Assert.Equal("DP: " + GameData.TotalCaptureTeamDp, capture.teamHandler.totalDpText.text);
	}

	[Fact]
	public void RankSubmitsThePlayerAndShowsTheRanks()
	{
		Scene();
		Seed(201, "Top", 10, 500, 3);
		Seed(202, "Second", 20, 400, 3);
		// Sets the attack points to exactly 300, which is below the seeded 500 and 400, so the
		// player ranks third.
		GameData.AddCaptureAttackPoint(300 - GameData.captureAttackPoint);
		CaptureViewRankHandler rank = capture.rankHandler;
		rank.StartButton();
		RunUntil(() => !rank.loadingImage.gameObject.activeSelf);
		Engine.RunFrames(2);
		NoExceptions();
		Assert.Equal(new[] { "Top", "Second", StaticHelper.GetUserProfile().getUserDisplayName() }, rank.boxes.Take(3).Select(b => b.nameText.text));
		Assert.Equal((MyId, "300", "3"), ((long)rank.boxes[2].id, rank.boxes[2].attackText.text, rank.playerData.rankText.text));

		// Changing the icon updates both the saved profile and the sprite in the player's own rank
		// row.
		rank.ChangeCharacterIconButton(5);
		Assert.Equal(5, (int)GameData.localPlayerInfoMap[0].getUserIcon());
		Assert.Same(InterfaceManager.getCharacterIconSprite(5), rank.boxes[2].iconImage.sprite);

		// The server goes away after taking the entry and before the list is asked for: the
		// spinner stops and the buttons answer again.
		GameData.AddCaptureAttackPoint(1);
		// Submits the player again, now with 301 points.
		rank.PressedSubViewButton(0);
		using (HttpClient client = new HttpClient())
			for (int i = 0; i < 500 && !client.GetStringAsync(server.url + "/any/capturemapattacker_get.php").Result.Contains(",301,"); i++) Thread.Sleep(5);
		server.Stop();
		RunUntil(() => !rank.loadingImage.gameObject.activeSelf);
	}

	[Fact]
	public void BattleLogShowsTheEntriesAndClears()
	{
		Scene();
		CaptureViewBattleLogHandler log = capture.battleLogHandler;
		// Adds an attacker win worth 12 points from five minutes ago and a defender loss from two
		// minutes ago.
		log.AddBattleLog(GameData.localCaptureLocation[0], true, true, 12, UnbiasedTime.Instance.Now().AddMinutes(-5));
		log.AddBattleLog(GameData.localCaptureLocation[1], false, false, 0, UnbiasedTime.Instance.Now().AddMinutes(-2));
		Assert.True(log.tips.activeSelf);
		log.OpenButton();
		Assert.True(log.boxes[0].gameObject.activeSelf && log.boxes[1].gameObject.activeSelf && !log.boxes[2].gameObject.activeSelf);
		// The older 12-point entry appears in the second box, so the newer entry is listed first.
		Assert.Equal("+ 12", log.boxes[1].scoreText.text);
		// Opening the log clears its new-entry flag.
		Assert.False(log.HasNewLog());
		log.ClearBattleLogButton();
		Engine.RunSeconds(0.5f);
		NoExceptions();
		Assert.Empty(GameData.localUserBattleLogMap);
		Assert.False(log.boxes[0].gameObject.activeSelf);
		Assert.False(log.tips.activeSelf);
	}
}
