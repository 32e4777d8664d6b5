using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Queues the notices the game raises (level up, unlocks, treasures, offers) and shows one per
/// notice button, oldest first. Tapping a button takes its notice off the queue and opens the
/// popup for its type.
/// </summary>
public class NoticeManager : MonoBehaviour {

	public static NoticeManager instance;

	/// <summary>
	/// Button i shows the i-th pending notice; notices beyond the number of buttons wait until
	/// earlier ones are taken. [0] is also where treasure boxes fly to.
	/// </summary>
	public Button[] noticeButtons;

	List<NoticeData> _noticeList = new List<NoticeData>();

	void Awake() {
		instance = this;
	}

	void Start() {
		this.RefreshNoticeButtons();
	}

	public void AddNoticeList(NoticeType in_type) {
		this.AddNoticeList(in_type, 0);
	}

	public void AddNoticeList(NoticeType in_type, ObscuredInt in_value) {
		// A spin wheel or rating notice carries nothing, so a second one while the first is
		// still waiting would only open the same view twice.
		if ((in_type == NoticeType.SpinWheel || in_type == NoticeType.RatingOurApps) && this.hasNoticeType(in_type)) {
			return;
		}
		NoticeData nd = new NoticeData();
		nd.type = in_type;
		nd.value = in_value;
		this._noticeList.Add(nd);
		SoundHandler.NoticeMessageSound();
		this.RefreshNoticeButtons();
	}

	public bool HasNotice() {
		return this._noticeList.Count > 0;
	}

	public bool HasVideoOffer() {
		return this.hasNoticeType(NoticeType.VideoOffer);
	}

	/// <summary>
	/// Called by notice button in_index. Taps on a button with no notice are ignored.
	/// </summary>
	public void NoticeButton(int in_index) {
		if (in_index < 0 || in_index >= this._noticeList.Count) {
			return;
		}
		NoticeData data = this._noticeList[in_index];
		this._noticeList.RemoveAt(in_index);
		this.RefreshNoticeButtons();

		switch (data.type) {
			case NoticeType.Levelup:
			case NoticeType.NewTalent:
			case NoticeType.NewBuddy:
			case NoticeType.NewCar:
			case NoticeType.OfflineReward:
				TreasureBoxRewardHandler.instance.NoticeButton(data);
				break;
			case NoticeType.TravelChip:
				// The chips were already added by the travel; the popup only shows them.
				TreasureBoxRewardHandler.instance.TravelReward(data.value);
				break;
			case NoticeType.StaffTreasure:
				TreasureBoxRewardHandler.instance.StartButton();
				break;
			case NoticeType.VideoOffer:
				VideoOfferHandler.instance.StartButton();
				break;
			case NoticeType.SpinWheel:
				SpinDrawHandler.instance.OpenMenuButton();
				break;
			case NoticeType.RatingOurApps:
				PopupMessageHandler.instance.PopupRatingOurAppButton();
				break;
		}
	}

	bool hasNoticeType(NoticeType in_type) {
		for (int i = 0; i < this._noticeList.Count; i++) {
			if (this._noticeList[i].type == in_type) {
				return true;
			}
		}
		return false;
	}

	void RefreshNoticeButtons() {
		if (this.noticeButtons == null) {
			return;
		}
		for (int i = 0; i < this.noticeButtons.Length; i++) {
			if (this.noticeButtons[i] == null) {
				continue;
			}
			if (i < this._noticeList.Count) {
				this.noticeButtons[i].image.sprite = getNoticeSprite(this._noticeList[i]);
				this.noticeButtons[i].gameObject.SetActive(true);
			} else {
				this.noticeButtons[i].gameObject.SetActive(false);
			}
		}
	}

	static Sprite getNoticeSprite(NoticeData in_data) {
		switch (in_data.type) {
			case NoticeType.NewTalent:
				return InterfaceManager.getTalentIcon(in_data.value);
			case NoticeType.NewBuddy:
				return InterfaceManager.getBuddyIconSprite(in_data.value);
			case NoticeType.NewCar:
				return InterfaceManager.getCarIconSprite(in_data.value);
			case NoticeType.TravelChip:
				return InterfaceManager.getSpecialPointSprite();
			case NoticeType.StaffTreasure:
			case NoticeType.VideoOffer:
				return InterfaceManager.getTreasureBoxSprite();
			default:
				// Named like the offline reward title, "Notice_OfflineReward".
				return InterfaceManager.getMainMenu2Sprite("Notice_" + in_data.type.ToString());
		}
	}
}
