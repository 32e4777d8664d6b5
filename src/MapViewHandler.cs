/*
 * Drives the map panel: opening refreshes the reward preview and grows the frame to 750 units,
 * closing shrinks the frame and then hides the group, and the reset button grants the previewed
 * reward before sending the player back to the first city.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class MapViewHandler : MonoBehaviour {
	public static MapViewHandler instance;

	public GameObject group;
	public Image frame;

	public Text specialPointReward;

	public Button resetButton;

	void Awake () {
		instance = this;
	}

	private void Refresh(){
		// Reward preview is what ResetButton grants: currentFloor * level.
		ObscuredInt _specialPointPreReward = GameData.currentFloor * GameData.level;

		// For example, floor 4 at level 5 shows 20.
		specialPointReward.text = _specialPointPreReward.ToString ();
	}

	public void ResetButton(){
		// Granted amount is currentFloor * level, as Refresh previews it.
		VisualEffectManager.instance.BigSpecialPointReward (true, resetButton.transform.position, GameData.currentFloor  * GameData.level);

		NextDayAnimationHandler.instance.BackToFirstCityButton ();
	}

	public void OpenMenuButton(){
		if (!group.activeSelf) {
			Refresh ();

			// When another top UI is already open, the frame snaps to full height with no camera
			// move; otherwise the camera opens and the frame grows over 0.1 seconds.
			if (InterfaceManager.instance.IsOpenedTopUI ()) {
				group.SetActive (true);
				frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x, 750f);
			} else {
				LeanTween.cancel (frame.gameObject);
				group.SetActive (true);
				SmoothCamera.instance.OpenMenu (0.5f);
				LeanTween.value (frame.gameObject, 0, 750f, 0.1f).setOnUpdate ((float in_float) => {
					frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x, in_float);
				});
			}
		}

		InterfaceManager.instance.CloseTopUIInterface (TopUIViewType.Map);
	}

	public void CloseMenuButton(){
		if (group.activeSelf) {		
			LeanTween.cancel (frame.gameObject);
			SmoothCamera.instance.CloseMenu (0.5f);

			LeanTween.value (frame.gameObject, 750f, 0f, 0.1f).setOnUpdate ((float in_float) => {
				frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x, in_float);
			}).setOnComplete (()=>{
				// Hiding waits for the shrink to finish, so the animation stays visible.
				group.SetActive (false);
			});
		}
	}
}
