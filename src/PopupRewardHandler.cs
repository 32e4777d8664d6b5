/*
 * Runs a treasure-box reward screen. StartButton rolls one equipment item and, unless bosses are
 * auto-called, builds three box models and animates them in. SelectButton opens the chosen box and
 * reveals the item, and CloseButton hides the screen and starts the boss animation. isDone gates
 * the flow: it turns false when the reveal starts and true only after the item has scaled in, so
 * StartButton and CloseButton do nothing mid-animation. _tempItem carries the rolled item from
 * StartButton to SelectButton.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopupRewardHandler : MonoBehaviour {

	public static PopupRewardHandler instance;

	public GameObject group;
	public List<Transform> treasurePoints = new List<Transform>();
	public List<Transform> treasureRotatePoints = new List<Transform>();
	public List<Button> selectButtons = new List<Button>();

	public Image frame;
	public Transform itemRotatePoint;
	public Transform item;

	public List<AnimatorHandler> itemBoxes = new List<AnimatorHandler>();

	public Image starsIcon;


	public CanvasGroup canvasGroup;

	private ObscuredBool isDone = true;

	private DataObject.UserItemEquipment _tempItem;

	public Image itemTypeImage;
	public Text itemTypeText;

	public Animator uiAnimator;

	static System.Action sv;

	void Awake(){
		instance = this;
	}

	public void StartButton(){
		// Ignored while a reveal is still running.
		if(isDone){
			// Auto mode skips the boxes. The item is rolled and counted, menu state is refreshed,
			// and CloseButton runs at once with isDone still true.
			if(GameData.isAutoCallBoss){
				InterfaceManager.instance.FinishedBoss(false);
				
				_tempItem = EquipmentGeneratorManager.RandomGeneratorEquipment();
				GameData.AddCountingData(CountingDataType.TotalGainTreasureBoxes, 1);
				
				if(MenuManager.instance.group.activeSelf){
					MenuManager.instance.RefreshScrollRect();
				}
				MenuManager.instance.SetupNewItemTips(_tempItem.getType());
				
				CloseButton();
			}
			else{
				_tempItem = null;
				_tempItem = EquipmentGeneratorManager.RandomGeneratorEquipment();
				GameData.AddCountingData(CountingDataType.TotalGainTreasureBoxes, 1);
				
				// Only the first three slots are rebuilt, and only slots that already hold a box.
				// Each gets a prefab picked by the rolled item's quality, so all three boxes show
				// the same quality.
				for (int i = 0; i < 3; i++) {
					if(itemBoxes[i] != null){
						Destroy(itemBoxes[i].gameObject);
						itemBoxes[i] = ((GameObject)Instantiate(Resources.Load("Prefabs/Equipment/TreasureBox/ItemBox_"+ _tempItem.getQuality()))).GetComponent<AnimatorHandler>();
						InterfaceManager.Change3DModelLayerMask(itemBoxes[i].gameObject, "UI3Dmodel_BossReward");
						itemBoxes[i].transform.SetParent(treasureRotatePoints[i]);
						itemBoxes[i].transform.localScale = Vector3.one;
						itemBoxes[i].transform.localPosition = Vector3.zero;
						itemBoxes[i].transform.localEulerAngles = new Vector3(0f, 180f, 0f);
					}
				}
				itemTypeImage.gameObject.SetActive(false);
				itemTypeText.gameObject.SetActive(false);
				
				MenuManager.instance.CloseMenuButton();
				
				starsIcon.gameObject.SetActive(false);
				//模型關閉
				LeanTween.cancel(gameObject);
				if(item != null){
					Destroy(item.gameObject);
				}
				itemRotatePoint.gameObject.SetActive(false);
				//關閉
				for (int i = 0; i < treasureRotatePoints.Count; i++) {
					treasureRotatePoints[i].localScale = Vector3.one;
					treasureRotatePoints[i].gameObject.SetActive(false);
					treasureRotatePoints[i].localPosition = treasurePoints[i].localPosition;
					itemBoxes[i].Play("idle");
				}
				for (int i = 0; i < selectButtons.Count; i++) {
					selectButtons[i].gameObject.SetActive(false);
				}
				InterfaceManager.instance.FinishedBoss(false);
				
				itemTypeImage.sprite = InterfaceManager.getEquipmentTypeIconSprite(_tempItem.getType(), _tempItem.getGunType());
				itemTypeText.text = InterfaceManager.getEquipmentTypeText(_tempItem.getType(), _tempItem.getGunType());
				starsIcon.sprite = InterfaceManager.getStarsIcon(_tempItem.getQuality());
				// The model is parented under itemRotatePoint, which stays hidden until
				// SelectButton opens a box.
				GameObject _equipmentModel = InterfaceManager.getEquipmentModel(_tempItem.getType(), _tempItem.getGunType(), _tempItem.getIndex(), "UI3Dmodel_BossReward");
				
				if(_equipmentModel){
					item = _equipmentModel.transform;
					item.SetParent(itemRotatePoint);
					item.localScale = Vector3.one * 1.5f;
					item.transform.localPosition = Vector3.zero;
					MeshFilter _mesh = _equipmentModel.GetComponent<MeshFilter>();
					if(_mesh){
						// Offsets the model by its negated mesh bounds center, so it turns about
						// that point rather than its pivot.
						item.transform.localPosition = -_mesh.mesh.bounds.center;
					}
				}
				
				isDone = false;
				
				canvasGroup.alpha = 0f;
				group.SetActive(true);
				frame.rectTransform.sizeDelta = new Vector2(2000f, 0f);
				
				// The frame grows to 400 high with an elastic ease over 0.5 s. Then the canvas
				// fades in and the boxes start spinning.
				LeanTween.value(frame.gameObject, 0f, 400f, 0.5f).setEase(LeanTweenType.easeOutElastic).setOnUpdate( (float in_float) => {
					frame.rectTransform.sizeDelta = new Vector2(2000f , in_float);
				}).setOnComplete( () => {
					uiAnimator.Play("bossReward");
					SoundHandler.PunchMessageSound();
					LeanTween.alphaCanvas(canvasGroup, 1f, 0.2f).setOnComplete( () => {
						for (int i = 0; i < treasureRotatePoints.Count; i++) {
							treasureRotatePoints[i].gameObject.SetActive(true);
							LeanTween.cancel(treasureRotatePoints[i].gameObject);
							// All closures share a for loop variable, so each lambda needs its own
							// copy to spin its own box.
							ObscuredInt _index = i;
							treasureRotatePoints[_index].eulerAngles = Vector3.zero;
							
							LeanTween.cancel(treasureRotatePoints[_index].gameObject);
							// One full turn every 8 s, looping until it is cancelled.
							LeanTween.value(treasureRotatePoints[_index].gameObject, 0f, 360f, 8f).setOnUpdate( (float in_float) => {
								treasureRotatePoints[_index].localEulerAngles = new Vector3(0f, in_float, 0f);
							}).setLoopClamp();
						}
						LeanTween.cancel(gameObject);
						// Moving the object to its current position works as a 1 s timer, and the
						// select buttons appear when it ends. Cancelling first drops any earlier
						// timer on this object.
						LeanTween.move(gameObject,transform.position,1f).setOnComplete( () => {
							for (int i = 0; i < selectButtons.Count; i++) {
								selectButtons[i].gameObject.SetActive(true);
							}
						});
					});
				});
			}
		}
	}
	/// <summary>
	/// in_index picks the box. The chosen box moves to treasurePoints[1], and the final effect uses
	/// selectButtons[1], so both lists need at least two entries.
	/// </summary>
	public void SelectButton(int in_index){
		SoundHandler.SelectTreasureBoxSound();
		VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.SmallSuccess, selectButtons[in_index].transform.position);
		//關閉按鈕
		for (int i = 0; i < selectButtons.Count; i++) {
			selectButtons[i].gameObject.SetActive(false);
		}

		//其他箱子關閉
		for(ObscuredInt i = 0; i < treasureRotatePoints.Count; i++){
			if(i != in_index){
				LeanTween.scale(treasureRotatePoints[i].gameObject, Vector3.zero, 0.3f).setEase(LeanTweenType.easeOutQuad).setOnComplete( () => {
				});
			}
		}
		LeanTween.cancel(gameObject);
		// A 0.3 s timer, as in StartButton, lets the other boxes shrink before the chosen one
		// moves.
		LeanTween.move(gameObject,transform.position,0.3f).setEase(LeanTweenType.easeInQuart).setOnComplete( () => {
			LeanTween.cancel(treasureRotatePoints[in_index].gameObject);
			LeanTween.rotateLocal(treasureRotatePoints[in_index].gameObject, Vector3.zero, 0.3f);
			LeanTween.move(treasureRotatePoints[in_index].gameObject, treasurePoints[1].position, 0.3f).setOnComplete( () => {
				treasureRotatePoints[in_index].localEulerAngles = Vector3.zero;
				itemBoxes[in_index].Play("open");
				MenuManager.instance.SetupNewItemTips(_tempItem.getType());
				
				itemRotatePoint.gameObject.SetActive(true);
				itemRotatePoint.eulerAngles = Vector3.zero;
				itemRotatePoint.localScale = Vector3.zero;
				
				LeanTween.delayedCall(0.5f,()=>DelayedCallOpenTreasureBoxSound());
				
				LeanTween.cancel(treasureRotatePoints[in_index].gameObject);
				// The box waits 2.6 s for its open animation, then shrinks over 0.5 s and is
				// hidden, while the item scales in at the same delay.
				LeanTween.scale(treasureRotatePoints[in_index].gameObject, Vector3.zero, 0.5f).setDelay(2.6f).setOnComplete(() => {
					SoundHandler.CollectItemSound();
					treasureRotatePoints[in_index].gameObject.SetActive(false);
				});
				
				LeanTween.cancel(itemRotatePoint.gameObject);
				// Only the completion of this tween sets isDone back to true, which re-enables
				// StartButton and CloseButton. That happens about 3.5 s after the click (0.3 + 0.3
				// + 2.6 + 0.3).
				LeanTween.scale(itemRotatePoint.gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeInOutElastic).setDelay(2.6f).setOnComplete( () => {
					isDone = true;
					starsIcon.gameObject.SetActive(true);
					itemRotatePoint.eulerAngles = Vector3.zero;
					itemTypeImage.gameObject.SetActive(true);
					itemTypeText.gameObject.SetActive(true);
					VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.BigSuccess, selectButtons[1].transform.position);
					
					LeanTween.cancel(itemRotatePoint.gameObject);
					LeanTween.value(itemRotatePoint.gameObject, 0f, 360f, 8f).setOnUpdate( (float in_float) => {
						itemRotatePoint.localEulerAngles = new Vector3(0f, in_float, 0f);
					}).setLoopClamp();
				});
			});
		});
	}

	private void DelayedCallOpenTreasureBoxSound(){
		SoundHandler.OpenTreasureBoxSound();
	}

	/// <summary>
	/// Does nothing until isDone is true. Resetting the boxes to idle lets the next run start from
	/// that animation.
	/// </summary>
	public void CloseButton(){
		if(isDone){
			uiAnimator.Stop();
			group.SetActive(false);
			for (int i = 0; i < itemBoxes.Count; i++) {
				itemBoxes[i].Play("idle");
			}
			NextDayAnimationHandler.instance.StartBossAnimation();
		}
	}

}
