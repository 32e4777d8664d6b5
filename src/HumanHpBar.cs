/*
 * Keeps a floating health bar above a human's head and animates its fill, showing it only while
 * the battle manager is in a battle status or in CaptureMap_PvpEmemy mode. RefreshHpBar moves and
 * shows the bar, then tweens the fill over 0.3 s. When the tween ends outside a battle status, it
 * asks for the bar to be hidden. Update makes the visible bar follow the head, and in Competition
 * mode it hides the bar once battle ends. The DisableHpBar flag chooses between a forced hide and
 * a hide that depends on the game mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class HumanHpBar : MonoBehaviour {
	public HumanController human;
	public Image hpBar;
	public GameObject hpBarGroup;
	public Text nameText;

	private void Update () {
		if (hpBarGroup.activeSelf) {
			// Anchors the group 0.3 world units above the head node every frame, so the bar tracks
			// movement while it is shown.
			hpBarGroup.transform.position = human.getHeadNodePosition () + Vector3.up * 0.3f;
			hpBarGroup.transform.localPosition = Formula.FixVector3ZPosition (hpBarGroup.transform.localPosition, 0f);
		
			if (BattleManager.instance.gameMode == GameModeStatus.Competition) {
				if (BattleManager.instance.status != BattleManager.Status.StartBattle && BattleManager.instance.status != BattleManager.Status.StartBossBattle && BattleManager.instance.status != BattleManager.Status.StartPoliceBattle) {
					DisableHpBar ();
				}
			}
		}
	}

	public void RefreshHpBar (ObscuredDouble in_value) {
		if (BattleManager.instance.status == BattleManager.Status.StartBattle || BattleManager.instance.status == BattleManager.Status.StartBossBattle || BattleManager.instance.status == BattleManager.Status.StartPoliceBattle || BattleManager.instance.gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
			hpBarGroup.transform.position = human.getHeadNodePosition () + Vector3.up * 0.3f;
			hpBarGroup.transform.localPosition = Formula.FixVector3ZPosition (hpBarGroup.transform.localPosition, 0f);
		
			hpBarGroup.SetActive (true);

			// Cancelling first stops overlapping refreshes from fighting over fillAmount, and the
			// new tween starts from whatever fill is currently displayed.
			LeanTween.cancel(hpBar.gameObject);
			LeanTween.value (hpBar.gameObject, hpBar.fillAmount, (float)in_value, 0.3f).setOnUpdate ((float in_float) => {
				hpBar.fillAmount = in_float;
			}).setOnComplete (()=>{
				// In CaptureMap_PvpEmemy outside battle, this hide takes effect only if the
				// human's object is inactive.
				if (BattleManager.instance.status != BattleManager.Status.StartBattle && BattleManager.instance.status != BattleManager.Status.StartBossBattle && BattleManager.instance.status != BattleManager.Status.StartPoliceBattle) {
					DisableHpBar ();
				}
			});
		}
	}

	/// <summary>
	/// True always hides the bar. False hides it in Competition, or in CaptureMap_PvpEmemy only
	/// when the human is inactive, and otherwise leaves it shown.
	/// </summary>
	public void DisableHpBar(ObscuredBool in_bool) {
		if (!in_bool) {
			if (BattleManager.instance.gameMode == GameModeStatus.Competition) {
				LeanTween.cancel(hpBarGroup.gameObject);
				hpBarGroup.SetActive(false);
			} else if(BattleManager.instance.gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
				if(human.gameObject.activeSelf == false)
				{
					LeanTween.cancel(hpBarGroup.gameObject);
					hpBarGroup.SetActive(false);
				}
			}
		} else {
			LeanTween.cancel(hpBarGroup.gameObject);
			hpBarGroup.SetActive(false);
		}
	}

	/// <summary>
	/// Conditional hide, so the game-mode rules of the flagged overload apply.
	/// </summary>
	public void DisableHpBar() {
		DisableHpBar(false);
	}
}
