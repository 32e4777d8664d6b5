/*
 * Shows two kinds of popup through a single scene instance: a modal box held in actionMessage, and
 * a short banner that opens, shows text and closes itself. Each of the three ActionMessage
 * overloads plays a sound, fills the box, restarts its scale animation and shows or hides value
 * icons. ActionMessageCallBack later runs the stored action and hides the box. The rating and
 * PopupNotEnough methods pass localized text from GameLanguageManager.languageMap into these two
 * paths.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMessageHandler : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so other code reaches whichever handler awoke last.
	/// </summary>
	public static PopupMessageHandler instance;

	public enum ValueType{
		Coin,
		Diamond,
		SpecialPoint
	}

	public GameObject miniGroup;
	public Image frame;
	public CanvasGroup canvasGroup;

	public Text messageText;


	public PopupMessageBoxData actionMessage;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Two-button box that also lists cost or reward icons. in_values is read at the same indices
	/// as in_types, so it needs at least as many entries.
	/// </summary>
	public void ActionMessage(CodeStage.AntiCheat.ObscuredTypes.ObscuredString in_contant,
	                          CodeStage.AntiCheat.ObscuredTypes.ObscuredString in_yesButton,
	                          CodeStage.AntiCheat.ObscuredTypes.ObscuredString in_noButton,
	                          System.Action in_action,
	                          ValueType[] in_types,
	                          CodeStage.AntiCheat.ObscuredTypes.ObscuredString[] in_values){
		
		SoundHandler.PopupMessageSound();
		actionMessage.confirmText.text = in_yesButton;
		actionMessage.cancelText.text = in_noButton;
		actionMessage.contant.text = in_contant;
		actionMessage.action = in_action;
		
		actionMessage.confirmButton.gameObject.SetActive(true);
		actionMessage.cancelButton.gameObject.SetActive(true);
		actionMessage.closeButton.gameObject.SetActive(false);
		
		// Cancelling the tween and resetting the scale first keeps an animation left from an
		// earlier popup from leaving the group shrunk when the new punch animation starts.
		LeanTween.cancel(actionMessage.group);
		actionMessage.group.transform.localScale = Vector3.one;
		
		actionMessage.gameObject.SetActive(true);
		actionMessage.group.SetActive(true);
		
		LeanTween.scale(actionMessage.group, Vector3.one*0.2f, 0.5f).setEase(LeanTweenType.punch);
		
		// Every icon is hidden before the branch, so a null in_types leaves none visible.
		actionMessage.singleValueImage.gameObject.SetActive(false);
		for (int i = 0; i < actionMessage.valueImage.Length; i++) {
			actionMessage.valueImage[i].gameObject.SetActive(false);
		}
		if(in_types != null){
			// A single type uses the larger single slot, and an empty array falls to the else
			// branch and shows nothing. For example, two types with three slots fill slots 0 and 1
			// and hide slot 2. Types beyond the slot count are ignored.
			if(in_types.Length == 1){
				actionMessage.singleValueImage.gameObject.SetActive(true);
				actionMessage.singleValueText.text = in_values[0];
				switch (in_types[0]) {
				case ValueType.Coin:
					actionMessage.singleValueImage.sprite = InterfaceManager.getCoinSprite();
					break;
				case ValueType.Diamond:
					actionMessage.singleValueImage.sprite = InterfaceManager.getDiamondSprite();
					break;
				case ValueType.SpecialPoint:
					actionMessage.singleValueImage.sprite = InterfaceManager.getSpecialPointSprite();
					break;
				}
			}
			else{
				for (int i = 0; i < actionMessage.valueImage.Length; i++) {
					if(in_types.Length > i){
						actionMessage.valueImage[i].gameObject.SetActive(true);
						actionMessage.valueText[i].text = in_values[i];
						switch (in_types[i]) {
						case ValueType.Coin:
							actionMessage.valueImage[i].sprite = InterfaceManager.getCoinSprite();
							break;
						case ValueType.Diamond:
							actionMessage.valueImage[i].sprite = InterfaceManager.getDiamondSprite();
							break;
						case ValueType.SpecialPoint:
							actionMessage.valueImage[i].sprite = InterfaceManager.getSpecialPointSprite();
							break;
						}
					}
					else{
						actionMessage.valueImage[i].gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// The same two-button box without value icons.
	/// </summary>
	public void ActionMessage(CodeStage.AntiCheat.ObscuredTypes.ObscuredString in_contant,
	                          CodeStage.AntiCheat.ObscuredTypes.ObscuredString in_yesButton,
	                          CodeStage.AntiCheat.ObscuredTypes.ObscuredString in_noButton,
	                          System.Action in_action){

		SoundHandler.PopupMessageSound();
		actionMessage.confirmText.text = in_yesButton;
		actionMessage.cancelText.text = in_noButton;
		actionMessage.contant.text = in_contant;
		actionMessage.action = in_action;
		
		actionMessage.confirmButton.gameObject.SetActive(true);
		actionMessage.cancelButton.gameObject.SetActive(true);
		actionMessage.closeButton.gameObject.SetActive(false);
		
		LeanTween.cancel(actionMessage.group);
		actionMessage.group.transform.localScale = Vector3.one;
		
		actionMessage.gameObject.SetActive(true);
		actionMessage.group.SetActive(true);
		
		LeanTween.scale(actionMessage.group, Vector3.one*0.2f, 0.5f).setEase(LeanTweenType.punch);
		
		actionMessage.singleValueImage.gameObject.SetActive(false);
		for (int i = 0; i < actionMessage.valueImage.Length; i++) {
			actionMessage.valueImage[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Close-only variant: confirm and cancel are hidden, and their labels keep whatever the last
	/// call set.
	/// </summary>
	public void ActionMessage(CodeStage.AntiCheat.ObscuredTypes.ObscuredString in_contant,
	                          System.Action in_action){
		
		SoundHandler.PopupMessageSound();
		actionMessage.contant.text = in_contant;
		actionMessage.action = in_action;
		
		actionMessage.confirmButton.gameObject.SetActive(false);
		actionMessage.cancelButton.gameObject.SetActive(false);
		actionMessage.closeButton.gameObject.SetActive(true);
		
		LeanTween.cancel(actionMessage.group);
		actionMessage.group.transform.localScale = Vector3.one;
		
		actionMessage.gameObject.SetActive(true);
		actionMessage.group.SetActive(true);
		
		LeanTween.scale(actionMessage.group, Vector3.one*0.2f, 0.5f).setEase(LeanTweenType.punch);
		actionMessage.singleValueImage.gameObject.SetActive(false);
		for (int i = 0; i < actionMessage.valueImage.Length; i++) {
			actionMessage.valueImage[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// true runs the stored action, if there is one, before hiding the box; false only hides it.
	/// The action stays stored until the next ActionMessage call replaces it.
	/// </summary>
	public void ActionMessageCallBack(bool in_bool){

		SoundHandler.SelectButtonSound();
		if(in_bool){
			if(actionMessage.action != null){
				actionMessage.action();
			}
		}
		actionMessage.gameObject.SetActive(false);
		actionMessage.group.SetActive(false);
	}

	/// <summary>
	/// Timeline: the frame grows from 0 to 100 high in 0.2 s. Then the text is set and faded in
	/// over 0.3 s, held for 1.5 s and faded out over 0.2 s. Finally the frame shrinks back to 0 in
	/// 0.1 s and miniGroup is hidden, about 2.3 s in all.
	/// </summary>
	public void PopupMiniMessage(CodeStage.AntiCheat.ObscuredTypes.ObscuredString in_text){
		SoundHandler.PopupMessageSound();
		// Alpha starts at 0, so text left from the previous message stays invisible until the
		// frame has opened and the new text is set.
		canvasGroup.alpha = 0f;
		frame.rectTransform.sizeDelta = new Vector2(2000f, 0f);
		miniGroup.SetActive(true);
		
		// A new call cancels any running sequence on both objects, so the banner restarts from a
		// closed frame instead of two sequences overlapping.
		LeanTween.cancel(frame.gameObject);
		LeanTween.cancel(canvasGroup.gameObject);
		LeanTween.value(frame.gameObject, 0f, 100f, 0.2f).setOnUpdate((float in_float) => {
			frame.rectTransform.sizeDelta = new Vector2(2000f , in_float);
		}).setOnComplete(() => {
			messageText.text = in_text;
			LeanTween.alphaCanvas(canvasGroup, 1f, 0.3f);
			LeanTween.alphaCanvas(canvasGroup, 0f, 0.2f).setDelay(1.5f).setOnComplete(() => {
				LeanTween.value(frame.gameObject, 100f, 0f, 0.1f).setOnUpdate((float in_float) => {
					frame.rectTransform.sizeDelta = new Vector2(2000f , in_float);
				}).setOnComplete(() => {
					miniGroup.SetActive(false);
				});
			});
		});
	}

	/// <summary>
	/// Confirming runs GoToRateOurApp, and the cancel button only closes the box.
	/// </summary>
	public void PopupRatingOurAppButton(){
		ActionMessage(GameLanguageManager.languageMap[5039],
		              GameLanguageManager.languageMap[1043],
		              GameLanguageManager.languageMap[1045],
		              GoToRateOurApp
		              );
	}
	void GoToRateOurApp(){
		// Opens a fixed store page URL through the platform.
		Application.OpenURL("market://details?id=com.example.citygame");
	}

	/// <summary>
	/// Each of these shows one localized line in the mini banner.
	/// </summary>
	public void PopupNotEnoughCoin(){
		SoundHandler.PopupMessageSound();
		PopupMiniMessage(GameLanguageManager.languageMap[5001]);
	}
	public void PopupNotEnoughDiamond(){
		SoundHandler.PopupMessageSound();
		PopupMiniMessage(GameLanguageManager.languageMap[5002]);
	}
	public void PopupNotEnoughAds(){
		SoundHandler.PopupMessageSound();
		PopupMiniMessage(GameLanguageManager.languageMap[5003]);
	}
	public void PopupNotEnoughSpecialPoint(){
		SoundHandler.PopupMessageSound();
		PopupMiniMessage(GameLanguageManager.languageMap[5004]);
	}
	public void PopupNotEnoughItem(){
		SoundHandler.PopupMessageSound();
		PopupMiniMessage(GameLanguageManager.languageMap[5006]);
	}
	public void PopupFloorLimited(){
		SoundHandler.PopupMessageSound();
		PopupMiniMessage(GameLanguageManager.languageMap[5007]);
	}
}
