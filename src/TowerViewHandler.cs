/*
 * Runs the tower screen: it lays out one box per tower floor from GameData.localTowerMap, shows
 * each floor's building, level and assigned buddy model, and sums the floors' bonuses into the
 * bonus texts. Refresh rebuilds every box. RefreshBoxes, CreateRoom and UnlockFloorAnimation
 * update a single floor. PurchaseFloor and UnlockFloorAnimation share the isBuildDone flag, so
 * only one floor purchase runs at a time. InitTower stops the battle and opens the tower view, and
 * the two close methods switch back. RefreshShopTime counts shop timers down by one on every call,
 * whether or not the tower group is visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TowerViewHandler : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and used by the other tower panels to reach this handler.
	/// </summary>
	public static TowerViewHandler instance;

    /// <summary>
    /// Indexed by floor: Refresh indexes it by enumeration position in localTowerMap, and the other
    /// methods by the floor item's id, so it needs at least as many entries as the map has floors.
    /// </summary>
    public List<TowerBuildingBoxData> boxes = new List<TowerBuildingBoxData>();
    public GameObject group;
    public DragHandler dragHandler;
    /// <summary>
    /// Box for the travel action button, which Refresh shows once the player has reached the travel
    /// level.
    /// </summary>
    public TowerBuildingBoxData groundTower;
    public TowerBuildingBoxData homeTower;
    /// <summary>
    /// Roof piece that UnlockFloorAnimation lifts and drops onto a new floor, and that Refresh
    /// places above the highest floor.
    /// </summary>
    public TowerBuildingBoxData topTower;

    public TowerViewCreateRoomHandler createRoomHandler;
    public TowerViewBuildingInfoHandler buildingInfoHandler;
    public StockViewHandler stockViewHandler;
    public TowerViewTravelHandler travelHandler;
    public SicBoGameHandler sicBoGameHandler;
    public SlotMachineHandler slotMachineHandler;
    public TowerViewCharacterInfoHandler characterInfoHandler;
    public TowerViewPurchaseChipHandler purchaseChipHandler; 

    /// <summary>
    /// False from the moment PurchaseFloor charges for a floor until the last unlock animation
    /// callback finishes, which blocks a second purchase in between.
    /// </summary>
    public ObscuredBool isBuildDone = true;

    public GameObject groundSmoke;
    public GameObject firework;

    public Canvas uiCanvas;
    public Camera towerCamera;

    public Mesh emptyMesh;
    /// <summary>
    /// Indexed directly by a floor's building item id, so it needs an entry for every id in
    /// GameDatabase.towerBuildingMap.
    /// </summary>
    public List<Mesh> meshs = new List<Mesh>();

    public Transform uiTower;

    /// <summary>
    /// Slots 0 to 7 follow the TowerBounsType order used in RefreshBonusText: Attack, Defense,
    /// Talent, Coins, OfflineCoins, Dodge, Critcal, SpecialPoint.
    /// </summary>
    public Text[] towerBonusTexts;

    public SpriteRenderer skyImage;
    public SpriteRenderer groundImage;

    public Material dayMaterial;
    public Material nightMaterial;

    public HumanBodyNode playerModel;

    void Awake()
    {
        instance = this;
    }

    public void PanchBonusText(int in_type)
    {
        // An out-of-range or unset slot is skipped silently.
        if (towerBonusTexts.Length > in_type && towerBonusTexts[in_type] != null)
        {
            // Cancelling the running tween and resetting the scale first lets repeated punches
            // start from normal size instead of adding up.
            LeanTween.cancel(towerBonusTexts[in_type].gameObject);
            towerBonusTexts[in_type].transform.localScale = Vector3.one;
            LeanTween.scale(towerBonusTexts[in_type].gameObject, Vector3.one * 0.3f, 1).setEase(LeanTweenType.punch);
        }
    }

    public void RefreshBonusText()
    {
        // Every slot starts at "0 %", so a bonus type with no unlocked building stays at zero.
        for (int i = 0; i < towerBonusTexts.Length; i++)
        {
            towerBonusTexts[i].text = "0 %";
        }

        // Only unlocked floors with a building (item id 0 or more) add anything. If two floors
        // have the same bonus type, the later one in enumeration order overwrites the text.
        foreach (DataObject.UserUnlockItem item in GameData.localTowerMap.Values)
        {
            if (item.getHasUnlocked() && (int)item.getItemId() >= 0)
            {
                string buddyBonus = string.Empty;

                // An assign id of 0 or more means a buddy works on this floor. Its bonus is
                // appended as text and not added in: level 3 with add value 2 and buddy value 5
                // shows "6+5%".
                if ((int)item.getAssignId() >= 0)
                {
                    buddyBonus = "+" + GameDatabase.towerBuildingMap[item.getItemId()].getBuddyAddValue();
                }


                ObscuredInt total = item.getLevel() * GameDatabase.towerBuildingMap[item.getItemId()].getAddValue();
                // The building's item id doubles as its TowerBounsType, so ids outside the eight
                // cases leave every text unchanged.
                switch ((TowerBounsType)(int)item.getItemId())
                {
                    case TowerBounsType.Attack:
                        towerBonusTexts[0].text = total + buddyBonus + "%";
                        break;
                    case TowerBounsType.Defense:
                        towerBonusTexts[1].text = total + buddyBonus + "%";
                        break;
                    case TowerBounsType.Talent:
                        towerBonusTexts[2].text = total + buddyBonus + "%";
                        break;
                    case TowerBounsType.Coins:
                        towerBonusTexts[3].text = total + buddyBonus + "%";
                        break;
                    case TowerBounsType.OfflineCoins:
                        towerBonusTexts[4].text = total + buddyBonus + "%";
                        break;
                    case TowerBounsType.Dodge:
                        towerBonusTexts[5].text = total + buddyBonus + "%";
                        break;
                    case TowerBounsType.Critcal:
                        towerBonusTexts[6].text = total + buddyBonus + "%";
                        break;
                    case TowerBounsType.SpecialPoint:
                        towerBonusTexts[7].text = total + buddyBonus + "%";
                        break;
                }
            }
        }

    }

    public void PopupBonusDiscriptionButton(int in_index)
    {
        PopupMessageHandler.instance.PopupMiniMessage(InterfaceManager.getCarBonusRewardText(in_index));
    }

	public void CreateRoom(ObscuredInt in_floor, ObscuredInt in_type)
	{
		// Writes the chosen building id into the floor's save data before the box is redrawn from
		// it.
		GameData.localTowerMap[in_floor].setItemId(in_type);

        // if in_type is shop, then set the coin generating time.
        if (GameDatabase.towerBuildingMap[in_type].getBuildingType() == (ObscuredInt)TowerBuildingType.Shop)
        {
            // For shops, the count field holds the seconds left until coins can be collected.
            // RefreshShopTime counts it down.
            GameData.localTowerMap[in_floor].setCount(Formula.towerShopGetCoinTime);
        }

        RefreshBoxes(in_floor);


		// Display firework stuff, and disable after 2 seconds.
		{
			// Deactivating and cancelling first restarts the effect cleanly if a room is built
			// while the last firework is still showing.
			firework.gameObject.SetActive (false);
			LeanTween.cancel (firework.gameObject);


			firework.gameObject.SetActive (true);
			SoundHandler.FireworkSound ();
			// Moving the firework to its own position changes nothing on screen. The tween only
			// acts as a timer: a 1 s delay plus 1 s duration, after which the effect is hidden.
			LeanTween.move (firework.gameObject, firework.transform.position, 1).setDelay (1).setOnComplete (() => {
				firework.gameObject.SetActive (false);
			});
		}


	}

    public void SetBuddyModel(ObscuredInt in_towerIndex ,ObscuredInt in_buddyId)
    {
        // The model is rebuilt only when the buddy id changes, so calling this again from Refresh
        // with the same buddy keeps the existing model.
        if (boxes[in_towerIndex].moveNode.currentBuddyId !=  in_buddyId)
        {
            // Destroy old buddy
            if (boxes[in_towerIndex].moveNode.target != null)
            {
                GameObject.Destroy(boxes[in_towerIndex].moveNode.target.gameObject);
            }

            // swap 3d model
			GameObject temp = Instantiate(Resources.Load("Prefabs/Character/Character/buddy_" + in_buddyId)) as GameObject;

			if (temp != null)
			{
				// Moves the model onto the "Tower" layer. The local transform is then reset so the
				// model sits exactly at the move node's origin.
				InterfaceManager.Change3DModelLayerMask(temp, "Tower");
                temp.transform.SetParent(boxes[in_towerIndex].moveNode.transform);
				temp.transform.localPosition = Vector3.zero;
				temp.transform.localEulerAngles = Vector3.zero;
				temp.transform.localScale = Vector3.one;
				boxes[in_towerIndex].moveNode.target = temp.transform;
                boxes[in_towerIndex].moveNode.Character = temp.GetComponent<AnimatorHandler>();
                boxes[in_towerIndex].moveNode.Character.Play("walk");
                // Recorded only after the model is set up, so the id always matches the model that
                // is showing.
                boxes[in_towerIndex].moveNode.currentBuddyId = in_buddyId;
			}
        }
    }

    public void RemoveBuddyModel(ObscuredInt in_towerIndex)
    {
        // A value of -1 makes the next SetBuddyModel call with any buddy id load a fresh model.
        boxes[in_towerIndex].moveNode.currentBuddyId = -1;

        if (boxes[in_towerIndex].moveNode.target != null)
        {
            GameObject.Destroy(boxes[in_towerIndex].moveNode.target.gameObject);
        }

        // Redraws the texts so the buddy's "+value" disappears from the floor's bonus.
        instance.RefreshBonusText();
    }

    public void PurchaseFloorButton()
    {
        // The press is ignored when dragHandler.isHold is above 0.1, so dragging the tower does
        // not open the purchase dialog.
        if (instance.dragHandler.isHold <= 0.1)
        {
			// Allows buying while the current max floor is below the building count plus one.
			// Otherwise the floor-limit popup is shown.
			if (GameData.localCurrentTowerMaxFloor < GameDatabase.towerBuildingMap.Count + 1)
			{
				SoundHandler.SelectButtonSound();

				// Both costs are derived from the current max floor. PurchaseFloor recomputes them
				// the same way when the player confirms.
				ObscuredInt CurrentTowerLevel = GameData.localCurrentTowerMaxFloor;
				ObscuredInt specialPointCost = Formula.getTowerPurchaseFloorBySpecialPoint(CurrentTowerLevel);
				ObscuredLong costCoin = Formula.getTowerPurchaseFloorByCoin(CurrentTowerLevel);

				// PurchaseFloor is passed as the confirm callback, so nothing is charged until the
				// player accepts.
				PopupMessageHandler.instance.ActionMessage(GameLanguageManager.languageMap[5005], GameLanguageManager.languageMap[1014],
														   GameLanguageManager.languageMap[1015], PurchaseFloor,
													       new PopupMessageHandler.ValueType[] { PopupMessageHandler.ValueType.Coin, PopupMessageHandler.ValueType.SpecialPoint },
													       new ObscuredString[] { new UnitValue(costCoin).value, new UnitValue(specialPointCost).value });
			}
			else
			{
				PopupMessageHandler.instance.PopupFloorLimited();
			}
        }
    }

    public void PurchaseFloor()
    {
        // Ignores the confirm while an earlier unlock animation is still running.
        if (instance.isBuildDone == true)
        {
            ObscuredInt CurrentTowerLevel = GameData.localCurrentTowerMaxFloor;
            ObscuredInt specialPointCost = Formula.getTowerPurchaseFloorBySpecialPoint(CurrentTowerLevel);
            ObscuredLong costCoin = Formula.getTowerPurchaseFloorByCoin(CurrentTowerLevel);

            // A separate hard cap: when the current max floor is above 20, the method returns
            // without showing any message.
            if (CurrentTowerLevel <= 20)
            {
	            // Special points are checked before coins, so when both are short only the
	            // special-point popup appears.
	            if (GameData.HasEnoughSpecialPoint(specialPointCost) == true)
	            {
		            if (GameData.HasEnoughCoin(costCoin) == true)
		            {
			            // Takes the first locked floor in map enumeration order. If every floor is
			            // already unlocked, no currency is spent.
			            foreach (DataObject.UserUnlockItem item in GameData.localTowerMap.Values)
			            {
			                if (item.getHasUnlocked() == false)
			                {
                                // The displayed values and the stored values are both reduced, so
                                // the counters on screen match at once.
                                GameData.displayCoin -= costCoin;
				                GameData.AddCoin(-costCoin);

                                GameData.displaySpecialPoint -= specialPointCost;
				                GameData.AddSpecialPoint(-specialPointCost);

				                // Cleared here and set again only by the final callback of
				                // UnlockFloorAnimation.
				                instance.isBuildDone = false;

				                // Set new db for purchase
				                item.setHasUnlocked(true);
				                // -1 marks the new floor as an empty room with no building.
				                item.setItemId(-1);

				                instance.UnlockFloorAnimation(item.getId());
                                AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.TowerBuilder);

				                // Only purchase one floor.
				                break;
			                }
			            }
		            }
		            else
		            {
                        PopupMessageHandler.instance.PopupNotEnoughCoin();
		            }
	            }
	            else
	            {
                    PopupMessageHandler.instance.PopupNotEnoughSpecialPoint();
	            }
            }
        }
    }

    public void RefreshShopTime()
    {
        // Each call ticks every shop floor's timer down by one. The box is found by the floor's
        // item id, and the count is written through that box's data, which Refresh or RefreshBoxes
        // assigned.
        foreach (DataObject.UserUnlockItem item in GameData.localTowerMap.Values)
        {
            ObscuredInt id = item.getId();

            // The item id check comes first, so the database is never looked up with -1 for an
            // empty room.
            if ((int)item.getItemId() >= 0 && GameDatabase.towerBuildingMap[item.getItemId()].getBuildingType() == (ObscuredInt)TowerBuildingType.Shop)
            {
                ObscuredInt leftSec = item.getCount();

                if (group.activeSelf == true)
                {
                    // Shows the value from before the decrement: with 3 left, the text shows 3 and
                    // the stored count becomes 2.
                    if (leftSec > 0)
                    {
                        boxes[id].timeText.text = TimeManager.instance.SecToStringTime(leftSec);

                        boxes[id].data.setCount(leftSec - 1);

                        boxes[id].timeGroup.SetActive(true);
                    }
                    else
                    {
                        boxes[id].timeText.text = string.Empty;

                        boxes[id].timeGroup.SetActive(false);

                        boxes[id].actionButton.gameObject.SetActive(true);

                        // The looping punch starts only if none is running, so repeated calls at
                        // zero do not restart it.
                        if (LeanTween.isTweening(boxes[id].actionButton.gameObject) == false)
                        {
                            boxes[id].actionButton.transform.localScale = Vector3.one;
                            LeanTween.scale(boxes[id].actionButton.gameObject, Vector3.one * 0.2f, 1).setEase(LeanTweenType.punch).setLoopPingPong();
                        }
                    }
                }
                else
                {
                    // While the tower is hidden, timers still count down but no UI is touched, and
                    // they stop at zero.
                    if (leftSec > 0)
                    {
                        boxes[id].data.setCount(leftSec - 1);
                    }
                }
            }
        }
    }


    // After purchase tower, do animation for new floor.
    public void UnlockFloorAnimation(ObscuredInt in_floor)
    {
        // Same layout constants as RefreshBoxes and Refresh: floor n sits at 31 + 30 × n.
        ObscuredFloat startY = 31;
        ObscuredFloat baseLevelY = 30;

        // Refresh the new floor box.
        RefreshBoxes(in_floor);

        // Hide the new floor until the animation shows it.
        {
            // RefreshBoxes activates an unlocked box, so it is hidden again here and shown in the
            // first animation callback.
            boxes[in_floor].gameObject.SetActive(false);
            boxes[in_floor].transform.localScale = new Vector3(1f, 1f, 1f);
            LeanTween.cancel(boxes[in_floor].gameObject);
            LeanTween.cancel(topTower.gameObject);
        }

        SoundHandler.Play("TalentLaunch");
        // The roof first rises 7 floors above its resting place. For floor 3 it goes to 31 + 30 ×
        // 11 = 361, then in the next step drops to 31 + 30 × 4 = 151, just above the new floor.
        LeanTween.moveLocalY(topTower.gameObject, (float)startY + ((float)baseLevelY * (in_floor + 8)), 1).setEase(LeanTweenType.easeInExpo)
                 .setOnComplete(() =>
                 {
                     boxes[in_floor].gameObject.SetActive(true);

                     SoundHandler.Play("BuildTower");

                     LeanTween.scaleY(boxes[in_floor].gameObject, 1, 0.5f).setEase(LeanTweenType.punch).setOnComplete(() =>
                     {
                         LeanTween.moveLocalY(topTower.gameObject, (float)startY + ((float)baseLevelY * (in_floor + 1)), 0.5f)
                                  .setEase(LeanTweenType.easeInExpo)
                                  .setOnComplete(() =>
                                  {
                                      SoundHandler.Play("TalentExplosion");

                                      LeanTween.cancel(groundSmoke);
                                      // Puts the smoke at the new roof height and at z = -30
                                      // before it is shown.
                                      LeanTween.moveLocal(groundSmoke, new Vector3(0, (float)startY + ((float)baseLevelY * (in_floor + 1)), -30), 0.1f).setOnComplete(() =>
                                      {
                                          SoundHandler.Play("TalentSmoke", 1.3f);

                                          groundSmoke.SetActive(true);
                                      });

                                      LeanTween.scaleY(topTower.gameObject, 0.5f, 0.5f).setEase(LeanTweenType.punch).setOnComplete(() =>
                                      {
                                          LeanTween.move(groundSmoke, groundSmoke.transform.position, 1).setOnComplete(() =>
                                          {
                                              // Raises the drag limit to the new max floor. This
                                              // is read at the end, after PurchaseFloor has
                                              // already stored the new max floor.
                                              dragHandler.outerTop = (float)startY + ((int)GameData.localCurrentTowerMaxFloor * (float)baseLevelY);
                                              
                                              groundSmoke.SetActive(false);
                                              
                                              // Last step of the chain. Only now can PurchaseFloor
                                              // run again.
                                              isBuildDone = true;
                                          });
                                      });
                                  });
            });
        });
    }

    /// <summary>
    /// Redraws one floor box from localTowerMap. Unlike Refresh, it never deactivates a box and
    /// never touches buddy models.
    /// </summary>
    private void RefreshBoxes(ObscuredInt in_floor)
    {
        ObscuredFloat startY = 31;
        ObscuredFloat baseLevelY = 30;

        DataObject.UserUnlockItem userTowerBuilding = GameData.localTowerMap[in_floor];

        boxes[in_floor].data = userTowerBuilding;

        if ((int)userTowerBuilding.getItemId() >= 0)
        {
            // An item id of 0 or more indexes meshs and the building map. An empty room gets
            // emptyMesh and the "empty" label instead.
            boxes[in_floor].mesh.mesh = meshs[userTowerBuilding.getItemId()];
            // Floor index 0 is labelled "2/F" because the home tower is 1/F.
            boxes[in_floor].nameText.text = ((ObscuredInt)(2 + in_floor)).ToString() + "/F  " + GameLanguageManager.languageMap[GameDatabase.towerBuildingMap[userTowerBuilding.getItemId()].getName()];
            boxes[in_floor].levelText.text = "Lv." + userTowerBuilding.getLevel();
            boxes[in_floor].levelText .color = Color.white;
        }
        else
        {
            boxes[in_floor].mesh.mesh = emptyMesh;
            boxes[in_floor].nameText.text = ((ObscuredInt)(2 + in_floor)).ToString() + "/F  " + GameLanguageManager.languageMap[1026];
            boxes[in_floor].levelText.text = string.Empty;
            boxes[in_floor].levelText.color = Color.yellow;
        }

        if (userTowerBuilding.getHasUnlocked() == true)
        {
            boxes[in_floor].gameObject.SetActive(true);
        }

        // Floor 0 sits at y = 31 and floor 2 at 31 + 2 × 30 = 91.
        boxes[in_floor].transform.localPosition = new Vector3(0, (float)startY + (in_floor * (float)baseLevelY), 0);
    }

    // When call refresh, will recreate all boxes with new db.
    public void Refresh()
    {
       // Rebuilds all floor boxes from localTowerMap in enumeration order. It also refreshes buddy
       // models, bonus texts, the drag limit, the roof position and the travel button.
       playerModel.RefreshEquipmentAllModel();

        // First, disable all child
        for (int i = 0; i < boxes.Count; i++)
        {
            // Every box is hidden first, so boxes beyond the map or for locked floors stay hidden.
            boxes[i].gameObject.SetActive(false);
        }

        // setup home box

        homeTower.nameText.text = "1/F " + GameLanguageManager.languageMap[80000];

        // Counts the enumeration position used to index boxes. It can differ from the item id used
        // by the other methods.
        ObscuredInt floor = 0;
        ObscuredFloat startY = 31;
        ObscuredFloat baseLevelY = 30;

        ObscuredInt maxFloor = GameData.localCurrentTowerMaxFloor;

        foreach (DataObject.UserUnlockItem item in GameData.localTowerMap.Values)
        {
            boxes[floor].data = item;

            if ((int)item.getItemId() >= 0)
            {
                boxes[floor].mesh.mesh = meshs[item.getItemId()];
                boxes[floor].nameText.text = ((ObscuredInt)(2 + floor)).ToString() + "/F  " + GameLanguageManager.languageMap[GameDatabase.towerBuildingMap[item.getItemId()].getName()];

                // If level in limited, disable show level.
                if (GameDatabase.towerBuildingMap[item.getItemId()].getMaxLevel() > item.getLevel())
                {
                    boxes[floor].levelText.text = "Lv." + item.getLevel();
                    boxes[floor].levelText.color = Color.white;
                }
                else
                {
                    boxes[floor].levelText.text = GameLanguageManager.languageMap[1027];
                    boxes[floor].levelText.color = Color.yellow;
                }

                if ((int)item.getAssignId() >= 0)
                {
                    // SetBuddyModel indexes boxes by item id, not by this loop's floor counter.
                    SetBuddyModel(item.getId() , item.getAssignId());
                }
            }
            else
            {
                boxes[floor].mesh.mesh = emptyMesh;
                boxes[floor].nameText.text = ((ObscuredInt)(2 + floor)).ToString() + "/F  " + GameLanguageManager.languageMap[1026];
                boxes[floor].levelText.text = string.Empty;
            }

            //Show only unlocked floor.
            if (item.getHasUnlocked() == true)
            {
                boxes[floor].gameObject.SetActive(true);
            }

            boxes[floor].transform.localPosition = new Vector3(0, (float)startY + (floor * (float)baseLevelY), 0);
            boxes[floor].starImage.sprite = InterfaceManager.getStarsIcon(0);
            floor += 1;
        }

        // With 5 floors the drag limit is 31 + 5 × 30 = 181, and the roof is placed at 31 + 4 × 30
        // = 151.
        dragHandler.outerTop = (float)startY + (maxFloor * (float)baseLevelY);

        // Set top building.
        topTower.transform.localPosition = new Vector3(0, (float)startY + ((maxFloor - 1) * (float)baseLevelY), 0);

        RefreshBonusText();


        // Check can travel?
        if (GameData.currentFloor >= Formula.travelLevel)
        {
            groundTower.actionButton.gameObject.SetActive(true);
            LeanTween.cancel(groundTower.actionButton.gameObject);
            groundTower.actionButton.transform.localScale = Vector3.one;
            LeanTween.scale(groundTower.actionButton.gameObject, Vector3.one * 0.2f, 1).setEase(LeanTweenType.punch).setLoopPingPong();
        }
        else
        {
            groundTower.actionButton.gameObject.SetActive(false);
        }
    }

    public void UnlockedPvpButton()
    {
        PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5038]);
    }

    /// <summary>
    /// Opens the tower only if the battle agrees to stop. Otherwise it shows languageMap[5009]. It
    /// does nothing when no BattleManager exists.
    /// </summary>
    public void StartButton()
    {
        if (BattleManager.instance != null)
        { 
            if (BattleManager.instance.StopBattleButton() == true)
            {
                BattleManager.instance.car.status = AIStatus.Waiting;

                StartCoroutine(InitTower());
            }
            else
            {
                PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5009]);
            }
        }
    }

    /// <summary>
    /// Does the same as StartButton: it stops the battle and opens the tower view.
    /// </summary>
    public void PvpButton()
    {
        if (BattleManager.instance != null)
        { 
            if (BattleManager.instance.StopBattleButton() == true)
            {
                BattleManager.instance.car.status = AIStatus.Waiting;

                StartCoroutine(InitTower());
            }
            else
            {
                PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5009]);
            }
        }

    }

    /// <summary>
    /// Opens the tower view behind the loading screen. It closes the top UI, stops the battle, then
    /// runs Refresh and only afterwards makes the tower group visible. The frame and time waits
    /// split this work across several frames before the loading screen is removed.
    /// </summary>
    public IEnumerator InitTower()
    {
        InterfaceManager.instance.CloseTopUIInterface();

        LoadingViewHandler.instance.EnableLoading();

        yield return new WaitForSeconds(0.2f);

        SoundHandler.TowerBackgroundMusic();

        yield return new WaitForEndOfFrame();

        BattleManager.instance.StopAllCoroutines();
        BattleManager.instance.DisableBattle();
        
        BattleManager.instance.status = BattleManager.Status.StopBattle;
        BattleManager.instance.car.StopGame();

        yield return new WaitForEndOfFrame();

        Refresh();

        yield return new WaitForEndOfFrame();

        InterfaceManager.instance.SwitchInterface(InterfaceType.Tower);

        SmoothCamera.instance.DisableCamera();
        
        group.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        // Runs 0.3 s after the group is activated, so the move nodes are repositioned on active
        // objects.
        for (int i = 0; i < boxes.Count; i++)
        {
            boxes[i].moveNode.RefreshNodePosition();
        }

        yield return new WaitForEndOfFrame();

        VisualEffectManager.instance.ClearAttackText();

        LoadingViewHandler.instance.DisableLoading();
    }

    /// <summary>
    /// Returns to the battle and resumes it. It also closes the sub panels, restores the player's
    /// HP and calls PlayerReloadingButton.
    /// </summary>
    public void CloseButton()
    {
        SoundHandler.CloseButtonSound();

        SoundHandler.CityBackgroundMusic();

        InterfaceManager.instance.SwitchInterface(InterfaceType.Battle);
        
        SmoothCamera.instance.EnableCamera();

        group.SetActive(false);

        BattleManager.instance.ContinueBattleButton();

        // Make sure sub interface closed.
        createRoomHandler.CloseButton();
        buildingInfoHandler.CloseButton();
        stockViewHandler.CloseButton();
        travelHandler.CloseButton();

        BattleManager.instance.player.RegenAllHp();

        BattleManager.instance.PlayerReloadingButton();
    }
    
    /// <summary>
    /// The same switch back to the battle view as CloseButton, except that it neither resumes the
    /// battle nor reloads. TowerViewTravelHandler calls it when travelling back to the first city.
    /// </summary>
    public void CloseButtonToOtherCity()
    {
        SoundHandler.CloseButtonSound();

        SoundHandler.CityBackgroundMusic();

        InterfaceManager.instance.SwitchInterface(InterfaceType.Battle);

        SmoothCamera.instance.EnableCamera();

        group.SetActive(false);

        // Make sure sub interface closed.
        createRoomHandler.CloseButton();
        buildingInfoHandler.CloseButton();
        stockViewHandler.CloseButton();
        travelHandler.CloseButton();

        BattleManager.instance.player.RegenAllHp();
    }



    /// <summary>
    /// Maps a point seen by the tower camera to the same screen spot in the UI canvas camera's
    /// world space. z is set to 0 to keep the result on the canvas plane.
    /// </summary>
    public Vector3 WorldPositionToUIPosition(Vector3 in_vector3)
    {
        Vector3 pos = uiCanvas.worldCamera.ScreenToWorldPoint(towerCamera.WorldToScreenPoint(in_vector3));
        pos.z = 0;

        return pos;
    }


    /// <summary>
    /// Dragging is refused while any tower sub panel or the action popup is active.
    /// </summary>
    public bool CanDrag()
    {
        // This function is used to check the tower can drag or not?
        if (createRoomHandler.gameObject.activeSelf == true)
        {
            return false;
        }

        if (buildingInfoHandler.gameObject.activeSelf == true)
        {
            return false;
        }

        if (stockViewHandler.gameObject.activeSelf == true)
        {
            return false;
        }

        if (travelHandler.gameObject.activeSelf == true)
        {
            return false;
        }

        if (PopupMessageHandler.instance.actionMessage.gameObject.activeSelf == true)
        {
            return false;
        }

        if (sicBoGameHandler.gameObject.activeSelf == true)
        {
            return false;
        }

        if (slotMachineHandler.gameObject.activeSelf == true)
        {
            return false;
        }

        if (characterInfoHandler.gameObject.activeSelf == true)
        {
            return false;
        }
        
        if (purchaseChipHandler.gameObject.activeSelf == true)
        {
            return false;
        }

        return true;
    }

}
