/*
 * Shows a picker of buddies that are unlocked but not yet on the team. StartButton plays a sound,
 * activates this object, fills the boxes through Refresh and only then shows the group. Refresh
 * hides every box, then fills boxes in order from the local buddy map and swaps the two header
 * texts depending on whether any box was filled. HasSelectedBuddy checks a buddy against the
 * current teammate map, and CloseButton hides the group and this object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TeammateViewSelectBuddyHandler : MonoBehaviour {

	/* ********************************************
	 * Public variables
	 * ******************************************** */
	public GameObject group = null;
	public Text selectBuddyText = null;
	public Text noAnyBuddyText = null;
	public List<TeammateViewBoxData> boxes = new List<TeammateViewBoxData>();

	/* ********************************************
	 * Public functions
	 * ******************************************** */
	public void StartButton() {
		SoundHandler.SelectButtonSound();
		this.gameObject.SetActive(true);
		Refresh();
		group.SetActive(true);
	}

	public void Refresh() {

		// Hide every box and its parent first, so boxes filled by an earlier refresh don't stay
		// visible when fewer buddies qualify now.
		foreach (var item in boxes) {
			item.gameObject.SetActive(false);
			item.transform.parent.gameObject.SetActive(false);
		}
		
		// Counts filled boxes and doubles as the next box index, so boxes must hold at least as
		// many entries as there are eligible buddies.
		ObscuredInt i = 0;
		foreach (var item in GameData.localBuddyMap.Values) {

			// Buddy 為已解鎖、且未被選擇的隊員
			if(item.getHasUnlocked() && !HasSelectedBuddy(item.getId())) {
				boxes[i].gameObject.SetActive(true);
				boxes[i].transform.parent.gameObject.SetActive(true); // 防止 box 左右移動時，穿出 group
                boxes[i].data = GameDatabase.buddyMap[item.getId()];
				boxes[i].level.text = "Lv." + (int)item.getLevel();
                boxes[i].teammateIcon.sprite = InterfaceManager.getBuddyIconSprite(item.getId());
                boxes[i].starIcon.sprite = InterfaceManager.getStarsIcon(GameDatabase.buddyMap[item.getId()].getQuality());
				i++;
			}
		}

		// With no eligible buddy the prompt text is replaced by the no-buddy text.
		if(i == 0) {
			selectBuddyText.gameObject.SetActive(false);
			noAnyBuddyText.gameObject.SetActive(true);
		} else {
			selectBuddyText.gameObject.SetActive(true);
			noAnyBuddyText.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Linear scan of the current teammate map, comparing each stored int value with the buddy id;
	/// true on the first match.
	/// </summary>
	bool HasSelectedBuddy(ObscuredInt in_id) {
		foreach (var item in GameData.localCurrentTeammateMap.Values) {
			if(item.getIntValue() == in_id ) {
				return true;
			}
		}
		return false;
	}



	/* ********************************************
	 * Button function
	 * ******************************************** */
	public void CloseButton() {
		SoundHandler.CloseButtonSound();
		group.SetActive(false);
		this.gameObject.SetActive(false);
	}

}
