using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

/// <summary>
/// The car picker's detail panel: name, stars, seats and bonus of the car under the snap scroll,
/// and the purchase, use and lock groups for its state. The car counterpart of
/// BuddyViewDetailData plus BuddyViewHandler.SetDetailInfo.
/// </summary>
public class CarViewDetailData : MonoBehaviour {
	public GameObject	newGroup;

	public Image		starIcon;
	public Text			carName;
	public Text			seatText;
	public Image		bonusIcon;
	public Text			bonusText;

	public Button		purchaseButton;
	public Image		unlockTypeIcon;
	public Text			unlockValue;

	public Button		useButton;
	public GameObject	usingGroup;

	public GameObject	lockGroup;
	public Text			unlockLevelText;

	/// <summary>
	/// Fills the panel for carMap[in_index] and localCarMap[in_index]; both maps share their keys
	/// with the scroll's boxes.
	/// </summary>
	public void SetDetailInfo (int in_index) {
		CarDatabase _data = GameDatabase.carMap [in_index];
		UserUnlockItem _userData = GameData.localCarMap [in_index];

		carName.text = GameLanguageManager.languageMap [_data.getName ()];
		starIcon.sprite = InterfaceManager.getStarsIcon (_data.getQuality ());
		seatText.text = _data.getSeatSize ().ToString ();
		bonusIcon.sprite = InterfaceManager.getCarBonusIcon (_data.getRewardType ());
		bonusText.text = InterfaceManager.getCarBonusRewardText (_data.getRewardType ()) + " + " + _data.getRewardValue () + "%";

		// The badge shows the flags as they were when the menu opened (CarViewHandler.OpenMenuButton).
		System.Collections.Generic.List<ObscuredBool> _tempIsNewList = CarViewHandler.instance.tempIsNewList;
		newGroup.SetActive (in_index < _tempIsNewList.Count && _tempIsNewList [in_index]);

		if (_userData.getHasUnlocked ()) {
			bool _isCurrent = GameData.localCurrentCar == in_index;
			purchaseButton.gameObject.SetActive (false);
			useButton.gameObject.SetActive (!_isCurrent);
			usingGroup.SetActive (_isCurrent);
			lockGroup.SetActive (false);

			_userData.setIsNew (false);
		} else if (GameData.level >= _data.getUnlockLevel ()) {
			purchaseButton.gameObject.SetActive (true);
			useButton.gameObject.SetActive (false);
			usingGroup.SetActive (false);
			lockGroup.SetActive (false);

			unlockTypeIcon.sprite = InterfaceManager.getCostTypeSprite (_data.getCostType ());
			unlockValue.text = new UnitValue (_data.getCostValue ()).value;

			_userData.setIsNew (false);
		} else {
			// Cars above the player's level keep their name hidden and their flag set.
			carName.text = "???";
			purchaseButton.gameObject.SetActive (false);
			useButton.gameObject.SetActive (false);
			usingGroup.SetActive (false);
			lockGroup.SetActive (true);

			unlockLevelText.text = "Lv." + _data.getUnlockLevel ();
			newGroup.SetActive (false);
		}
	}
}
