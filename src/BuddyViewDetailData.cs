/*
 * Holds the references of the buddy detail panel, which BuddyViewHandler.SetDetailInfo fills and
 * switches between the owned, purchasable and locked states.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuddyViewDetailData : MonoBehaviour {
	public GameObject	newGroup;
	
	public Image		starIcon;
	public Text			buddyName;
	public Image		gunTypeIcon;
	public Text			gunTypeText;
	public Text			talentText;

	public Button			purchaseButton;
	public Image			unlockTypeIcon;
	public Text				unlockValue;

	public GameObject	lockGroup;
	public Text			unlockLevelText;
	public GameObject	hasGroup;

	/// <summary>
	/// These bar widths are set by tweening sizeDelta.x, not by a fill amount.
	/// </summary>
	public Image		attackBaseBar;
	public Image		attackExtraBar;

	public Text			attackText;
	public Text			levelText;

	public Image 		unlockImage;
}
