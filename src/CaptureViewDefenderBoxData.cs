/*
 * One defender slot in the list: it holds the slot's unlock data and views, and its button asks
 * the defender handler to select the slot by the data's id.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;

public class CaptureViewDefenderBoxData : MonoBehaviour 
{
	public UserUnlockItem data;
	public Image iconImage;
	public Text levelText;
	public Button selectButton;
	public GameObject infoGroup;
	public GameObject lockedGroup;
	public Transform selectedLayer;

	public void SelectButton()
	{
		SoundHandler.SelectButtonSound();
		CaptureViewHandler.instance.defenderHandler.SelectedBoxButton(data.getId());
	}
}
