/*
 * One defender entry in the selection list: holds its UI parts and passes a click with its
 * defender id to the selection handler.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CaptureViewTeamSelectBoxData : MonoBehaviour {

	public Image iconImage;
	public Text dpText;
	public Button selectButton;
	public GameObject selectedGroup;
	public Text orderIndexText;

	/// <summary>
	/// Stays -1 until the selection panel assigns a defender id.
	/// </summary>
	public ObscuredInt index = -1;

	public void SelectButton(){
		CaptureViewHandler.instance.teamHandler.selectHandler.SelectButton(index);
	}
}
