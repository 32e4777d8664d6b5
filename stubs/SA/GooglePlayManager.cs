// Stand-in for Stan's Assets' Android Native GooglePlayManager: Google Play Games leaderboards and
// achievements. Scores and unlocked achievements are kept in memory (SubmittedScores, Achievements)
// so a test can read what the game sent; nothing is sent while the player is not signed in, as the
// real plug-in does.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class GooglePlayResult {

	public GooglePlayResult(bool succeeded, string message) {
		IsSucceeded = succeeded;
		Message = message;
	}

	public bool IsSucceeded { get; private set; }
	public string Message { get; private set; }
}

public class GP_LeaderboardResult : GooglePlayResult {

	public GP_LeaderboardResult(string leaderboardId, bool succeeded, string message) : base(succeeded, message) {
		LeaderboardId = leaderboardId;
	}

	public string LeaderboardId { get; private set; }
}

public enum GPAchievementType { TYPE_STANDARD }

public enum GPAchievementState { STATE_UNLOCKED }

public class GPAchievement {

	public GPAchievement(string id) {
		Id = id;
		Name = id;
		Description = string.Empty;
	}

	public string Id { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
	public GPAchievementType Type { get; private set; }
	public GPAchievementState State { get; internal set; }
	public int CurrentSteps { get; private set; }
	public int TotalSteps { get; private set; }
}

public class GooglePlayManager : Singleton<GooglePlayManager> {

	public static event Action<GP_LeaderboardResult> ActionScoreSubmited = delegate { };
	public static event Action<GooglePlayResult> ActionAchievementsLoaded = delegate { };

	// What the game sent: (leaderboard id, score) in order, and the achievements it unlocked.
	public static readonly List<KeyValuePair<string, long>> SubmittedScores = new List<KeyValuePair<string, long>>();
	private static readonly List<GPAchievement> achievements = new List<GPAchievement>();

	// How many times the game opened Google's leaderboard and achievement screens.
	public static int LeaderBoardsUIShown;
	public static int AchievementsUIShown;

	private static bool IsConnected {
		get { return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED; }
	}

	public List<GPAchievement> Achievements { get { return achievements; } }

	public void SubmitScoreById(string leaderboardId, long score) {
		if (!IsConnected) {
			ActionScoreSubmited(new GP_LeaderboardResult(leaderboardId, false, "Player is not connected"));
			return;
		}
		SubmittedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		ActionScoreSubmited(new GP_LeaderboardResult(leaderboardId, true, "Score submitted"));
	}

	public void UnlockAchievementById(string achievementId) {
		if (!IsConnected) {
			return;
		}
		GPAchievement a = achievements.Find(x => x.Id == achievementId);
		if (a == null) {
			a = new GPAchievement(achievementId);
			achievements.Add(a);
		}
		a.State = GPAchievementState.STATE_UNLOCKED;
	}

	// The list comes back on the next frame, as the plug-in answers later.
	public void LoadAchievements() {
		GooglePlayResult result = IsConnected
			? new GooglePlayResult(true, "Achievements loaded")
			: new GooglePlayResult(false, "Player is not connected");
		PluginStandInCallbacks.NextFrame(() => ActionAchievementsLoaded(result));
	}

	public void ShowLeaderBoardsUI() {
		LeaderBoardsUIShown++;
	}

	public void ShowAchievementsUI() {
		AchievementsUIShown++;
	}
}
