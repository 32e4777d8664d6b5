/*
 * Shows the detail panel for the selected defender and carries out its unlock or level-up
 * purchase. The defender handler calls Refresh with a slot index. Refresh reads that slot's
 * UserUnlockItem and database entry, reloads the 3D model only when the index changes, animates
 * the DP bars, and decides whether the slot is buyable, maxed or locked. LevelUpAndUnlockButton
 * spends coins or diamonds, updates the item, and refreshes the whole defender handler, which
 * calls Refresh here again.
 */
using UnityEngine;
using UnityEngine.UI;

using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
public class CaptureViewDefenderDetailBox : MonoBehaviour 
{
	public UserUnlockItem userData;
	public CaptureDefenderDatabase defenderDatabase;
	public Text nameText;
	public Transform defenderGroup;
	public GameObject defenderModel;
	public Text levelText;
	public Text dpText;
	public Image baseDpBar;
	public Image extraDpBar;

	public Button unlockButton;

	public GameObject lockedGroup;
	public Text lockedText;
	public Text functionText;
	public Image costIcon;
	public Text costText;



	/// <summary>
	/// Index of the loaded model; -1 means no model yet, so the first Refresh always loads one.
	/// </summary>
	ObscuredInt modelIndex = -1;


	public void Refresh(ObscuredInt in_index)
	{
		userData = CaptureViewHandler.instance.defenderHandler.boxes[in_index].data;
		defenderDatabase = GameDatabase.captureDefenderMap[userData.getId()];
		if (modelIndex != in_index)
		{
			if (defenderModel != null)
			{
				Destroy(defenderModel);
			}
			// The slot index also builds the prefab path, so slot order must match the numbering
			// of the defender prefabs.
			defenderModel = Instantiate(Resources.Load("Prefabs/Character/Enemy/defender_" + in_index)) as GameObject;
			defenderModel.transform.SetParent(defenderGroup);
			defenderModel.transform.localPosition = Vector3.zero;
			defenderModel.transform.localScale = Vector3.one;
			defenderModel.transform.localEulerAngles = Vector3.zero;
			InterfaceManager.Change3DModelLayerMask(defenderModel, "UI3Dmodel_CaptureDefender");
			modelIndex = in_index;
		}
		nameText.text = GameLanguageManager.languageMap[defenderDatabase.getName()];
		levelText.text = userData.getLevel() + " / " + Formula.maxCaptureDefenderLevel;

		string addDPString = string.Empty;

		// Each level past 1 adds one more base DP. For example, level 3 with base 50 gives extra
		// 100 and the text "50 + 100".
		ObscuredInt extraDp = ((userData.getLevel()-1) * defenderDatabase.getBaseDp());
		if (userData.getLevel() > 1)
		{
			addDPString = " + " + extraDp;
		}
		dpText.text = defenderDatabase.getBaseDp() + addDPString;


		LeanTween.cancel(baseDpBar.gameObject);
		LeanTween.cancel(extraDpBar.gameObject);

		baseDpBar.rectTransform.sizeDelta = new Vector2(0, 20);
		extraDpBar.rectTransform.sizeDelta = new Vector2(0, 20);

		float maxBaseDp = 193;
		float maxExtraDp = 3667;
		float maxDpLength = 100;
		float extraDpLength = 120;

		// Bar widths are scaled against fixed maxima: base 50 gives 50 / 193 * 100 ≈ 25.9. The
		// extra bar (100 / 3667 * 120 ≈ 3.3) starts only after the base tween completes, and only
		// above level 1.
		LeanTween.value(baseDpBar.gameObject, 0, (int)defenderDatabase.getBaseDp() / maxBaseDp * maxDpLength, 0.3f).setOnUpdate((float in_float)=>{
			baseDpBar.rectTransform.sizeDelta = new Vector2(in_float, 15);
		}).setOnComplete(()=>{
			if (userData.getLevel() > 1)
			{
				LeanTween.value(extraDpBar.gameObject, 0, (int)extraDp / maxExtraDp * extraDpLength, 0.3f).setOnUpdate((float in_float)=>{
					extraDpBar.rectTransform.sizeDelta = new Vector2(in_float, 15);
				});
			}
		});

		// Suppose slots 0 and 1 are unlocked: NextItemIndex returns 3. Slots 0 to 2, including the
		// first locked one, can then be bought or levelled, while later slots show as locked.
		if (NextItemIndex() > in_index)
		{
			lockedGroup.SetActive(false);
			if (userData.getHasUnlocked())
			{
				functionText.text = GameLanguageManager.languageMap[1052];
			}
			else
			{
				functionText.text = GameLanguageManager.languageMap[1093];
			}

			if (userData.getLevel() < 20)
			{
				unlockButton.gameObject.SetActive(true);
				if (userData.getHasUnlocked())
				{
					costIcon.sprite = InterfaceManager.getCoinSprite();
					costText.text = new UnitValue(defenderDatabase.getLevelUpCost()).value;
				}
				else
				{
					switch(defenderDatabase.getUnlockType())
					{
						case UnlockType.Coin:
						{
							costIcon.sprite = InterfaceManager.getCoinSprite();
							break;
						}
						case UnlockType.Diamond:
						{
							costIcon.sprite = InterfaceManager.getDiamondSprite();
							break;
						}
					}
					costText.text = defenderDatabase.getUnlockValue().ToString();
				}
			}
			else
			{
				unlockButton.gameObject.SetActive(false);
			}
		}
		else
		{
			unlockButton.gameObject.SetActive(false);
			lockedGroup.SetActive(true);
			// A locked slot names the defender before it, found at in_index - 1 in the database.
			lockedText.text = GameLanguageManager.languageMap[2052] + "\n" + GameLanguageManager.languageMap[GameDatabase.captureDefenderMap[in_index-1].getName()];
		}


	}

