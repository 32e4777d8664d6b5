/*
 * Shows and hides two separate loading overlays, a main one and a connecting one, each with an
 * animated character and a localized text whose trailing dots cycle. Each Enable call shows its
 * group, plays the character animation and starts a looping tween that rewrites the text; the
 * matching Disable call stops the animator, cancels the tween and hides the group.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class LoadingViewHandler : MonoBehaviour {
	public static LoadingViewHandler instance;

	public GameObject loadingGroup;
	public Text mainLoadingText;
	public Animator characterLoadingImage;

	public GameObject connectingLoadingGroup;
	public Text connectingLoadingText;
	public Animator connectingCharacterLoadingImage;

	void Awake(){
		instance = this;
	}

	public void EnableLoading(){
		loadingGroup.SetActive (true);

		characterLoadingImage.Play ("Loading_character");

		// Holds the last dot count shown, so the text is only rewritten when the floored tween
		// value changes, not on every frame.
		ObscuredInt _tempIndex = -1;
		// Cancelling first stops repeated Enable calls from stacking several tweens on the same
		// text.
		LeanTween.cancel (mainLoadingText.gameObject);
		// Tweens from 0 to 3 over one second and ping-pongs, so the floor steps 0, 1, 2 and back;
		// a value of exactly 3 matches no case and leaves the text as it is.
		LeanTween.value (mainLoadingText.gameObject, 0f, 3f, 1f).setOnUpdate ((float in_float) => {
			ObscuredInt _new = Mathf.FloorToInt (in_float);
			if (_new != _tempIndex) {
				switch (_new) {
					case 0:
						mainLoadingText.text = GameLanguageManager.languageMap[1051] + " .";
						break;
					case 1:
						mainLoadingText.text = GameLanguageManager.languageMap[1051] + " ..";
						break;
					case 2:
						mainLoadingText.text = GameLanguageManager.languageMap[1051] + " ...";
						break;
				}

				_tempIndex = _new;
			}
		}).setLoopPingPong ();
	}

	public void DisableLoading(){
		characterLoadingImage.Stop ();
		LeanTween.cancel (mainLoadingText.gameObject);
		loadingGroup.SetActive (false);
	}

	public void EnableConnectingLoading(){
		connectingLoadingGroup.SetActive (true);

		connectingCharacterLoadingImage.Play ("Loading_character");

		ObscuredInt _tempIndex = -1;
		LeanTween.cancel (connectingLoadingText.gameObject);
		LeanTween.value (connectingLoadingText.gameObject, 0f, 3f, 1f).setOnUpdate ((float in_float) => {
			ObscuredInt _new = Mathf.FloorToInt (in_float);
			if (_new != _tempIndex) {
				switch (_new) {
					case 0:
						connectingLoadingText.text = GameLanguageManager.languageMap[1051] + " .";
						break;
					case 1:
						connectingLoadingText.text = GameLanguageManager.languageMap[1051] + " ..";
						break;
					case 2:
						connectingLoadingText.text = GameLanguageManager.languageMap[1051] + " ...";
						break;
				}

				_tempIndex = _new;
			}
		}).setLoopPingPong ();
	}

	public void DisableConnectingLoading(){
		connectingCharacterLoadingImage.Stop ();
		LeanTween.cancel (connectingLoadingText.gameObject);
		connectingLoadingGroup.SetActive (false);
	}
}
