/*
 * Drives the capture team panel. It shows the boss level and DP, the summed DP of the assigned
 * defenders and the total of both. It spends coins to raise the boss level and diamonds to raise
 * its cap. Refresh reads GameData and Formula, rebuilds the 3D defender models in the team slots,
 * and animates each DP figure up from zero. Opening and closing also close the selection panel in
 * selectHandler, whose ConfirmButton saves the new team and then calls Refresh here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class CaptureViewTeamHandler : MonoBehaviour {

	public GameObject group;

	public Text totalDpText;
	public Text bossDpText;
	public CaptureViewTeamBoxData bossBox;
	public Text levelUpBossCoinText;
	public Text defenderDpText;
	/// <summary>
	/// Team slots, matched by position to the order of entries in
	/// GameData.localCaptureDefenderTeamMap; entries past the end of this list are not shown.
	/// </summary>
	public List<CaptureViewTeamBoxData> boxes = new List<CaptureViewTeamBoxData>();

	public CaptureViewTeamSelectHandler selectHandler;

	public Button upgradeMaxBossButton;
	public Button levelupBossButton;

	/// <summary>
	/// Closes the selection panel and refreshes before showing the panel. The scale is reset and
	/// any running tween cancelled, so every open plays the same punch animation.
	/// </summary>
	public void OpenButton(){
		SoundHandler.SelectButtonSound();
		selectHandler.CloseButton();
		Refresh();
		gameObject.SetActive(true);

		group.SetActive(true);
		group.transform.localScale = Vector3.one;
		LeanTween.cancel(group);
		LeanTween.scale(group, Vector3.one * 0.15f, 1f).setEase(LeanTweenType.punch);
	}
    
	public void Refresh(){
		// Each button is shown only while the level or the cap is below
		// Formula.maxCaptureBossLevel.
		upgradeMaxBossButton.gameObject.SetActive(Formula.maxCaptureBossLevel > GameData.captureBossMaxLevel);
		levelupBossButton.gameObject.SetActive(Formula.maxCaptureBossLevel > GameData.captureBossLevel);

		ObscuredInt bossDp = Formula.getCaptureBossDP(GameData.captureBossLevel);
		bossBox.levelText.text = GameData.captureBossLevel + " / " + GameData.captureBossMaxLevel;
		levelUpBossCoinText.text = new UnitValue(Formula.getCaptureBossLevelupByCoin(GameData.captureBossLevel)).value;

		// Cancelling first keeps two tweens from writing the same label. The text counts from 0 up
		// to the DP over 0.3 s, rounded up each frame.
		LeanTween.cancel(bossDpText.gameObject);
		LeanTween.value(bossDpText.gameObject, 0f, (float)bossDp, 0.3f).setOnUpdate((float _float)=>{
			bossDpText.text = "DP: " + Mathf.CeilToInt(_float).ToString();
		});
		ObscuredInt defenderDp = 0;
		ObscuredInt count = 0;

		// count advances for every team entry, including those past the last box, so slot i always
		// shows the i-th entry.
		foreach (UserUnlockItem data in GameData.localCaptureDefenderTeamMap.Values) {
			if(boxes.Count > count){
				if (data.getAssignId() != -1) {
					// A defender adds its level times its base DP, e.g. level 3 with base 20 adds
					// 60.
					defenderDp += GameData.localCaptureDefenderMap [data.getAssignId()].getLevel() * GameDatabase.captureDefenderMap [data.getAssignId()].getBaseDp();

					// The model is rebuilt only when the slot's assigned defender changed, so
					// refreshing with the same team keeps the existing instances.
					if(boxes[count].modelId != data.getAssignId()){
						if(boxes[count].model != null){
							Destroy(boxes[count].model);
						}
						boxes[count].model = Instantiate(Resources.Load("Prefabs/Character/Enemy/defender_" + data.getAssignId())) as GameObject;
						boxes[count].model.transform.SetParent(boxes[count].modelGroup);
						boxes[count].model.transform.localPosition = Vector3.zero;
						boxes[count].model.transform.localScale = Vector3.one;
						boxes[count].model.transform.localEulerAngles = Vector3.zero;
						// Moves the model to the layer used by the team panel's 3D view.
						InterfaceManager.Change3DModelLayerMask(boxes[count].model, "UI3Dmodel_CaptureTeam");
						boxes[count].modelId = data.getAssignId();
					}
				} else {
					// An empty slot destroys its model and clears modelId, but only when a model
					// exists.
					if(boxes[count].model != null){
						boxes[count].modelId = -1;
						Destroy(boxes[count].model);
					}
				}
			}
			count++;
		}

		LeanTween.cancel(defenderDpText.gameObject);
		LeanTween.value(defenderDpText.gameObject, 0f, (float)defenderDp, 0.3f).setOnUpdate((float _float)=>{
			defenderDpText.text = "DP: " + Mathf.CeilToInt(_float).ToString();
		});

		// Boss DP plus defender DP, animated the same way as the other two labels.
		ObscuredInt totalDp = bossDp + defenderDp;
		LeanTween.cancel(totalDpText.gameObject);
		LeanTween.value(totalDpText.gameObject, 0f, (float)totalDp, 0.3f).setOnUpdate((float _float)=>{
			totalDpText.text = "DP: " + Mathf.CeilToInt(_float).ToString();
		});
	}

	/// <summary>
	/// Compares the level only with the stored cap. The cost comes from the level before the
	/// increment. Coins are taken from both the displayed and the saved amount, and then the shared
	/// coin display is redrawn.
	/// </summary>
	public void LevelUpBossButton(){
		if (GameData.captureBossMaxLevel > GameData.captureBossLevel) {
			ObscuredLong costCoin = Formula.getCaptureBossLevelupByCoin(GameData.captureBossLevel);

			if (GameData.HasEnoughCoin (costCoin)) {
				GameData.displayCoin -= costCoin;
				GameData.AddCoin(-costCoin);
				CaptureViewHandler.instance.RefreshCoinAndDiamond();

				GameData.AddCaptureBossLevel(1);
				Refresh();
				SoundHandler.UISmallLevelUpButton();
			} else {
				PopupMessageHandler.instance.PopupNotEnoughCoin ();
			}
		} else {
			// At the cap, a short message is shown and nothing is spent.
			PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5024]);
		}
	}


	/// <summary>
	/// Asks for confirmation with a diamond price label; UpgradeBossMaxLevel runs only when the
	/// player accepts.
	/// </summary>
	public void UpgradeBossMaxLevelButton(){
		PopupMessageHandler.instance.ActionMessage (GameLanguageManager.languageMap[5025], 
			GameLanguageManager.languageMap[1043],
			GameLanguageManager.languageMap[1044],
			UpgradeBossMaxLevel, 
			new PopupMessageHandler.ValueType[]{PopupMessageHandler.ValueType.Diamond}, 
			new ObscuredString[]{"10"});
	}

	/// <summary>
	/// While the cap is below Formula.maxCaptureBossLevel, spends 10 diamonds to raise it by 10 and
	/// logs the spend to analytics; otherwise it does nothing.
	/// </summary>
	void UpgradeBossMaxLevel(){

		if (Formula.maxCaptureBossLevel > GameData.captureBossMaxLevel) {

			ObscuredInt costDiamond = 10;

			if (GameData.HasEnoughDiamond (costDiamond)) {
				GameData.displayDiamond -= costDiamond;
				GameData.AddDiamond (-costDiamond);
				CaptureViewHandler.instance.RefreshCoinAndDiamond();

				GameData.AddCaptureBossMaxLevel (10);

				Refresh ();
				SoundHandler.SmallSuccessSound();
				UnityAnalyticsManager.UserUseDiamondDataEvent(UserUseDiamondDataEventType.Capture_UpgradeBoss);
			} else {
				PopupMessageHandler.instance.PopupNotEnoughDiamond();
			}
		}
	}



	/// <summary>
	/// Also closes the selection panel and stops the open animation before hiding.
	/// </summary>
	public void CloseButton(){
		SoundHandler.CloseButtonSound();
		selectHandler.CloseButton();
		LeanTween.cancel(group);
		gameObject.SetActive(false);
	}
}
