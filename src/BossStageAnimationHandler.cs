/*
 * Plays a boss-stage banner as one chain of LeanTween callbacks. The frame opens, then a stage
 * title and a boss name each shrink in from font size 200 with a camera shake and a sound. Finally
 * the frame closes while the canvas fades. Each step starts in the previous tween's completion
 * callback, so the order is fixed. Only the last callback hides the group and calls
 * BattleManager.EndBossBattleAnimation, so the battle waits on the whole chain.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossStageAnimationHandler : MonoBehaviour {
	/// <summary>
	/// Set in Awake; callers reach the banner through this static reference.
	/// </summary>
	public static BossStageAnimationHandler instance;
	
	public CanvasGroup				canvasGroup;
	public GameObject				group;
	public Image					frame;
	
	public Text						bossStageText;
	public Text						bossNameText;
	
	public GameObject fireEffect;
	
	private void Awake () {
		instance = this; 
	}
	
	public void StartAnimation (string in_name) {
		// Fire, alpha, frame height and both texts are reset so a repeated run starts from the
		// same empty state.
		fireEffect.gameObject.SetActive (false);
		
		canvasGroup.alpha = 1f;
		frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x , 0f);
		frame.gameObject.SetActive (true);
		
		bossStageText.gameObject.SetActive (false);
		bossNameText.gameObject.SetActive (false);
		
		bossStageText.text = string.Empty;
		bossNameText.text = string.Empty;
		
		group.SetActive (true);
		
		LeanTween.value(frame.gameObject, 0f, 150f, 0.8f).setEase(LeanTweenType.easeOutElastic).setOnUpdate((float in_float) => {
			frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x , in_float);
		}).setOnComplete (() => {
			
			bossStageText.text = GameLanguageManager.languageMap [2006];
			
			//Boss
			bossStageText.fontSize = 200;
			LeanTween.value(bossStageText.gameObject, 200f, 32f, 0.15f).setDelay (0.3f).setOnUpdate((float in_float) => {
				// The text is switched on inside the update callback, so it stays hidden through
				// the 0.3-second delay and first appears at large size.
				bossStageText.gameObject.SetActive (true);
				bossStageText.fontSize = Mathf.FloorToInt(in_float);
			}).setOnComplete (() => {
				
				fireEffect.gameObject.SetActive (true);
				
				SmoothCamera.instance.BrokenShakeCamera ();
				SoundHandler.Play("TalentFire", 1.5f);
				
				// In game modes other than these two, the name stays the empty string set at the
				// start.
				if (BattleManager.instance.gameMode == GameModeStatus.NormalMap) {
					bossNameText.text = in_name;
				} else if (BattleManager.instance.gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
					bossNameText.text = GameLanguageManager.languageMap [1091];
				}
				
				bossNameText.fontSize = 200; 
				LeanTween.value(bossNameText.gameObject, 200f, 24f, 0.15f).setDelay (0.3f).setOnUpdate((float in_float) => {
					bossNameText.gameObject.SetActive (true);
					bossNameText.fontSize = Mathf.FloorToInt(in_float);
				}).setOnComplete (() => {
					
					SmoothCamera.instance.BrokenShakeCamera ();
					SoundHandler.Play("TalentFire", 1.5f);
					
					//Out
					LeanTween.value(frame.gameObject, 150f, 0f, 0.3f).setDelay(1f).setOnUpdate((float in_float) => {
						frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x , in_float);
					}).setOnComplete (() => {
						group.SetActive (false);
						BattleManager.instance.EndBossBattleAnimation ();
						SoundHandler.BossStageBackgroundMusic();
						
						fireEffect.gameObject.SetActive (false);
					});
					
					// The fade starts 0.8 seconds in and ends at 1.1, before the frame collapse
					// ends at 1.3 seconds.
					LeanTween.alphaCanvas (canvasGroup, 0f, 0.3f).setDelay (0.8f);
					
				});
			});
			
		});
	} 
}
