/*
 * Lets the player pick up to four unlocked defenders, in order, for the capture team. Refresh
 * fills the list boxes and copies the current team into tempSelectedIndexs, a four-slot working
 * list in which -1 means empty. Each click toggles a defender in or out, and RefreshOrder then
 * closes the gaps and numbers the picked boxes. ConfirmButton writes the working list into the
 * team map and has the team panel refresh. Closing without confirming leaves GameData unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class CaptureViewTeamSelectHandler : MonoBehaviour {

	public GameObject group;
	public List<CaptureViewTeamSelectBoxData> boxes = new List<CaptureViewTeamSelectBoxData>();

	/// <summary>
	/// Working team: defender ids in pick order, padded with -1 to four slots, and written to
	/// GameData only on confirm.
	/// </summary>
	public List<ObscuredInt> tempSelectedIndexs = new List<ObscuredInt>();

	public void OpenButton(){
		SoundHandler.SelectButtonSound();
		Refresh();
		gameObject.SetActive(true);

		group.SetActive(true);
		group.transform.localScale = Vector3.one;
		LeanTween.cancel(group);
		LeanTween.scale(group, Vector3.one * 0.2f, 1f).setEase(LeanTweenType.punch);
	}

	void Refresh(){
		// Hides every box and its parent first, so boxes left over from an earlier, longer list
		// stay hidden.
		for (int i = 0; i < boxes.Count; i++) {
			boxes [i].gameObject.SetActive (false);
			boxes [i].transform.parent.gameObject.SetActive (false);
		}

		ObscuredInt count = 0;

		foreach (UserUnlockItem data in GameData.localCaptureDefenderMap.Values) {
			// Locked defenders are skipped; once the boxes run out, the remaining unlocked
			// defenders are not listed.
			if (data.getHasUnlocked () && boxes.Count > count) {
				boxes [count].gameObject.SetActive (true);
				boxes [count].transform.parent.gameObject.SetActive (true);

				boxes [count].index = data.getId ();
				boxes [count].iconImage.sprite = InterfaceManager.getDefenderIconSprite (data.getId ());
				// Shown DP is base DP times level, as in the team panel.
				boxes [count].dpText.text = ("Dp " + (GameDatabase.captureDefenderMap [data.getId ()].getBaseDp () * data.getLevel ()));
				count++;
			}
		}

		tempSelectedIndexs = new List<ObscuredInt> ();
		foreach (UserUnlockItem data in GameData.localCaptureDefenderTeamMap.Values) {
			if (data.getAssignId () != -1) {
				tempSelectedIndexs.Add (data.getAssignId ());
			}
		}
		// Pads the list to four slots; a team with four or more entries gets no padding.
		for (int i = tempSelectedIndexs.Count; i < 4; i++) {
			tempSelectedIndexs.Add (-1);
		}
		RefreshOrder ();
	}

	/// <summary>
	/// Removes gaps so the picks shift forward, e.g. [5, -1, 2, -1] becomes [5, 2, -1, -1]. Each
	/// picked box then shows its 1-based position. A picked id with no matching box is skipped.
	/// </summary>
	void RefreshOrder(){
		for (int i = 0; i < boxes.Count; i++) {
			boxes [i].selectedGroup.SetActive (false);
		}
		List<ObscuredInt> indexs = new List<ObscuredInt>();
		for (int i = 0; i < tempSelectedIndexs.Count; i++) {
			if (tempSelectedIndexs [i] != -1) {
				indexs.Add (tempSelectedIndexs [i]);
			}
		}
		for (int i = indexs.Count; i < 4; i++) {
			indexs.Add (-1);
		}
		tempSelectedIndexs = indexs;
		for (int i = 0; i < tempSelectedIndexs.Count; i++) {
			if (tempSelectedIndexs [i] != -1) {
				CaptureViewTeamSelectBoxData data = getBoxData (tempSelectedIndexs [i]);
				if (data != null) {
					data.selectedGroup.SetActive (true);
					data.orderIndexText.text = (i + 1).ToString();
				}
			}
		}
	}

	public void SelectButton(ObscuredInt in_index){
		// Clicking a picked defender clears its slot and the rest close up. Clicking an unpicked
		// one fills the first empty slot, or does nothing when all slots are full.
		if(hasSelected(in_index)){
			for (int i = 0; i < tempSelectedIndexs.Count; i++) {
				if (tempSelectedIndexs [i] == in_index) {
					tempSelectedIndexs[i] = -1;
					RefreshOrder ();
					SoundHandler.SelectButtonSound();
					break;
				}
			}
		} else {
			if (CanSelect ()) {
				for (int i = 0; i < tempSelectedIndexs.Count; i++) {
					if (tempSelectedIndexs [i] == -1) {
						tempSelectedIndexs [i] = in_index;
						RefreshOrder ();
						SoundHandler.SelectButtonSound();
						break;
					}
				}
			}
		}
	}

	bool CanSelect(){
		for (int i = 0; i < tempSelectedIndexs.Count; i++) {
			if (tempSelectedIndexs [i] == -1) {
				return true;
			}
		}
		return false;
	}

	bool hasSelected(ObscuredInt in_index){
		for (int i = 0; i < tempSelectedIndexs.Count; i++) {
			if (tempSelectedIndexs [i] == in_index) {
				return true;
			}
		}
		return false;
	}

	CaptureViewTeamSelectBoxData getBoxData(ObscuredInt in_index){
		for (int i = 0; i < boxes.Count; i++) {
			if (boxes [i].index == in_index) {
				return boxes [i];
			}
		}
		return null;
	}

	/// <summary>
	/// Picks are not saved; the next open rebuilds them from GameData.
	/// </summary>
	public void CloseButton(){
		SoundHandler.CloseButtonSound();
		LeanTween.cancel(group);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Refuses to save a team with no defender picked.
	/// </summary>
	public void ConfirmButton(){

		bool hasTrueValue = false;
		for (int i = 0; i < tempSelectedIndexs.Count; i++) {
			if (tempSelectedIndexs [i] >= 0) {
				hasTrueValue = true;
				break;
			}
		}

		if (hasTrueValue) {
			foreach (UserUnlockItem data in GameData.localCaptureDefenderTeamMap.Values) {
				// Each team entry takes the working-list slot whose position equals the entry's
				// id.
				data.setAssignId (tempSelectedIndexs [data.getId ()]);
			}
			LeanTween.cancel (group);
			gameObject.SetActive (false);

			SoundHandler.SelectButtonSound();
			// The team panel reloads the assignments and rebuilds its models.
			CaptureViewHandler.instance.teamHandler.Refresh ();
		} else {
			PopupMessageHandler.instance.PopupMiniMessage (GameLanguageManager.languageMap [5029]);
		}
	}
}
