using UnityEngine;
using SA.Common.Pattern;

// Refreshes the player's leaderboard scores when the settings screen starts after login: if the
// player is signed in (Google Play on Android, Game Center on iOS), it submits the same three
// counters as SettingViewHandler's leaderboard button, without opening the board.
public class SettingViewRankHandler : MonoBehaviour
{
    private string _totalVisitedCitiesRankID = "YOUR_TOTAL_VISITED_CITIES_LEADERBOARD_ID";
    private string _maximumDamageRankID = "YOUR_MAXIMUM_DAMAGE_LEADERBOARD_ID";
    private string _totalKilledEnemiesRankID = "YOUR_TOTAL_KILLED_ENEMIES_LEADERBOARD_ID";

    public void LoginRefreshRanking()
    {
        long visitedCities = (long)GameData.getCountingData(CountingDataType.TotalVisitedCities);
        long maximumDamage = (long)GameData.getCountingData(CountingDataType.MaximunDamage);
        long killedEnemies = (long)GameData.getCountingData(CountingDataType.TotalKilledEnemies);

        if (Application.platform == RuntimePlatform.Android && GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            Singleton<GooglePlayManager>.Instance.SubmitScoreById(_totalVisitedCitiesRankID, visitedCities);
            Singleton<GooglePlayManager>.Instance.SubmitScoreById(_maximumDamageRankID, maximumDamage);
            Singleton<GooglePlayManager>.Instance.SubmitScoreById(_totalKilledEnemiesRankID, killedEnemies);
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer && GameCenterManager.IsPlayerAuthenticated)
        {
            GameCenterManager.ReportScore(visitedCities, _totalVisitedCitiesRankID);
            GameCenterManager.ReportScore(maximumDamage, _maximumDamageRankID);
            GameCenterManager.ReportScore(killedEnemies, _totalKilledEnemiesRankID);
        }
    }
}
