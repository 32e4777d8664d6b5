/*
 * Lists the player's capture defenders in a fixed set of slots and keeps the detail box and the
 * selection highlight in step with the chosen slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class CaptureViewDefenderHandler : MonoBehaviour 
{
	public GameObject group;
	/// <summary>
	/// The slots are filled in map enumeration order; defenders beyond the slot count are not
	/// shown.
	/// </summary>
	public List<CaptureViewDefenderBoxData> boxes = new List<CaptureViewDefenderBoxData>();
	public CaptureViewDefenderDetailBox detailBox;
	public Image selectedImage;

	public ObscuredInt selectedBoxIndex = 0;


	public void OpenButton()
	{
		SoundHandler.SelectButtonSound();
		Refresh();
		gameObject.SetActive(true);
		group.SetActive(true);
		group.transform.localScale = Vector3.one;
		LeanTween.cancel(group);
		LeanTween.scale(group, Vector3.one * 0.2f, 1.0f).setEase(LeanTweenType.punch);
	}

	/// <summary>
	/// The index serves both as the detail box's index and as a slot position, so it must fall
	/// within boxes. The highlight is moved under that slot's selectedLayer.
	/// </summary>
	public void SelectedBoxButton(ObscuredInt in_index)
	{
		selectedBoxIndex = in_index;
		detailBox.Refresh(selectedBoxIndex);
		selectedImage.transform.SetParent(boxes[in_index].selectedLayer);
		selectedImage.transform.localPosition = Vector3.zero;
	}

	public void Refresh()
	{
		CaptureViewHandler.instance.RefreshCoinAndDiamond();

		// Every slot and its parent are hidden first, so slots without a defender stay hidden.
		for (ObscuredInt i = 0; i < boxes.Count; i++)
		{
			boxes[i].gameObject.SetActive(false);
			boxes[i].transform.parent.gameObject.SetActive(false);
		}
		ObscuredInt index = 0;
		foreach(UserUnlockItem userData in GameData.localCaptureDefenderMap.Values)
		{
			if (boxes.Count > index)
			{
				boxes[index].gameObject.SetActive(true);
				boxes[index].transform.parent.gameObject.SetActive(true);
				boxes[index].data = userData;
				boxes[index].iconImage.sprite = InterfaceManager.getDefenderIconSprite(userData.getId());
				boxes[index].levelText.text = userData.getLevel().ToString();
				bool hasUnlock = userData.getHasUnlocked();
				boxes[index].infoGroup.SetActive(hasUnlock);
				boxes[index].lockedGroup.SetActive(!hasUnlock);
			}

			index++;
		}

		// Re-applies the current selection so the detail box and highlight match the rebuilt
		// slots.
		SelectedBoxButton(selectedBoxIndex);
	}

	public void CloseButton()
	{
		SoundHandler.CloseButtonSound();
		LeanTween.cancel(group);
		gameObject.SetActive(false);
	}
}
