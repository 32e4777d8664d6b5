/*
 * Runs the teammate menu, which has three seats; the current car's seat size decides how many can
 * be used. SwitchViewButton checks the chosen seat, repaints the seat buttons and calls Refresh.
 * Refresh shows the filled-seat count and one of three panels: empty seat, buddy details, or
 * locked seat. CheckEnoughToLevelUpEquipment shows level-up tips for seats whose buddy can be
 * afforded. Once a seat is viewed, Refresh suppresses that seat's tip until CloseMenuButton resets
 * disableLevelUpTips.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TeammateViewHandler : MonoBehaviour {
	public static TeammateViewHandler instance;
	/// <summary>
	/// Index of the selected seat, 0 to 2, shared with the detail panel and the buddy tiles.
	/// </summary>
	public ObscuredInt currentView = 0;
	public GameObject group;
	public Image frame;
	public GameObject[] viewLevelUpTips;
	/// <summary>
	/// Set per seat once that seat has been viewed, so its level-up tip stays hidden until the menu
	/// closes.
	/// </summary>
	public ObscuredBool[] disableLevelUpTips = new ObscuredBool[]{false, false, false};
	public TeammateViewDetailData detailInfo;
	public GameObject noneInfo;
	public GameObject notEnoughInfo;
	public Button[] supButtons;
	public Image[] supBottonteammateIcon;
	public CanvasGroup[] supButtonCanvasGroup;
	public TeammateViewSelectBuddyHandler selectBuddyHandler;
	public GameObject levelUpTip;

	public Text maxBuddyCountText;

	private void Awake()
	{
		instance = this;
	}

	void Start () {
		CheckEnoughToLevelUpEquipment();
	}
	
	public void SwitchViewButton(int in_view)
	{
		// Seat 0 is always allowed; seat n needs a seat size above n. Example: with seat size 2,
		// seats 0 and 1 open, and seat 2 shows the message with language key 5012.
		if(in_view == 0 || GameDatabase.carMap[GameData.localCurrentCar].getSeatSize() > in_view)
		{
			SoundHandler.SelectButtonSound();
			currentView = in_view;
			
			// Each seat button shows the add icon when empty, the buddy icon when filled, or the
			// no-seat icon beyond the car's seats. The current seat is tinted white and the others
			// gray.
			for(int i = 0; i < supButtons.Length; i++)
			{
				if(GameDatabase.carMap[GameData.localCurrentCar].getSeatSize() > i)
				{
					if(GameData.localCurrentTeammateMap[(ObscuredInt)i].getIntValue() == -1)
					{
						supBottonteammateIcon[i].sprite = InterfaceManager.getMainMenu2Sprite("Teammate_addbuddy");
					}
					else{
						supBottonteammateIcon[i].sprite = InterfaceManager.getBuddyIconSprite(GameData.localCurrentTeammateMap[(ObscuredInt)i].getIntValue());
					}
				}
				else
				{
					supBottonteammateIcon[i].sprite = InterfaceManager.getMainMenu2Sprite("Teammate_noSeat");
				}
	
				
				if(i == currentView)
				{
					supButtons[i].image.color = Color.white;
					supBottonteammateIcon[i].color = Color.white;
				}
				else{
					supButtons[i].image.color = Color.gray;
					supBottonteammateIcon[i].color = Color.gray;
				}
			}
			
			Refresh();
		}
		else
		{
			PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5012]);
		}

	}
	
	public void Refresh(){

		// Counts the filled seats among all three, then caps the count at the seat size. Example:
		// three buddies assigned with seat size 2 shows "2/2".
		ObscuredInt maxMaxSlot = 0;
		for(int i = 0; i < 3; i++)
		{
			if(GameData.localCurrentTeammateMap[(ObscuredInt)i].getIntValue() != -1)
			{
				maxMaxSlot += 1;
			}
		}
		
		if(maxMaxSlot > GameDatabase.carMap[GameData.localCurrentCar].getSeatSize())
		{
			maxMaxSlot = GameDatabase.carMap[GameData.localCurrentCar].getSeatSize();
		}

		maxBuddyCountText.text = maxMaxSlot + "/" + GameDatabase.carMap[GameData.localCurrentCar].getSeatSize();
		
		// Bounds check before indexing the tips array; viewing a seat hides its tip and marks it
		// as seen.
		if(currentView < viewLevelUpTips.Length)
		{
			viewLevelUpTips[currentView].SetActive(false);
			disableLevelUpTips[currentView] = true;
		}
		if(currentView < GameDatabase.carMap[GameData.localCurrentCar].getSeatSize())
		{
			//Seat Unlocked!!
			
			if(GameData.localCurrentTeammateMap[currentView].getIntValue() == -1)
			{
				noneInfo.SetActive(true);
				selectBuddyHandler.StartButton();
				detailInfo.gameObject.SetActive(false);
				notEnoughInfo.SetActive(false);
			}
			else
			{
				//Used
				noneInfo.SetActive(false);
				detailInfo.gameObject.SetActive(true);
				detailInfo.SetDetailData(GameData.localCurrentTeammateMap[currentView].getIntValue());
				notEnoughInfo.SetActive(false);
			}
		}
		else
		{
			//Not Unlocked, Lock
			noneInfo.SetActive(false);
			detailInfo.gameObject.SetActive(false);
			notEnoughInfo.SetActive(true);
		}

		// Runs last, so the level-up button sprite matches the seat just shown.
		RefreshCurrentViewButton();
	}
	
	/// <summary>
	/// Falls back to seat 0 when the remembered seat is beyond the current car's seats. Unlike
	/// close, there is no activeSelf check, so calling it again replays the 0 to 500 grow.
	/// </summary>
	public void OpenMenuButton()
	{
		if(GameDatabase.carMap[GameData.localCurrentCar].getSeatSize() > currentView)
		{
			SwitchViewButton((int)currentView);
		}
		else{
			SwitchViewButton(0);
		}
		LeanTween.cancel(frame.gameObject);
		group.SetActive(true);
		SmoothCamera.instance.OpenMenu();
		LeanTween.value(frame.gameObject, 0, 500, 0.1f).setOnUpdate(
			(float in_float)=>{
				frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
			});
		InterfaceManager.instance.CloseTopUIInterface (TopUIViewType.Teammate);
	}
	
	public void CloseMenuButton()
	{
		if (group.activeSelf) {
			SoundHandler.CloseButtonSound ();
			
			// The detail panel's turntable is stopped first, and the seen-tip flags are cleared so
			// tips can show again after the next open.
			detailInfo.CloseButton ();
			disableLevelUpTips = new ObscuredBool[]{ false, false, false };
			LeanTween.cancel (frame.gameObject);
			SmoothCamera.instance.CloseMenu ();
			LeanTween.value (frame.gameObject, 500, 0, 0.1f).setOnUpdate (
				(float in_float) => {
					frame.rectTransform.sizeDelta = new Vector2 (frame.rectTransform.sizeDelta.x, in_float);
				}).setOnComplete (
				
				() => {
					group.SetActive (false);
					InterfaceManager.instance.EnableDisableEmptyScreenButton ();
				});
		}
	}

	/// <summary>
	/// Chooses the level-up button sprite by whether the current buddy's next level is affordable;
	/// it does nothing for an empty seat.
	/// </summary>
	private void RefreshCurrentViewButton()
	{
		ObscuredInt _index = GameData.localCurrentTeammateMap[currentView].getIntValue();
		if(_index != -1)
		{
			if(GameData.HasEnoughCoin(Formula.getUpBuddyLevelCoinCount(GameData.localBuddyMap[_index].getLevel())))
			{
				detailInfo.levelUpButton.image.sprite = InterfaceManager.getEnoughButtonSprite(true);
			}
			else{
				detailInfo.levelUpButton.image.sprite = InterfaceManager.getEnoughButtonSprite(false);
			}
		}
		
	}

	/// <summary>
	/// Runs only once localTutorialIndex reaches 15. A seat's tip shows when its buddy is
	/// affordable, below level 100, within the car's seats, not yet viewed and not the current
	/// seat. The tip is hidden when the buddy is unaffordable. The overall levelUpTip is only
	/// switched on, and only while the menu is closed.
	/// </summary>
	public void CheckEnoughToLevelUpEquipment()
	{
		if(GameData.localTutorialIndex >= 15)
		{
			ObscuredBool isEnough = false;
			if(group.activeSelf)
			{
				// While the menu is open, the visible level-up button is updated first.
				RefreshCurrentViewButton();
			}
			ObscuredInt _index = -1;
			for(int i = 0; i < 3; i++)
			{

				_index = GameData.localCurrentTeammateMap[(ObscuredInt)i].getIntValue();
				if(_index != -1)
				{
					if(GameData.HasEnoughCoin(Formula.getUpBuddyLevelCoinCount(GameData.localBuddyMap[_index].getLevel())))
					{

						if(GameData.localBuddyMap[_index].getLevel() < 100 && GameDatabase.carMap[GameData.localCurrentCar].getSeatSize() > i)
						{
							isEnough = true;
							if(!disableLevelUpTips[i] && currentView != i)
							{
								viewLevelUpTips[i].SetActive(true);
							}
						}
					}
					else{
						viewLevelUpTips[i].SetActive(false);
					}

				}
			}

			if(!group.activeSelf && isEnough)
			{
				levelUpTip.SetActive(true);
			}
		}

	}

}
