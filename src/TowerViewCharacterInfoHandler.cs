/*
 * Fills a player stats panel with the profile name, combat figures from
 * BattleManager.instance.player, and lifetime counters read through GameData.getCountingData.
 * StartButton starts a looping spin of the character model, calls Refresh and plays a punch-scale
 * opening; CloseButton stops the spin and hides the panel. Large totals are formatted through
 * UnitValue's value, while rates are printed raw with a percent sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerViewCharacterInfoHandler : MonoBehaviour
{
		public GameObject group;
		public HumanBodyNode humanBody;
		public Text nameText;
		public Text attackText;
		public Text defenseText;
		public Text talentDamageText;
		public Text criticalRateText;
		public Text criticalDamageText;
		public Text dodgeRateText;

		public Text highestCityText;
		public Text currentCityText;
		public Text maxDamageText;
		public Text totalKilledEnemiesText;
		public Text totalShopRobberyText;
		public Text totalGainTreasureBoxesText;
		public Text totalVisitedCitiesText;

		public Text stockRevenueText;
		public Text sicBoRevenueText;
		public Text slotMachineRevenueText;
		public Text shopRevenueText;


		void Refresh ()
		{
				nameText.text = StaticHelper.GetUserProfile ().getUserDisplayName ();
				// The equipment models are rebuilt so the spinning model matches the currently
				// equipped gear.
				humanBody.RefreshEquipmentAllModel ();
				attackText.text = GameLanguageManager.languageMap [3001] + ": " + 
						new UnitValue (BattleManager.instance.player.currentAttack).value;
				defenseText.text = GameLanguageManager.languageMap [3002] + ": " + 
						new UnitValue (BattleManager.instance.player.currentDefense).value;
				talentDamageText.text = GameLanguageManager.languageMap [3003] + ": " + 
						new UnitValue (BattleManager.instance.player.currentTalentDamage).value;
				criticalRateText.text = GameLanguageManager.languageMap [6005] + ": " + BattleManager.instance.player.currentCriticalRate + " %";
				// The displayed critical damage is 100 plus the stored value, e.g. a stored 50
				// shows "150 %".
				criticalDamageText.text = GameLanguageManager.languageMap [6006] + ": " + (100 + (int)BattleManager.instance.player.currentCriticalDamage) + " %";
				dodgeRateText.text = GameLanguageManager.languageMap [6004] + ": " + BattleManager.instance.player.currentDodgeRate + " %";

				highestCityText.text = GameLanguageManager.languageMap [2028] + ": " + GameData.getCountingData (CountingDataType.HighestCityLevel).ToString ();
				// Unlike the other lines, the current city comes straight from
				// GameData.currentFloor rather than a counting-data entry.
				currentCityText.text = GameLanguageManager.languageMap [2029] + ": " + GameData.currentFloor.ToString ();
				maxDamageText.text = GameLanguageManager.languageMap [2030] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.MaximunDamage)).value;
				totalKilledEnemiesText.text = GameLanguageManager.languageMap [2031] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.TotalKilledEnemies)).value;
				totalShopRobberyText.text = GameLanguageManager.languageMap [2032] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.TotalShopRobbery)).value;
				totalGainTreasureBoxesText.text = GameLanguageManager.languageMap [2033] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.TotalGainTreasureBoxes)).value;
				totalVisitedCitiesText.text = GameLanguageManager.languageMap [2034] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.TotalVisitedCities)).value;

				stockRevenueText.text = GameLanguageManager.languageMap [2035] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.StockRevenue)).value;
				sicBoRevenueText.text = GameLanguageManager.languageMap [2036] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.SicBoGameRevenue)).value;
				slotMachineRevenueText.text = GameLanguageManager.languageMap [2037] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.SlotMachineRevenue)).value;
				shopRevenueText.text = GameLanguageManager.languageMap [2038] + ": " + new UnitValue (GameData.getCountingData (CountingDataType.ShopRevenus)).value;
		}

		public void StartButton ()
		{
				SoundHandler.SelectButtonSound ();
				// Rotation is reset so each opening starts the spin from angle zero.
				humanBody.transform.eulerAngles = Vector3.zero;
				// Cancelling first keeps a second opening from stacking two rotation tweens on the
				// model.
				LeanTween.cancel (humanBody.gameObject);
				// Tweens the y angle from 0 to 360 over 8 seconds; setLoopClamp restarts at 0 each
				// cycle, giving one full turn every 8 seconds.
				LeanTween.value (humanBody.gameObject, 0f, 360f, 8f).setOnUpdate ((float in_float) => {
						humanBody.transform.localEulerAngles = new Vector3 (0f, in_float, 0f);
				}
				).setLoopClamp ();
				Refresh ();
				gameObject.SetActive (true);
				group.SetActive (true);
				LeanTween.cancel (group);
				group.transform.localScale = Vector3.one;
				LeanTween.scale (group, Vector3.one * 0.2f, 1f).setEase (LeanTweenType.punch);
		}

		public void CloseButton ()
		{
				SoundHandler.CloseButtonSound ();
				// The endless rotation tween is stopped here, since nothing else ends it.
				LeanTween.cancel (humanBody.gameObject);
				group.SetActive (false);
				gameObject.SetActive (false);
		}
}
