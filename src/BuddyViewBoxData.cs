/*
 * Holds one buddy box in the carousel; selecting it hands the buddy's id to BuddyViewHandler,
 * which uses it as the key into GameDatabase.buddyMap.
 */
using UnityEngine;
using UnityEngine .UI ;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

public class BuddyViewBoxData : MonoBehaviour {
	public BuddyDatabase	data;
	public Image			buddyIcon;
	
	public GameObject		blockGroup;
	public GameObject		hasNotGroup;
	
	public Text				lockLevelText;

	public Transform selectedPosition;

	public void SelectButton () {
		BuddyViewHandler.instance.SetDetailInfo (data.getId ());
	}
}
