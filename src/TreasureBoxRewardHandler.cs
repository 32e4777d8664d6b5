/*
 * Shows a reward panel and pays out its reward when collected. StartButton opens a random treasure
 * box. NoticeButton, directly or through TravelReward and OfflineReward, opens level-up, unlock,
 * travel and offline-earnings notices. Both openers reset the shared panel, cancel leftover tweens
 * and set rewardType and rewardValue. They then chain a fade-in, an icon punch and a count-up
 * whose completion sets _isDone. GetButton pays out through GetReward only once _isDone is true.
 * CloseButton hides the panel and, for offline notices, plays exp and coin effects and calls the
 * daily reward view's OpenButton.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TreasureBoxRewardHandler : MonoBehaviour {

	public static TreasureBoxRewardHandler instance;
	public GameObject group;
	public CanvasGroup canvasGroup;
	public Image titleImage;
	public Image itemIcon;

	public Text itemValueText;
	/// <summary>
	/// Set by each opener; drives both the count-up text and the amount GetReward grants.
	/// </summary>
	public ObscuredInt rewardValue = 0;
	/// <summary>
	/// Chooses the payout branch in GetReward, and StartButton casts it to an int to index
	/// rewardImages.
	/// </summary>
	public RewardType rewardType;

	/// <summary>
	/// Indexed by (int)RewardType, so entries must follow the enum order, e.g. index 1 for Coin and
	/// 2 for SpecialPoint.
	/// </summary>
	public Sprite[] rewardImages;
	public Text titleText;
	public Text discriptionText;
	public Image effectImage;
	public Transform rewardPoint;
	/// <summary>
	/// Stays null for treasure boxes; CloseButton reads it to decide whether to play the offline
	/// reward effects.
	/// </summary>
	NoticeData _currentNotice;

	/// <summary>
	/// False while an opening animation runs; GetReward ignores collection until a count-up
	/// completion, the zero-value path or CloseButton sets it back.
	/// </summary>
	ObscuredBool _isDone = true;

	public GameObject tutorialEnableGroup;

	public AnimatorHandler unlockImageAnimatorHandler;
	public AnimatorHandler levelUpAnimatorHandler;
	public AnimatorHandler animatorHandler;

	public GameObject offlineGroup;
	public Text[] offlineValueTexts;
	public Color coinRewardColor;
	public Color diamondRewardColor;
	public Color chipRewardColor;

	public enum RewardType{
		None = 0,
		Coin = 1,
		SpecialPoint = 2,
		Diamond = 3,
		DisplaySpecialPoint = 4,
	}

	void Awake() {
		instance = this;
	}

	public void StartButton(){
		SoundHandler.SmallSuccessSound();
		this._currentNotice = null;
		this.animatorHandler.Play("Notice_Open");
		this.titleImage.gameObject.SetActive(true);
		this.titleImage.sprite = InterfaceManager.getMainMenuSprite("TreasureBox");
		this.unlockImageAnimatorHandler.gameObject.SetActive(false);
		this.levelUpAnimatorHandler.gameObject.SetActive(false);
		this._isDone = false;
		// Cancelling the previous opening's tweens stops their callbacks from overwriting the new
		// texts or setting _isDone early.
		LeanTween.cancel(this.canvasGroup.gameObject);
		LeanTween.cancel(this.itemIcon.gameObject);
		LeanTween.cancel(this.offlineGroup.gameObject);
		LeanTween.cancel(this.itemValueText.gameObject);
		LeanTween.cancel(this.effectImage.gameObject);
		this.group.SetActive(true);
		this.canvasGroup.alpha = 0.0f;
		this.itemIcon.gameObject.SetActive(false);
		this.offlineGroup.SetActive(false);
		this.itemValueText.text = string.Empty;
		this.offlineValueTexts[0].text = string.Empty;
		this.offlineValueTexts[1].text = string.Empty;
		
		// The integer Random.Range excludes its maximum, so results are 0 to 4: only 0 gives
		// special points (1 in 5), and 1 to 4 give coins.
		switch(Random.Range(0,5)){
			case 0 :
				this.titleText.text = GameLanguageManager.languageMap[1099];
				this.discriptionText.text = GameLanguageManager.languageMap[1003];
				this.rewardType = RewardType.SpecialPoint;
				this.itemValueText.color = this.chipRewardColor;
				break;
			default:
				this.titleText.text = GameLanguageManager.languageMap[1099];
				this.discriptionText.text =   GameLanguageManager.languageMap[1001];
				this.rewardType = RewardType.Coin;
				this.itemValueText.color = this.coinRewardColor;
				break;
		}
		// Must come after rewardType is set, because getRewardValue switches on it.
		this.rewardValue = this.getRewardValue();
		this.itemIcon.sprite = this.rewardImages[(int)this.rewardType];
		// Spins the glow through 360 degrees every 10 seconds on a loop until CloseButton or the
		// next opening cancels it.
		LeanTween.value(effectImage.gameObject, 0f, 360.0f, 10.0f).setOnUpdate(
				(float f)=>
				{
					this.effectImage.transform.localEulerAngles = new Vector3(0.0f,0.0f,f);
					
				}).setLoopClamp();

		// Fade 0.3 s, punch 0.3 s, count 0.2 s: collection stays blocked for roughly 0.8 s after
		// opening.
		LeanTween.alphaCanvas(this.canvasGroup,1.0f,0.3f).setOnComplete(
			()=>{
				this.itemIcon.gameObject.SetActive(true);
				LeanTween.scale(this.itemIcon.gameObject, Vector3.one,0.3f).setEase(LeanTweenType.punch).setOnComplete(
					()=>{
						LeanTween.value(this.itemValueText.gameObject,0.0f,(float)(int)this.rewardValue,0.2f).setOnUpdate(
							(float f) =>{
								switch(this.rewardType){
									case RewardType.Coin:
										
										// CeilToInt lets the text reach the full amount, e.g. a
										// tween value of 41.2 shows 42 before UnitValue formats
										// it.
										this.itemValueText.text = "$ "+ new UnitValue(Mathf.CeilToInt(f)).value;
										break;
									default :
										this.itemValueText.text = "x " + new UnitValue(Mathf.CeilToInt(f)).value;
										break;
								}
							}).setOnComplete(()=>{
								this._isDone = true;
							});
					});
			}
			);
	}

	public void TravelReward(ObscuredInt in_value){
		NoticeData nd = new NoticeData();
		nd.type = NoticeType.TravelChip;
		nd.value = in_value;
		this.NoticeButton(nd);
	}

	public void OfflineReward(ObscuredLong in_value,ObscuredInt in_exp,ObscuredInt in_killed){
		NoticeData nd = new NoticeData();
		nd.type = NoticeType.OfflineReward;
		// Narrows the long amount to an int; CloseButton later hands it to the coin effect as
		// rewardValue.
		nd.value = (ObscuredInt)(int)(long)in_value;
		// Exp travels in otherValue and the kill count in count, which the description shows as "x
		// N".
		nd.otherValue = in_exp;
		nd.count = in_killed;
		this.NoticeButton(nd);
	}

	public void NoticeButton(NoticeData in_data){


		SoundHandler.SmallSuccessSound();
		this._currentNotice = in_data;
		this.animatorHandler.Play("Notice_Open");
		this.titleImage.gameObject.SetActive(false);
		this.unlockImageAnimatorHandler.gameObject.SetActive(false);
		this.levelUpAnimatorHandler.gameObject.SetActive(false);
		this._isDone = false;
		LeanTween.cancel(this.canvasGroup.gameObject);
		LeanTween.cancel(this.itemIcon.gameObject);
		LeanTween.cancel(this.offlineGroup.gameObject);
		LeanTween.cancel(this.itemValueText.gameObject);
		LeanTween.cancel(this.effectImage.gameObject);
		this.group.SetActive(true);
		this.canvasGroup.alpha = 0.0f;
		this.itemIcon.gameObject.SetActive(false);
		this.offlineGroup.SetActive(false);
		this.itemValueText.text = string.Empty;
		this.offlineValueTexts[0].text = string.Empty;
		this.offlineValueTexts[1].text = string.Empty;
		switch(in_data.type){
			case NoticeType.Levelup:
				this._currentNotice.type = NoticeType.Levelup;
				this.levelUpAnimatorHandler.gameObject.SetActive(true);
				this.levelUpAnimatorHandler.Play("Notice_UnlockImage");
				this.titleText.text = string.Empty;
				this.discriptionText.text = "Lv. " + in_data.value;
				// A level-up always grants a fixed 2 diamonds, added in GetReward.
				this.rewardType = RewardType.Diamond;
				this.rewardValue = 2;
				this.itemIcon.sprite = InterfaceManager.getDiamondSprite();
				this.itemValueText.color = this.diamondRewardColor;
			break;
			case NoticeType.NewTalent:
				this.unlockImageAnimatorHandler.gameObject.SetActive(true);
				this.unlockImageAnimatorHandler.Play("Notice_UnlockImage");
				this.titleText.text = GameLanguageManager.languageMap[2057];
				this.discriptionText.text = GameLanguageManager.languageMap[(int)GameDatabase.talentMap[in_data.value].getName()];
				// Unlock notices use None with a value of 0, so the count-up is skipped and
				// GetReward grants nothing.
				this.rewardType = RewardType.None;
				this.rewardValue = 0;
				this.itemIcon.sprite = InterfaceManager.getTalentIcon(in_data.value);
			break;
			case NoticeType.NewBuddy:
				this.unlockImageAnimatorHandler.gameObject.SetActive(true);
				this.unlockImageAnimatorHandler.Play("Notice_UnlockImage");
				this.titleText.text = GameLanguageManager.languageMap[2058];
				this.discriptionText.text = GameLanguageManager.languageMap[(int)GameDatabase.buddyMap[in_data.value].getName()];
				this.rewardType = RewardType.None;
				this.rewardValue = 0;
				this.itemIcon.sprite = InterfaceManager.getBuddyIconSprite(in_data.value);
			break;
			case NoticeType.NewCar:
				this.unlockImageAnimatorHandler.gameObject.SetActive(true);
				this.unlockImageAnimatorHandler.Play("Notice_UnlockImage");
				this.titleText.text = GameLanguageManager.languageMap[2059];
				this.discriptionText.text = GameLanguageManager.languageMap[(int)GameDatabase.carMap[in_data.value].getName()];
				this.rewardType = RewardType.None;
				this.rewardValue = 0;
				this.itemIcon.sprite = InterfaceManager.getCarIconSprite(in_data.value);
			break;
			case NoticeType.TravelChip:
				this.titleImage.gameObject.SetActive(true);
				this.titleImage.sprite = InterfaceManager.getMainMenuSprite("Map");
				this.titleText.text = GameLanguageManager.languageMap[2051];
				this.discriptionText.text = string.Empty;
				// GetReward only plays the special point effect for this type and adds nothing;
				// the chips are displayed here, not added.
				this.rewardType = RewardType.DisplaySpecialPoint;
				this.rewardValue = in_data.value;
				this.itemIcon.sprite = InterfaceManager.getSpecialPointSprite();
				this.itemValueText.color = this.chipRewardColor;
			break;
			case NoticeType.OfflineReward:
				this.titleImage.gameObject.SetActive(true);
				this.titleImage.sprite = InterfaceManager.getMainMenu2Sprite("Notice_OfflineReward");
				this.titleText.text = GameLanguageManager.languageMap[2061];
				this.discriptionText.text = GameLanguageManager.languageMap[2062] + " x " + in_data.count;
				// None keeps GetReward from paying; CloseButton instead plays the coin and exp
				// effects from rewardValue and otherValue.
				this.rewardType = RewardType.None;
				this.rewardValue = in_data.value;
				this.itemIcon.sprite = InterfaceManager.getCoinSprite();
			break;
		}

		LeanTween.value(effectImage.gameObject, 0f, 360.0f, 10.0f).setOnUpdate(
				(float f)=>
				{
					this.effectImage.transform.localEulerAngles = new Vector3(0.0f,0.0f,f);
					
				}).setLoopClamp();

		LeanTween.alphaCanvas(this.canvasGroup,1.0f,0.3f).setOnComplete(
			()=>{
				// Offline notices count coins and exp side by side; both tweens last 0.2 s and
				// either completion enables collection.
				if(in_data.type == NoticeType.OfflineReward){
					this.offlineGroup.gameObject.SetActive(true);
					LeanTween.scale(this.offlineGroup.gameObject, Vector3.one,0.3f).setEase(LeanTweenType.punch).setOnComplete(
					()=>{
						LeanTween.value(this.offlineValueTexts[0].gameObject,0.0f,(float)(int)in_data.value,0.2f).setOnUpdate(
							(float f) =>{
								this.offlineValueTexts[0].text = "$ "+ new UnitValue(Mathf.CeilToInt(f)).value;
							}).setOnComplete(()=>{
								this._isDone = true;
							});
						LeanTween.value(this.offlineValueTexts[1].gameObject,0.0f,(float)(int)in_data.otherValue,0.2f).setOnUpdate(
							(float f) =>{
								this.offlineValueTexts[1].text = "Exp: "+  new UnitValue(Mathf.CeilToInt(f)).value;
							}).setOnComplete(()=>{
								this._isDone = true;
							});
						});
				}
				else{
					this.itemIcon.gameObject.SetActive(true);
					LeanTween.scale(this.itemIcon.gameObject, Vector3.one,0.3f).setEase(LeanTweenType.punch).setOnComplete(
					()=>{
						// With no positive value there is nothing to count, so the text is cleared
						// and collection is enabled right after the punch.
						if((int)this.rewardValue > 0){
							LeanTween.value(this.itemValueText.gameObject,0.0f,(float)(int)this.rewardValue,0.2f).setOnUpdate(
								(float f) =>{
									this.itemValueText.text = "x " + new UnitValue(Mathf.CeilToInt(f)).value;
								}).setOnComplete(()=>{
									this._isDone = true;
								});
						}
						else{
							this.itemValueText.text = string.Empty;
							this._isDone = true;
						}
					});
				}
			}
			);
	}

	/// <summary>
	/// The sound plays even when GetReward ignores the press because the animation is still
	/// running.
	/// </summary>
	public void GetButton(){
		SoundHandler.CollectItemSound();
		this.GetReward();
	}

	/// <summary>
	/// Also forces _isDone true, so closing works mid-animation; GetReward calls it before paying
	/// out.
	/// </summary>
	public void CloseButton(){
		this.animatorHandler.Play("Notice_Idle");

		this.animatorHandler.Stop();
		this.unlockImageAnimatorHandler.Stop();
		this.levelUpAnimatorHandler.Stop();
		LeanTween.cancel(this.effectImage.gameObject);
		this._isDone = true;
		this.group.SetActive(false);
		// The null check covers treasure boxes, where StartButton leaves _currentNotice null.
		if(this._currentNotice != null && this._currentNotice.type == NoticeType.OfflineReward){
			VisualEffectManager.instance.BigExpMoreReward(this.rewardPoint.position,
			this._currentNotice.otherValue,
			8,
			InterfaceManager.instance.uiLayer6);
			VisualEffectManager.instance.BigCoinShopReward(true,
			this.rewardPoint.position,
			(long)(int)this.rewardValue,
			InterfaceManager.instance.uiLayer6);
			DailyRewardViewHandler.instance.OpenButton();
		}
		this._currentNotice = null;
		
	}
	/// <summary>
	/// Closes first, then pays from rewardType and rewardValue, which CloseButton leaves untouched;
	/// a None type grants nothing.
	/// </summary>
	void GetReward(){
		if(this._isDone){
			
			this.CloseButton();
			switch(this.rewardType){
				case RewardType.Coin:
					GameData.AddCoin((long)(int)this.rewardValue);
					VisualEffectManager.instance.BigCoinShopReward(false,this.rewardPoint.position,(long)(int)this.rewardValue);
				break;
				
				case RewardType.SpecialPoint:
					GameData.AddSpecialPoint(this.rewardValue);
					VisualEffectManager.instance.BigSpecialPointReward(false,this.rewardPoint.position,this.rewardValue);
				break;
				case RewardType.Diamond:
					GameData.AddDiamond(this.rewardValue);
					VisualEffectManager.instance.BigDiamondReward(false,this.rewardPoint.position,this.rewardValue);
				break;
				case RewardType.DisplaySpecialPoint:
					VisualEffectManager.instance.BigSpecialPointReward(false,this.rewardPoint.position,this.rewardValue);
				break;

			}
			
		}
	}

	/// <summary>
	/// Coin is three times the finished-shop target, computed as a long and then narrowed to an
	/// int. SpecialPoint is the current floor divided by 10 and rounded up, e.g. floor 23 gives
	/// 2.3, which becomes 3. Any other type returns 1.
	/// </summary>
	ObscuredInt getRewardValue(){
		switch(this.rewardType){
			case RewardType.Coin:
				return (ObscuredInt)(int)((long)Formula.getFinishedShopTargetCoin() * 3);
			case RewardType.SpecialPoint:
				return (ObscuredInt)Mathf.CeilToInt((int)GameData.currentFloor / 10f);
			default: 
				return 1;
		}
	}
}