	/// <summary>
	/// Does nothing once the level reaches Formula.maxCaptureDefenderLevel. A successful purchase
	/// subtracts the cost from the display field and, through AddCoin or AddDiamond, from the
	/// stored balance. It then refreshes the handler, which redraws this panel. A shortfall only
	/// shows a popup.
	/// </summary>
	public void LevelUpAndUnlockButton()
	{
		if (userData.getLevel() < Formula.maxCaptureDefenderLevel)
		{
			if (userData.getHasUnlocked())
			{
				//level up
				ObscuredLong useCoin = (int)defenderDatabase.getLevelUpCost();
				if (GameData.HasEnoughCoin(useCoin))
				{
					GameData.displayCoin -= useCoin;
					GameData.AddCoin(-useCoin);
					userData.setLevel(userData.getLevel() + 1);
					CaptureViewHandler.instance.defenderHandler.Refresh();
					VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.SmallSuccess, unlockButton.transform.position);
					
					SoundHandler.UISmallLevelUpButton();
				}
				else
				{
					PopupMessageHandler.instance.PopupNotEnoughCoin();
				}
			}
			else
			{
				//check require
				switch(defenderDatabase.getUnlockType())
				{
					// Normal defenders unlock at no cost.
					case UnlockType.Normal:
					{
						userData.setHasUnlocked(true);
						CaptureViewHandler.instance.defenderHandler.Refresh();
						break;
					}
					case UnlockType.Coin:
					{	
						ObscuredLong useCoin = (int)defenderDatabase.getUnlockValue();
						if (GameData.HasEnoughCoin(useCoin))
						{
							GameData.displayCoin -= useCoin;
							GameData.AddCoin(-useCoin);
							userData.setHasUnlocked(true);
							CaptureViewHandler.instance.defenderHandler.Refresh();
							VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.SmallSuccess, unlockButton.transform.position);
							SoundHandler.SmallSuccessSound();
						}
						else
						{
							PopupMessageHandler.instance.PopupNotEnoughCoin();
						}
						break;
					}
					case UnlockType.Diamond:
					{
						ObscuredInt useDiamond = defenderDatabase.getUnlockValue();
						if (GameData.HasEnoughDiamond(useDiamond))
						{
							GameData.displayDiamond -= useDiamond;
							GameData.AddDiamond(-useDiamond);
							userData.setHasUnlocked(true);
							CaptureViewHandler.instance.defenderHandler.Refresh();
							VisualEffectManager.instance.PSVisualEffect(UIParticleSystemType.SmallSuccess, unlockButton.transform.position);
							SoundHandler.SmallSuccessSound();
							UnityAnalyticsManager.UserUseDiamondDataEvent(UserUseDiamondDataEventType.Capture_UnlockDefender);
						}
						else
						{
							PopupMessageHandler.instance.PopupNotEnoughDiamond();
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks the defender map in enumeration order and stops at the first locked item, giving 1
	/// plus the number of unlocked items before it. If every item is unlocked, it gives the map
	/// count plus 1.
	/// </summary>
	ObscuredInt NextItemIndex()
	{
		ObscuredInt index = 1;
		foreach(UserUnlockItem unlockItem in GameData.localCaptureDefenderMap.Values)
		{
			if (unlockItem.getHasUnlocked())
				index += 1;
			else
				return index;
		}

		return index;
	}
}
