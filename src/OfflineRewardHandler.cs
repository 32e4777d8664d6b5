using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Turns the seconds spent away into what the car would have earned meanwhile: one shop robbery
/// per battle time, each with its enemies killed, at the current floor's rates.
/// </summary>
public class OfflineRewardHandler : MonoBehaviour {

	public static OfflineRewardHandler instance;

	/// <summary>
	/// Offline time counted per shop robbery.
	/// </summary>
	const int _secondsPerBattle = 60;

	/// <summary>
	/// Earnings stop after 4 hours away, when TimeManager's coin-full reminder fires.
	/// </summary>
	const int _maxOfflineSeconds = 4 * 3600;

	ObscuredLong _coin = 0;
	ObscuredInt _exp = 0;
	ObscuredInt _killed = 0;

	void Awake() {
		instance = this;
	}

	/// <summary>
	/// Login: shows the reward popup, whose close grants it and opens the daily reward view.
	/// With nothing earned the daily reward view opens at once, since it is what starts the game.
	/// </summary>
	public void StartButton(ObscuredInt in_seconds) {
		this.calculateReward(in_seconds);
		if ((long)this._coin > 0 || (int)this._exp > 0) {
			TreasureBoxRewardHandler.instance.OfflineReward(this._coin, this._exp, this._killed);
		} else {
			DailyRewardViewHandler.instance.OpenButton();
		}
	}

	/// <summary>
	/// Resume: pays the reward at once, with no popup and no daily reward view (whose close would
	/// restart the running game).
	/// </summary>
	public void GetRewardDirectly(int in_seconds) {
		this.calculateReward(in_seconds);
		Vector3 _position = TreasureBoxRewardHandler.instance.rewardPoint.position;
		if ((long)this._coin > 0) {
			VisualEffectManager.instance.BigCoinShopReward(true, _position, this._coin, InterfaceManager.instance.uiLayer6);
		}
		if ((int)this._exp > 0) {
			VisualEffectManager.instance.BigExpMoreReward(_position, this._exp, 8, InterfaceManager.instance.uiLayer6);
		}
	}

	void calculateReward(ObscuredInt in_seconds) {
		int _seconds = Mathf.Clamp((int)in_seconds, 0, _maxOfflineSeconds);
		int _battles = _seconds / _secondsPerBattle;
		this._killed = _battles * (int)Formula.getRandomNumberOfEnemy();
		// Shop and kill coins already hold the online coin bonus; the offline bonus is added on
		// top, floored like the other bonuses.
		long _total = _battles * (long)Formula.getFinishedShopTargetCoin() + (int)this._killed * (long)Formula.getKilledHumanTargetCoin();
		this._coin = _total + Mathf.FloorToInt(_total * (float)GameData.localOfflineCoinBonus);
		this._exp = _battles * (int)Formula.getKilledShopExp();
	}
}
