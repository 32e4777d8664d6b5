/*
 * Keeps the local list of battle logs and shows it as a scrolling list of rows. AddBattleLog
 * builds a UserBattleLog from a capture location or a rank entry, stores it in
 * GameData.localUserBattleLogMap under a tick-derived id, and updates the new-log tip. Refresh
 * runs on opening and after clearing. It deletes logs older than removeLogSec, orders the rest by
 * age, fills one row per log, and clears each log's new flag. getFakeDateTime returns a random
 * earlier timestamp suited to the dated AddBattleLog overloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataObject;

using CodeStage.AntiCheat.ObscuredTypes;
public class CaptureViewBattleLogHandler : MonoBehaviour 
{
	public GameObject group;
	public Color attackerNameColor;
	public Color defenderNameColor;
	public Transform scrollRectOption;
	public GameObject tips;
	/// <summary>
	/// Rows are pooled. Entry 0 is also the template that is cloned when there are more logs than
	/// rows, so the list needs at least one box before any log can be shown. Rows are only hidden,
	/// never destroyed.
	/// </summary>
	public List<CaptureViewBattleLogBoxData> boxes = new List<CaptureViewBattleLogBoxData>();

	/// <summary>
	/// Age limit in seconds (259200 = 3 days). Refresh deletes older logs from the stored map
	/// itself, not just from the view.
	/// </summary>
	ObscuredLong removeLogSec = 259200;
	/// <summary>
	/// Age in seconds (86400 = 1 day) from which a row shows the full stored date instead of a
	/// relative count.
	/// </summary>
	ObscuredLong displayEasyTimeSec = 86400;

	void Refresh()
	{
		for (int i = 0; i < boxes.Count; i++)
		{
			boxes[i].gameObject.SetActive(false);
		}

		// The keys are copied to a separate list first, so entries can be removed from the map
		// while looping.
		List<ObscuredInt> removeLogKey = new List<ObscuredInt>(GameData.localUserBattleLogMap.Keys);
		for (int i = removeLogKey.Count-1; i >= 0; i--)
		{
			DateTime utcTime = UnbiasedTime.Instance.Now();
			// A log's age is the current unbiased time minus its stored ticks, measured from
			// DateTime.MinValue to get seconds. Stored ticks must not be later than now, because
			// the DateTime constructor rejects a negative tick count.
			DateTime tempdt = new DateTime(utcTime.Ticks - GameData.localUserBattleLogMap[removeLogKey[i]].getTimeValue());

			TimeSpan timeSpan = tempdt.Subtract(DateTime.MinValue);
			double sec = timeSpan.TotalSeconds;
			if (sec > removeLogSec)
			{
				GameData.localUserBattleLogMap.Remove(removeLogKey[i]);
			}
		}


		List<ObscuredInt> sortingKey = new List<ObscuredInt>();
		List<ObscuredDouble> sortingValue = new List<ObscuredDouble>();
		foreach (UserBattleLog userBattleLog in GameData.localUserBattleLogMap.Values)
		{
			sortingKey.Add(userBattleLog.getId());

			DateTime utcTime = UnbiasedTime.Instance.Now();
			DateTime tempdt = new DateTime(utcTime.Ticks - userBattleLog.getTimeValue());
			TimeSpan timeSpan = tempdt.Subtract(DateTime.MinValue);
			sortingValue.Add(timeSpan.TotalSeconds);
		}

		// Both lists are filled in the same foreach, so position i in each refers to the same log.
		// The ids are then ordered by those ages using the Lower option.
		List<ObscuredInt> sortedKey = Formula.SortingDictionaryByDoubleValue(sortingKey, sortingValue, SortingLayer.Lower);

		for (int i = 0; i < sortedKey.Count; i++)
		{
			ObscuredInt index = i;
			UserBattleLog data = GameData.localUserBattleLogMap[sortedKey[i]];

			// An existing row is reused as is. Since i grows by one per log, at most one row is
			// cloned per pass, and only once the pool is used up.
			if (boxes.Count > index)
			{

			}
			else
			{
				GameObject ob = Instantiate(boxes[0].gameObject) as GameObject;
				ob.transform.SetParent(scrollRectOption);
				ob.transform.localScale = Vector3.one;
				boxes.Add(ob.GetComponent<CaptureViewBattleLogBoxData>());
			}

			boxes[index].gameObject.SetActive(true);
			boxes[index].playerIcon.sprite = InterfaceManager.getCharacterIconSprite(data.getIconIndex());
			boxes[index].titleText.text = GameLanguageManager.languageMap[data.getIsAttacker() ? 1088 : 1089];
			boxes[index].frame.sprite = data.getIsAttacker() ? InterfaceManager.getMainMenuSprite("Pvp_Attacker_frame") : InterfaceManager.getMainMenuSprite("Pvp_Defender_frame");
			boxes[index].nameText.text = data.getName();
			boxes[index].levelText.text = "Lv. " + data.getLevel();
			boxes[index].winGroup.SetActive(data.getIsWin());
			boxes[index].loseGroup.SetActive(!data.getIsWin());

			Transform barTransform = boxes[index].winGroup.transform;
			Vector3 barV = data.getIsAttacker() ? new Vector3(-10, -92, 0) : new Vector3(-10, -75, 0) ;
			boxes[index].loseGroup.transform.localPosition = barV;
			barTransform.localPosition = barV;

			boxes[index].attackScoreGroup.SetActive(false);
			if (data.getIsAttacker())
			{
				boxes[index].titleText.color = attackerNameColor;
				boxes[index].attackScoreGroup.SetActive(true);
				boxes[index].scoreText.text = Formula.IntToScoreFormatString(data.getScore());
			}
			else
			{
				boxes[index].titleText.color = defenderNameColor;
			}

			DateTime utcTime = UnbiasedTime.Instance.Now();
			DateTime tempdt = new DateTime(utcTime.Ticks - data.getTimeValue());
			TimeSpan timespan = tempdt.Subtract(DateTime.MinValue);
			double sec = timespan.TotalSeconds;


			// The relative text uses a single unit, read from a DateTime built from the age. For
			// example, 45 s gives Second 45, 150 s gives Minute 2, and 7300 s gives Hour 2. Below
			// one day, Hour equals the whole number of hours.
			if (sec >= displayEasyTimeSec)
			{
				boxes[index].timeText.text = new DateTime(data.getTimeValue()).ToString();
			}
			else
			{
				if (sec < 60)
				{
					boxes[index].timeText.text = new DateTime().AddSeconds(sec).Second.ToString() + " " + GameLanguageManager.languageMap[1087] + " " + GameLanguageManager.languageMap[1084];
				}
				else if (sec < 3600)
				{
					boxes[index].timeText.text = new DateTime().AddSeconds(sec).Minute.ToString() + " " + GameLanguageManager.languageMap[1086] + " " + GameLanguageManager.languageMap[1084];
				}
				else
				{
					boxes[index].timeText.text = new DateTime().AddSeconds(sec).Hour.ToString() + " " + GameLanguageManager.languageMap[1085] + " " + GameLanguageManager.languageMap[1084];
				}
			}

			// The new marker shows once, then the flag is cleared, so the next Refresh and
			// HasNewLog no longer count this log.
			boxes[index].newGroup.SetActive(data.getIsNew());
			data.setIsNew(false);
		}

		RefreshLogTips();
	}

	/// <summary>
	/// Cancelling the tween and resetting the scale before the punch keeps repeated taps from
	/// stacking animations.
	/// </summary>
	public void OpenButton()
	{
		SoundHandler.SelectButtonSound();
		gameObject.SetActive(true);
		group.SetActive(true);
		group.transform.localScale = Vector3.one;
		LeanTween.cancel(group);
		LeanTween.scale(group, Vector3.one * 0.2f, 1.0f).setEase(LeanTweenType.punch);
		Refresh();
	}
	public void CloseButton()
	{
		SoundHandler.CloseButtonSound();
		LeanTween.cancel(group);
		gameObject.SetActive(false);
	}
	public void ClearBattleLogButton()
	{
		SoundHandler.SelectButtonSound();
		GameData.localUserBattleLogMap.Clear();
		Refresh();
	}

	/// <summary>
	/// Takes the latest of the player's last-login tick and all log times, then returns a random
	/// moment between that time and now. For example, if that time was 600 s ago, the result is 1
	/// to 599 s in the past. When the value is 0, it returns 300 to 1799 s before now, because
	/// Unity's integer Random.Range excludes its maximum.
	/// </summary>
	public DateTime getFakeDateTime()
	{
		ObscuredLong playerLastLoginBattle = GameData.localPlayerInfoMap[0].getUserLastLoginTick();
		foreach(UserBattleLog userBattleLog in GameData.localUserBattleLogMap.Values)
		{
			if (userBattleLog.getTimeValue() > playerLastLoginBattle)
				playerLastLoginBattle = userBattleLog.getTimeValue();
		}

		if (playerLastLoginBattle != 0)
		{
			Debug.Log("getFakeDateTime(): " + playerLastLoginBattle);
			DateTime utcTime = UnbiasedTime.Instance.Now();
			DateTime tempdt = new DateTime(utcTime.Ticks - playerLastLoginBattle);
			TimeSpan timeSpan = tempdt.Subtract(DateTime.MinValue);
			double sec = timeSpan.TotalSeconds;
			return UnbiasedTime.Instance.Now().AddSeconds(-UnityEngine.Random.Range(1, (int)sec));
		}
		else
		{
			return UnbiasedTime.Instance.Now().AddSeconds(-UnityEngine.Random.Range(300, 1800));
		}
	}

	public void AddBattleLog(UserCaptureLocation in_location, bool in_isAttacker, bool in_isWin, ObscuredInt in_score)
	{
		AddBattleLog(in_location, in_isAttacker, in_isWin, in_score, UnbiasedTime.Instance.Now());
	}

	public void AddBattleLog(UserCaptureLocation in_location, bool in_isAttacker, bool in_isWin, ObscuredInt in_score, DateTime in_dateTime)
	{
		
		UserBattleLog userBattleLog = new DataObject.UserBattleLog();
		// The 64-bit tick count is cast to int, which keeps only its low 32 bits in an unchecked
		// context. That id is also the map key, so each log needs a timestamp that gives a
		// distinct value.
		userBattleLog.setId((int)in_dateTime.Ticks);
		userBattleLog.setIconIndex(in_location.getPlayerIcon());
		userBattleLog.setIsAttacker(in_isAttacker);
		userBattleLog.setName(in_location.getPlayerName());
		userBattleLog.setLevel(in_location.getLevel());
		userBattleLog.setScore(in_score);
		userBattleLog.setIsWin(in_isWin);
		userBattleLog.setIsNew(true);
		userBattleLog.setTimeValue(in_dateTime.Ticks);
		GameData.localUserBattleLogMap.Add(userBattleLog.getId(), userBattleLog);
		RefreshLogTips();
	}

	public void AddBattleLog(CaptureRankData in_location, bool in_isAttacker, bool in_isWin, ObscuredInt in_score)
	{
		AddBattleLog(in_location, in_isAttacker, in_isWin, in_score, UnbiasedTime.Instance.Now());
	}

	public void AddBattleLog(CaptureRankData in_location, bool in_isAttacker, bool in_isWin, ObscuredInt in_score, DateTime in_dateTime)
	{
		UserBattleLog userBattleLog = new DataObject.UserBattleLog();
		userBattleLog.setId((int)in_dateTime.Ticks);
		userBattleLog.setIconIndex(in_location.icon);
		userBattleLog.setIsAttacker(in_isAttacker);
		userBattleLog.setName(in_location.name);
		userBattleLog.setLevel(in_location.level);
		userBattleLog.setIsWin(in_isWin);
		userBattleLog.setIsNew(true);
		userBattleLog.setTimeValue(in_dateTime.Ticks);
		GameData.localUserBattleLogMap.Add(userBattleLog.getId(), userBattleLog);
		RefreshLogTips();
	}

	/// <summary>
	/// Shows the tip with a looping ping-pong punch while any log is new, and hides it otherwise.
	/// The tween is cancelled first in both branches, so only one loop ever runs.
	/// </summary>
	public void RefreshLogTips()
	{
		if (HasNewLog())
		{
			LeanTween.cancel(tips);
			tips.transform.localScale = Vector3.one;
			LeanTween.scale(tips, Vector3.one * 0.3f, 1.0f).setEase(LeanTweenType.punch).setLoopPingPong();
			tips.SetActive(true);
		}
		else
		{
			LeanTween.cancel(tips);
			tips.SetActive(false);
		}
	}
	/// <summary>
	/// Returns at the first log whose new flag is set; an empty map gives false.
	/// </summary>
	public bool HasNewLog()
	{
		foreach(UserBattleLog userBattleLog in GameData.localUserBattleLogMap.Values)
		{
			if (userBattleLog.getIsNew())
				return true;
		}
		return false;
	}
}
