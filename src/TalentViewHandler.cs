/*
 * Drives the talent menu, which has three talent slots (the talents array, keyed 0 to 2 in
 * GameData.localCurrentTalentIndexMap) and a grid of tiles (boxes) filled from
 * GameDatabase.talentMap. A slot is picked with SelectTalentButton. SetDetailInfo then puts the
 * chosen talent into that slot if the talent is unlocked and no other slot holds it. It also
 * redraws the three slot widgets, calls Refresh to rebuild the grid, and moves the bottom marker
 * onto the chosen tile. OpenMenuButton fills _tempIsNewList before any Refresh runs, because
 * Refresh reads that list. Opening and closing animate the frame height between 0 and 750.
 */
using UnityEngine;
using System.Collections.Generic;
using DataObject;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TalentViewHandler : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so the last TalentViewHandler to wake is the one that tiles call through
	/// this field.
	/// </summary>
	public static TalentViewHandler instance;

	/// <summary>
	/// Index of the selected slot, 0 to 2, used as the key into localCurrentTalentIndexMap.
	/// </summary>
	public ObscuredInt currentView = 0;
	/// <summary>
	/// Reads the current slot's talent id from GameData on every access, so it always matches the
	/// stored assignment.
	/// </summary>
	public ObscuredInt viewTalentIndex{
		get{
			return GameData.localCurrentTalentIndexMap[currentView].getIntValue();
		}
	}
	/// <summary>
	/// Talent id last shown in the detail panel; it can be a talent that couldn't be assigned, for
	/// example a locked one.
	/// </summary>
	public ObscuredInt currentSelectedBoxIndex = 0;

	public GameObject group;
	public Image frame;
	public Transform selectedBoxImageTop;
	public Transform selectedBoxImageBottom;

	public List<TalentViewBoxData> boxes = new List<TalentViewBoxData> ();
	/// <summary>
	/// Copy of each talent's is-new flag, taken when the menu opens. Refresh indexes it by talent
	/// id, so talent ids are expected to run from 0 to localTalentMap.Count - 1. Because
	/// SetDetailInfo clears the stored flags, badges keep their opening state until the menu is
	/// opened again.
	/// </summary>
	private List<ObscuredBool> _tempIsNewList = new List<ObscuredBool>();

	public BaseBoxData[] talents;
	public Text nameText;
	public Text description;
	public Image talentIcon;

	public Button closeButton;
	
	private void Awake()
	{
		instance = this;
	}
	
	public void Refresh(){
		// Every tile and its parent are hidden first, so tiles beyond the number of talents stay
		// hidden after the loop.
		for (int i = 0; i < boxes.Count; i++) {
			boxes[i].gameObject.SetActive(false);
			boxes[i].transform.parent.gameObject.SetActive(false);
		}

		ObscuredInt n = 0;
		// Tiles are filled in the enumeration order of talentMap, so boxes needs at least as many
		// entries as there are talents.
		foreach (TalentDatabase talent in GameDatabase.talentMap.Values) {
			ObscuredBool isFree = true;
			// A talent counts as taken only when a slot other than the current one holds it.
			// Example: slot 0 holds talent 4, slot 1 holds 7, and currentView is 0; then talent 4
			// stays free and talent 7 shows as taken.
			for(int j = 0; j < 3; j++)
			{
				if(currentView != j && GameData.localCurrentTalentIndexMap[(ObscuredInt)j].getIntValue() == talent.getId())
				{
					isFree = false;
				}
			}

			boxes[n].gameObject.SetActive(true);
			boxes[n].transform.parent.gameObject.SetActive(true);
			boxes[n].talentIcon.sprite = InterfaceManager.getTalentIcon(talent.getId());
			boxes[n].talentFrame.sprite = InterfaceManager.getMainMenu2Sprite("talent_box_"+talent.getTalentType());
			boxes[n].data = talent;
			boxes[n].coldDownText.text = talent.getCdTime().ToString();

			if(_tempIsNewList[talent.getId()])
			{
				boxes[n].newAnimator.gameObject.SetActive(true);
				boxes[n].newAnimator.Play("newIcon");
			}
			else{
				boxes[n].newAnimator.gameObject.SetActive(false);
				boxes[n].newAnimator.Stop();
			}

			// Taken tiles show SelectedGroup; the lock overlay is only set or cleared for free
			// tiles.
			if(!isFree){
				boxes[n].SelectedGroup.SetActive(true);
				//Select Talent
			}
			else{
				boxes[n].SelectedGroup.SetActive(false);
				// A tile below its unlock level shows "Lv." plus that level and hides its new
				// badge, even if the snapshot marks it as new.
				if(GameData.level >= talent.getUnlockedLevel())
				{
					boxes[n].blockGroup.SetActive(false);
				}
				else
				{
					boxes[n].blockGroup.SetActive(true);
					boxes[n].unlockLevel.text = "Lv." + talent.getUnlockedLevel();
					boxes[n].newAnimator.gameObject.SetActive(false);
					boxes[n].newAnimator.Stop();
				}

			}

			n++;
		}
	}

	/// <summary>
	/// Moves the top marker under the chosen slot's icon, centred at scale one. It then shows that
	/// slot's current talent, which reassigns the same id and redraws everything.
	/// </summary>
	public void SelectTalentButton(int in_index){
		SoundHandler.SelectButtonSound();
		currentView = in_index;
		for(int i = 0; i < talents.Length; i++)
		{
			if(currentView == i)
			{
				selectedBoxImageTop.transform.SetParent(talents[i].baseImage.transform);
				selectedBoxImageTop.localPosition = Vector3.zero;
				selectedBoxImageTop.transform.localScale = Vector3.one;
			}
		}
		SetDetailInfo (GameData.localCurrentTalentIndexMap [currentView].getIntValue ());
	}

	/// <summary>
	/// The name, description and type icon are always shown for in_index. Only when the player's
	/// level meets the unlock level is the talent stored into the current slot and its stored
	/// is-new flag cleared. If another slot already holds the talent, the current slot keeps its
	/// old talent.
	/// </summary>
	public void SetDetailInfo(ObscuredInt in_index){

		currentSelectedBoxIndex = in_index;
		nameText.text = GameLanguageManager.languageMap[GameDatabase.talentMap[currentSelectedBoxIndex].getName()];
		description.text = GameLanguageManager.languageMap[GameDatabase.talentMap[currentSelectedBoxIndex].getDescription()];
		talentIcon.sprite = InterfaceManager.getMainMenu2Sprite("talent_type_"+GameDatabase.talentMap[currentSelectedBoxIndex].getTalentType());
		if(GameData.level >= GameDatabase.talentMap [in_index].getUnlockedLevel()){
			ObscuredBool isFree = true;
			// The loop stops at the first other slot holding this talent; the current slot is
			// skipped, so it can keep or re-take its own talent.
			for(int j = 0; j < 3; j++)
			{
				if(j != currentView && GameData.localCurrentTalentIndexMap[(ObscuredInt)j].getIntValue() == in_index)
				{
					isFree = false;
					break;
				}
			}
			
			if(isFree)
			{
				GameData.localCurrentTalentIndexMap [currentView].setIntValue (in_index);
			}
			
			GameData.localTalentMap[in_index].setIsNew(false);

		}

		// All three slot widgets are redrawn from their stored talent ids. The cooldown line is
		// the language entry 2010, then ": " and the cooldown time.
		for(int i = 0; i < 3; i++)
		{
			talents[i].baseImage_3.sprite = InterfaceManager.getMainMenu2Sprite("talent_frame_" + GameDatabase.talentMap[GameData.localCurrentTalentIndexMap[(ObscuredInt)i].getIntValue()].getTalentType());
			talents[i].baseImage_4.sprite = InterfaceManager.getMainMenu2Sprite("talent_box_" + GameDatabase.talentMap[GameData.localCurrentTalentIndexMap[(ObscuredInt)i].getIntValue()].getTalentType());
			talents[i].baseImage.sprite = InterfaceManager.getTalentIcon(GameData.localCurrentTalentIndexMap[(ObscuredInt)i].getIntValue());
			talents[i].baseText.text = GameLanguageManager.languageMap[GameDatabase.talentMap[GameData.localCurrentTalentIndexMap[(ObscuredInt)i].getIntValue()].getName()];
			talents[i].baseText_2.text = GameLanguageManager.languageMap[2010] + ": " + GameDatabase.talentMap[GameData.localCurrentTalentIndexMap[(ObscuredInt)i].getIntValue()].getCdTime();
		}
		InterfaceManager.instance.RefreshTalentButtonIcon ();
		// Refresh runs after the assignment, so the grid's taken markers already include the new
		// slot content.
		Refresh ();

		// This comes after Refresh, which sets each tile's data; the bottom marker is reparented
		// to the selectedPosition of the tile whose id matches in_index.
		selectedBoxImageBottom.SetParent(getSelectedPosition (in_index));
		selectedBoxImageBottom.localScale = Vector3.one;
		selectedBoxImageBottom.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Fades the current slot's baseImage_2 alpha from 1 to 0 over 0.3 s. Any earlier fade is
	/// cancelled first, so a quick second click restarts from full opacity.
	/// </summary>
	public void ChangedTalentEffect(){

		LeanTween.cancel(talents[currentView].baseImage_2.gameObject);
		LeanTween.value (talents[currentView].baseImage_2.gameObject, 1, 0, 0.3f).setOnUpdate(
			(float in_float)=>{
				talents[currentView].baseImage_2.color = Formula.ChangeSpriteAlphaColor(
					talents[currentView].baseImage_2.color, in_float);
			});
	}

	/// <summary>
	/// Linear search of the tiles by talent id; it returns null when no tile holds in_index.
	/// </summary>
	private Transform getSelectedPosition(ObscuredInt in_index){
		for(int i = 0; i < boxes.Count; i++)
		{
			if(boxes[i].data.getId() == in_index)
			{
				return boxes[i].selectedPosition;
			}
		}

		return null;
	}

	/// <summary>
	/// Does its setup only while the menu is closed; CloseTopUIInterface is called in either case.
	/// When another top UI is open, the frame jumps straight to 750 and the camera isn't moved.
	/// Otherwise the camera opens over 0.5 s and the frame grows from 0 to 750 over 0.1 s.
	/// </summary>
	public void OpenMenuButton()
	{
		if (!group.activeSelf) {

			// The copy has to come before SelectTalentButton, because SetDetailInfo clears stored
			// flags and then calls Refresh, which reads this list.
			_tempIsNewList = new List<ObscuredBool>();
			for(int i = 0; i < GameData.localTalentMap.Count; i++)
			{
				_tempIsNewList.Add(GameData.localTalentMap[(ObscuredInt)i].getIsNew());
			}
			
			SoundHandler.SelectButtonSound();
			SelectTalentButton (currentView);
			Refresh();
			if(InterfaceManager.instance.IsOpenedTopUI())
			{
				group.SetActive(true);
				frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, 750);
			}
			else{
				LeanTween.cancel(frame.gameObject);
				group.SetActive(true);
				SmoothCamera.instance.OpenMenu(0.5f);
				LeanTween.value(frame.gameObject, 0, 750, 0.1f).setOnUpdate(
					(float in_float)=>{
						frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
					});
			}
		}

		InterfaceManager.instance.CloseTopUIInterface (TopUIViewType.Talent);
	}

	/// <summary>
	/// The group is deactivated only when the shrink tween completes, so activeSelf stays true
	/// while it runs. A second close during the shrink restarts the tween from 750.
	/// </summary>
	public void CloseMenuButton()
	{
		if (group.activeSelf) {
			SoundHandler.CloseButtonSound();
			LeanTween.cancel(frame.gameObject);
			SmoothCamera.instance.CloseMenu(0.5f);
			
			LeanTween.value(frame.gameObject, 750, 0, 0.1f).setOnUpdate(
				(float in_float)=>{
					frame.rectTransform.sizeDelta = new Vector2(frame.rectTransform.sizeDelta.x, in_float);
				}).setOnComplete(
				
				()=>{
					group.SetActive(false);
					InterfaceManager.instance.EnableDisableEmptyScreenButton ();
				});
		}
	}
}
