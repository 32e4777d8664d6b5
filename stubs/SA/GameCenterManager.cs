// Stand-in for Stan's Assets' iOS Native GameCenterManager: Game Center sign-in, leaderboards and
// achievements. Init signs in at once. Scores and achievement progress are kept in memory
// (ReportedScores, Achievements) so a test can read what the game sent; nothing is sent while the
// player is not signed in.
using System;
using System.Collections.Generic;
using SA.Common.Models;

public class GK_LeaderboardResult : Result {

	public GK_LeaderboardResult(string leaderboardId) {
		LeaderboardId = leaderboardId;
	}

	public GK_LeaderboardResult(string leaderboardId, Error error) : base(error) {
		LeaderboardId = leaderboardId;
	}

	public string LeaderboardId { get; private set; }
}

public class GK_AchievementTemplate {

	public GK_AchievementTemplate(string id) {
		Id = id;
	}

	public string Id { get; private set; }
	// Percent complete as the game reported it; Game Center never lowers it.
	public float Progress { get; internal set; }
}

public static class GameCenterManager {

	public static event Action<Result> OnAuthFinished = delegate { };
	public static event Action<GK_LeaderboardResult> OnScoreSubmitted = delegate { };
	public static event Action<Result> OnAchievementsLoaded = delegate { };

	// Test control: a test may set it back to false to sign the player out.
	public static bool IsPlayerAuthenticated { get; set; }

	// What the game sent: (leaderboard id, score) in order.
	public static readonly List<KeyValuePair<string, long>> ReportedScores = new List<KeyValuePair<string, long>>();
	private static readonly List<GK_AchievementTemplate> achievements = new List<GK_AchievementTemplate>();

	// How many times the game opened Game Center's leaderboard and achievement screens.
	public static int LeaderboardsShown;
	public static int AchievementsShown;

	public static List<GK_AchievementTemplate> Achievements { get { return achievements; } }

	public static void Init() {
		if (IsPlayerAuthenticated) {
			return;
		}
		IsPlayerAuthenticated = true;
		OnAuthFinished(new Result());
	}

	public static void ReportScore(long score, string leaderboardId) {
		if (!IsPlayerAuthenticated) {
			OnScoreSubmitted(new GK_LeaderboardResult(leaderboardId, new Error(0, "Player is not authenticated")));
			return;
		}
		ReportedScores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		OnScoreSubmitted(new GK_LeaderboardResult(leaderboardId));
	}

	public static void SubmitAchievement(float percent, string achievementId, bool isCompleteNotification) {
		if (!IsPlayerAuthenticated) {
			return;
		}
		GK_AchievementTemplate a = achievements.Find(x => x.Id == achievementId);
		if (a == null) {
			a = new GK_AchievementTemplate(achievementId);
			achievements.Add(a);
		}
		a.Progress = Math.Max(a.Progress, percent);
	}

	// The list comes back on the next frame, as the plug-in answers later.
	public static void LoadAchievements() {
		Result result = IsPlayerAuthenticated ? new Result() : new Result(new Error(0, "Player is not authenticated"));
		PluginStandInCallbacks.NextFrame(() => OnAchievementsLoaded(result));
	}

	public static void ShowLeaderboards() {
		LeaderboardsShown++;
	}

	public static void ShowAchievements() {
		AchievementsShown++;
	}
}
