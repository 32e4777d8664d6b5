/*
 * Shows the result of a capture-map PvP battle and applies it in the same call. The score is
 * worked out from the win flag and the defender's defense power, then added to the player's attack
 * points and logged. The attacked location is updated before the panel animates in. _isDone blocks
 * a second start and the close button until the opening animation finishes, and closing returns to
 * the normal map.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CapturePvpResultHandler : MonoBehaviour {
	public static CapturePvpResultHandler instance;
	
	public CanvasGroup				canvasGroup;
	public GameObject				group;
	public Image					frame;
	
	public GameObject				winGroup;
	public GameObject				loseGroup;
	
	public Image					playerIcon;
	public Text						playerName;
	public Text						playerLevel;
	
	public Image					enemyIcon;
	public Text						enemyName;
	public Text						enemyLevel;
	
	public Text						vsText;

	public Text						rewardText;

	private bool					_isDone = true;

	private void Awake () {
		instance = this; 
	}

	public void StartAnimation (ObscuredBool in_isWin) {
		if (_isDone) {
			_isDone = false;
			
			// Alpha starts at 0 so the contents stay hidden while the frame grows.
			canvasGroup.alpha = 0f;
			frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x , 0f);
			winGroup.gameObject.SetActive (in_isWin);
			loseGroup.gameObject.SetActive (!in_isWin);
			
			playerIcon.sprite = InterfaceManager.getCharacterIconSprite (GameData.localPlayerInfoMap[0].getUserIcon ());
			playerName.text = StaticHelper.GetUserProfile().getUserDisplayName();
			playerLevel.text = "Lv. " + GameData.level;

			enemyIcon.sprite = InterfaceManager.getCharacterIconSprite (GameData.capturePvpLocationData.playerIcon);
			enemyName.text = GameData.capturePvpLocationData.playerName;
			enemyLevel.text = "Lv. " + GameData.capturePvpLocationData.level;

			ObscuredInt _value = Formula.getCaptureAttackScoreByDP (in_isWin, GameData.capturePvpLocationData.defensePower);
			rewardText.text = Formula.IntToScoreFormatString(_value);
			GameData.AddCaptureAttackPoint (_value);

			Debug.Log ("PvpScore: " + _value);

			CaptureViewHandler.instance.battleLogHandler.AddBattleLog (GameData.localCaptureLocation [GameData.capturePvpLocationData.id], true, in_isWin, _value);

			if(in_isWin){
				SoundHandler.PvpWinSound ();
				// A win copies the player's data onto the location and sets its reset time from
				// the player's total capture team defense power, plus a new reward time.
				CaptureViewHandler.instance.CopyPlayerDataToUserCaptureLocation (GameData.localCaptureLocation[GameData.capturePvpLocationData.id]);
				GameData.localCaptureLocation[GameData.capturePvpLocationData.id].setNextResetTime(Formula.getCaptureLocationPlayerResetTime(GameData.TotalCaptureTeamDp)); 			
				GameData.localCaptureLocation[GameData.capturePvpLocationData.id].setRewardTime(Formula.getCaptureRewardTime());
				CaptureViewHandler.instance.Refresh (true);
			}else{
				SoundHandler.PvpLoseSound ();
				// A loss only sets when the location can be attacked next.
				GameData.localCaptureLocation[GameData.capturePvpLocationData.id].setNextAttackTime(Formula.getCaptureAttackTime());
				CaptureViewHandler.instance.Refresh (true);
			}

			group.SetActive (true);

			LeanTween.value(frame.gameObject, 0f, 400, 0.8f).setEase(LeanTweenType.easeOutElastic).setOnUpdate((float in_float) => {
				frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x , in_float);
			}).setOnComplete (() => {
				if(in_isWin){
					VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.BigSuccess, vsText.transform.position);
				}
				
				// _isDone turns true only after the fade-in, about 1.3 seconds after the start.
				LeanTween.alphaCanvas (canvasGroup, 1f, 0.5f).setOnComplete (() => {
					_isDone = true;
				});
			});
		}
	}

	public void CloseButton () {
		// Ignored during the opening animation.
		if (_isDone) {
			group.SetActive (false);

			GameController.instance.SwitchBackToNormalMap ();
		}
	}
}
