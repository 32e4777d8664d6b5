using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Runs one slot machine round from its tower room: the player picks a stake, spins the three
/// reels, stops each one, and the round is paid out when the last reel has settled and calls
/// EndGameButton.
/// </summary>
public class SlotMachineHandler : MonoBehaviour
{
	public GameObject group;
	public Text coinText;
	public Text revenueText;
	public Text betText;
	public Button startButton;
	/// <summary>
	/// Icons by reel item id; the reels draw ids 0..6, so it needs seven entries.
	/// </summary>
	public List<Sprite> slotImages = new List<Sprite>();
	public List<SlotMachineBoxAnimation> machineBoxes = new List<SlotMachineBoxAnimation>();
	public List<Button> selectBetButtons = new List<Button>();
	public ObscuredLong _coin;
	public ObscuredLong _revenue;
	private ObscuredInt _selectedBetIndex = 0;
	private ObscuredLong _bet;
	private ObscuredBool _isPlaying = false;
	// Three equal items pay the stake times tripleRate, exactly two equal pay it times pairRate,
	// otherwise the stake (taken when the reels start) is lost.
	private ObscuredInt tripleRate = 10;
	private ObscuredInt pairRate = 2;

	public int getIsDoneCount()
	{
		int count = 0;
		for (int i = 0; i < machineBoxes.Count; i++)
		{
			if (machineBoxes[i].IsDone())
			{
				count++;
			}
		}
		return count;
	}

	private ObscuredInt getBetValue(ObscuredInt in_index)
	{
		switch (in_index)
		{
			case 0: return 100;
			case 1: return 500;
			case 2: return 1000;
			default: return 0;
		}
	}

	public void SwitchBetButton(int in_index)
	{
		// The stake cannot change while the reels run, as that round was paid for at the old one.
		if (_isPlaying)
		{
			return;
		}
		SoundHandler.SelectButtonSound();
		_selectedBetIndex = in_index;
		for (int i = 0; i < selectBetButtons.Count; i++)
		{
			selectBetButtons[i].image.sprite = InterfaceManager.getEnoughButtonSprite(i == _selectedBetIndex);
		}
		betText.text = "$" + getBetValue(_selectedBetIndex);
	}

	public void OpenButton()
	{
		if (!gameObject.activeSelf)
		{
			_coin = GameData.displayCoin;
			coinText.text = new UnitValue(_coin).value;
			revenueText.text = "0";
			revenueText.color = InterfaceManager.getNumberValueColor(_revenue);
			betText.text = "$" + getBetValue(_selectedBetIndex);
			gameObject.SetActive(true);
			LeanTween.cancel(group);
			LeanTween.scale(group, Vector3.one * 0.2f, 0.5f).setEase(LeanTweenType.punch);
		}
	}

	/// <summary>
	/// Takes the stake and starts every reel; refused while a round runs or when the coins are
	/// short.
	/// </summary>
	public void StartButton()
	{
		if (_isPlaying)
		{
			return;
		}
		_bet = getBetValue(_selectedBetIndex);
		if (GameData.HasEnoughCoin(_bet))
		{
			SoundHandler.DropCoinSound();
			GameData.displayCoin -= _bet;
			GameData.AddCoin(-_bet);
			_coin = GameData.displayCoin;
			LeanTween.cancel(coinText.gameObject);
			coinText.text = new UnitValue(_coin).value;
			_isPlaying = true;
			startButton.image.sprite = InterfaceManager.getEnoughButtonSprite(false);
			for (int i = 0; i < machineBoxes.Count; i++)
			{
				machineBoxes[i].Init();
				machineBoxes[i].StartAnimation();
			}
		}
		else
		{
			PopupMessageHandler.instance.PopupNotEnoughCoin();
		}
	}

	/// <summary>
	/// Called by the last reel once all three have settled; pays the round once, whichever reels
	/// call it.
	/// </summary>
	public void EndGameButton()
	{
		if (!_isPlaying || getIsDoneCount() < machineBoxes.Count)
		{
			return;
		}
		_isPlaying = false;
		startButton.image.sprite = InterfaceManager.getEnoughButtonSprite(true);
		ObscuredInt a = machineBoxes[0].currentItemId;
		ObscuredInt b = machineBoxes[1].currentItemId;
		ObscuredInt c = machineBoxes[2].currentItemId;
		ObscuredLong payout = 0;
		if (a == b && b == c)
		{
			payout = _bet * tripleRate;
		}
		else if (a == b || b == c || a == c)
		{
			payout = _bet * pairRate;
		}
		ObscuredLong revenue = payout - _bet;
		if (payout > 0)
		{
			GameData.AddCoin(payout);
			GameData.displayCoin += payout;
			SoundHandler.Play("TalentCoin");
		}
		else
		{
			SoundHandler.Play("Dying");
		}
		LeanTween.cancel(coinText.gameObject);
		ObscuredLong oldCoin = _coin;
		_coin = GameData.displayCoin;
		LeanTween.value(coinText.gameObject, oldCoin, _coin, 0.5f).setOnUpdate((float in_float) =>
		{
			coinText.text = new UnitValue(in_float).value;
		});
		_revenue += revenue;
		revenueText.text = _revenue.ToString();
		revenueText.color = InterfaceManager.getNumberValueColor(_revenue);
		VisualEffectManager.instance.TextEffect(coinText.transform.position, revenue.ToString(), InterfaceManager.getNumberValueColor(revenue), transform, 30f);
		GameData.AddCountingData(CountingDataType.SlotMachineRevenue, revenue);
		AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.SlotMachineMaster);
		AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.SuperGambler);
	}

	/// <summary>
	/// Refused while the reels run, so a paid round is never dropped unsettled.
	/// </summary>
	public void CloseButton()
	{
		if (_isPlaying)
		{
			return;
		}
		SoundHandler.CloseButtonSound();
		gameObject.SetActive(false);
		_revenue = 0;
		revenueText.text = "0";
		revenueText.color = InterfaceManager.getNumberValueColor(_revenue);
	}
}
