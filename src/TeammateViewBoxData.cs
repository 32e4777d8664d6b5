/*
 * Stands for one buddy in the picker. Clicking it writes the buddy into the teammate view's
 * current seat, closes the picker and redraws that seat.
 */
using UnityEngine;
using DataObject;
using UnityEngine.UI;

public class TeammateViewBoxData : MonoBehaviour {
	public BuddyDatabase data;
	public Text level;
	public Image teammateIcon;
	public Image starIcon;

	public void SelectButton()
	{
		SoundHandler.SelectButtonSound ();
		GameData.localCurrentTeammateMap [TeammateViewHandler.instance.currentView].setIntValue (data.getId ());
		TeammateViewHandler.instance.selectBuddyHandler.CloseButton ();
		TeammateViewHandler.instance.SwitchViewButton ((int)TeammateViewHandler.instance.currentView);
	}
}
