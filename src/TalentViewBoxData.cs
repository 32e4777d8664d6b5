/*
 * Holds one talent tile's widgets and, when clicked, passes its talent id to the shared talent
 * view, which updates the details and the slots.
 */
using UnityEngine;
using UnityEngine.UI;
using DataObject;

public class TalentViewBoxData : MonoBehaviour 
{
	public TalentDatabase data;
	public Image talentFrame;
	public Image talentIcon;
	public GameObject blockGroup;
	public Text unlockLevel;
	public Transform selectedPosition;
	public AnimatorHandler newAnimator;
	public GameObject SelectedGroup;
	public Text coldDownText;
	
	public void SelectButton()
	{
		SoundHandler.SelectButtonSound ();
		// The fade plays only when the player's level meets the unlock level and the talent isn't
		// already in the current slot; the details are shown in every case.
		if(GameData.level >= data.getUnlockedLevel() && TalentViewHandler.instance.viewTalentIndex != data.getId())
		{
			TalentViewHandler.instance.ChangedTalentEffect ();
		}
		
		TalentViewHandler.instance.SetDetailInfo (data.getId ());
	}
}
