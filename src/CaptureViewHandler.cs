/*
 * Runs the capture map screen. CaptureViewHandler is a singleton set in Awake. It allows entry
 * only at a high enough city level and pauses the running battle. A coroutine then fetches
 * opponent records from a server and writes them into the GameData.localCaptureLocation slots,
 * after which the view opens and each slot is drawn by its CaptureViewMapDataBox. Refresh(true)
 * rebuilds every box, while Refresh(false) rebuilds only boxes whose state changed but still
 * updates countdown texts. A tap on a box either collects a diamond from the player's own slot or,
 * after confirmation, copies a rival slot into GameData.capturePvpLocationData and switches to
 * battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class CaptureViewHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. CaptureViewMapDataBox reaches the handler, its group and its layerGroup
    /// through this field.
    /// </summary>
    public static CaptureViewHandler instance;

    /// <summary>
    /// Inner panel. OpenButton hides it while data loads, OpenView shows it, and CloseButton hides
    /// it. The handler's own GameObject is toggled separately.
    /// </summary>
    public GameObject group;

    public Text coinText;

    public Text diamondText;

    public CaptureViewBattleLogHandler battleLogHandler;
    public CaptureViewDefenderHandler defenderHandler;
    public CaptureViewTeamHandler teamHandler;
    public CaptureViewRankHandler rankHandler;

    /// <summary>
    /// Box i is always paired with GameData.localCaptureLocation[i], so that collection needs keys
    /// 0 through boxes.Count - 1.
    /// </summary>
    public List<CaptureViewMapDataBox> boxes = new List<CaptureViewMapDataBox>();

    /// <summary>
    /// Timer icon for a rival slot that is still on attack cooldown. An own slot waiting for its
    /// reward shows the diamond sprite instead.
    /// </summary>
    public Sprite attackIcon;

    /// <summary>
    /// Parent passed to the "+ 1" text effect when a diamond is collected.
    /// </summary>
    public Transform layerGroup;

    public Button defenderButton;
    public Button teamButton;
    public Button rankButton;
    public Button battleLogButton;
    public Button pvpWorldButton;

    #region 幣鑽

    /// <summary>
    /// Shows the display values rather than the stored balances, formatted through UnitValue.
    /// Called after a diamond is collected so the header matches GameData.displayDiamond.
    /// </summary>
    public void RefreshCoinAndDiamond()
    {
        coinText.text = new UnitValue(GameData.displayCoin).value;
        diamondText.text = new UnitValue(GameData.displayDiamond).value;
    }

    #endregion

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        RefreshPvpButton();
    }

    /// <summary>
    /// Forced redraw of every box, used after slot data has been replaced.
    /// </summary>
    private void Refresh()
    {
        Refresh(true);
    }

    /// <summary>
    /// Hides the world PvP button while the local tutorial index is 13 or less. Once the button is
    /// shown, it uses the locked sprite while the highest city level is 35 or less. Example:
    /// tutorial 14 and city level 35 gives a shown but locked button; city level 36 gives the
    /// normal sprite, the same threshold OpenButton checks with &gt;= 36.
    /// </summary>
    public void RefreshPvpButton ()
    {
        if ((int)GameData.localTutorialIndex <= 13)
        {
            pvpWorldButton.gameObject.SetActive(false);
        }
        else
        {
            pvpWorldButton.gameObject.SetActive(true);
            if ((long)GameData.getCountingData(CountingDataType.HighestCityLevel) <= 35)
            {
                pvpWorldButton.image.sprite = InterfaceManager.getMainMenuSprite("Pvp_button_locked");
            }
            else
            {
                pvpWorldButton.image.sprite = InterfaceManager.getMainMenuSprite("Pvp_button");
            }
        }
    }

    /// <summary>
    /// Puts each box in one of four states. An own slot with its reward ready is Owner, and with a
    /// reward countdown it is Owner_WaitingForDiamond. A rival slot that can be attacked is
    /// OtherPlayer, and one still on attack cooldown is OtherPlayer_WaitingForAttack. With in_bool
    /// false, a box's widgets are set up again only when its state changes. Countdown texts are
    /// rewritten on every call either way.
    /// </summary>
    public void Refresh(bool in_bool)
    {
        for (int i = 0; i < boxes.Count; i++)
        {
            // Relinked on every pass because the coroutine and the Copy methods may have
            // overwritten the slot record.
            boxes[i].data = GameData.localCaptureLocation[i];
            // Ownership is decided by comparing the slot's stored player id with the signed-in
            // user's game id.
            if (GameData.localCaptureLocation[i].getPlayerId() == StaticHelper.GetUserProfile().getUserGameID())
            {
                // A reward time of zero or below means the reward is ready, so the diamond button
                // shows.
                if (GameData.localCaptureLocation[i].getRewardTime() <= 0)
                {
                    if (in_bool || boxes[i].status != CaptureViewMapDataBox.Status.Owner)
                    {
                        boxes[i].status = CaptureViewMapDataBox.Status.Owner;
                        boxes[i].ownerGroup.SetActive(true);
                        boxes[i].otherPlayerGroup.SetActive(false);
                        boxes[i].timeGroup.SetActive(false);
                        boxes[i].gameObject.SetActive(true);
                        boxes[i].actionButtonAttack.gameObject.SetActive(false);
                        boxes[i].actionButtonDiamond.gameObject.SetActive(true);
                        boxes[i].mapImage.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (in_bool || boxes[i].status != CaptureViewMapDataBox.Status.Owner_WaitingForDiamond)
                    {
                        boxes[i].status = CaptureViewMapDataBox.Status.Owner_WaitingForDiamond;
                        boxes[i].ownerGroup.SetActive(true);
                        boxes[i].otherPlayerGroup.SetActive(false);
                        boxes[i].timeGroup.SetActive(true);
                        boxes[i].timeImage.sprite = InterfaceManager.getDiamondSprite();
                        boxes[i].actionButtonAttack.gameObject.SetActive(false);
                        boxes[i].actionButtonDiamond.gameObject.SetActive(false);
                        boxes[i].mapImage.gameObject.SetActive(true);

                    }
                    // Sits outside the state-change guard, so the countdown advances on each
                    // RefreshTime call.
                    boxes[i].timeText.text = TimeManager.instance.SecToStringTime(GameData.localCaptureLocation[i].getRewardTime());
                }
            }
            else
            {
                if (GameData.localCaptureLocation[i].getNextAttackTime() <= 0)
                {
                    // The rival's icon, name, level and DP are written only when forced or when
                    // the state changes, so code that replaces slot data redraws with
                    // Refresh(true).
                    if (in_bool || boxes[i].status != CaptureViewMapDataBox.Status.OtherPlayer)
                    {
                        boxes[i].status = CaptureViewMapDataBox.Status.OtherPlayer;
                        boxes[i].ownerGroup.SetActive(false);
                        boxes[i].otherPlayerGroup.SetActive(true);
                        boxes[i].playerIcon.sprite = InterfaceManager.getCharacterIconSprite(GameData.localCaptureLocation[i].getPlayerIcon());
                        boxes[i].nameText.text = GameData.localCaptureLocation[i].getPlayerName();
                        boxes[i].levelText.text = "Lv. " + GameData.localCaptureLocation[i].getLevel();
                        boxes[i].defensePowerText.text = "DP: " + GameData.localCaptureLocation[i].getDefensePower();
                        boxes[i].timeGroup.SetActive(false);
                        boxes[i].actionButtonAttack.gameObject.SetActive(true);
                        boxes[i].actionButtonDiamond.gameObject.SetActive(false);
                        boxes[i].mapImage.gameObject.SetActive(false);

                    }
                }
                else
                {
                    if (in_bool || boxes[i].status != CaptureViewMapDataBox.Status.OtherPlayer_WaitingForAttack)
                    {
                        boxes[i].status = CaptureViewMapDataBox.Status.OtherPlayer_WaitingForAttack;
                        boxes[i].ownerGroup.SetActive(false);
                        boxes[i].otherPlayerGroup.SetActive(true);
                        boxes[i].playerIcon.sprite = InterfaceManager.getCharacterIconSprite(GameData.localCaptureLocation[i].getPlayerIcon());
                        boxes[i].nameText.text = GameData.localCaptureLocation[i].getPlayerName();
                        boxes[i].levelText.text = "Lv. " + GameData.localCaptureLocation[i].getLevel();
                        boxes[i].defensePowerText.text = "DP: " + GameData.localCaptureLocation[i].getDefensePower();
                        boxes[i].timeGroup.SetActive(true);
                        // The attack icon tells this cooldown apart from the diamond reward timer,
                        // which uses the same time group.
                        boxes[i].timeImage.sprite = attackIcon;
                        boxes[i].actionButtonAttack.gameObject.SetActive(false);
                        boxes[i].actionButtonDiamond.gameObject.SetActive(false);
                        boxes[i].mapImage.gameObject.SetActive(false);

                    }
                    boxes[i].timeText.text = TimeManager.instance.SecToStringTime(GameData.localCaptureLocation[i].getNextAttackTime());
                }
            }
        }
    }

    /// <summary>
    /// Non-forcing redraw: only changed states are rebuilt, plus all countdown texts.
    /// </summary>
    public void RefreshTime()
    {
        Refresh (false);
    }

    #region Open & Close

    /// <summary>
    /// Entry needs a highest city level of 36 or more; below that a message is shown. If
    /// BattleManager.instance is null, nothing happens. If StopBattleButton returns false, a
    /// different message is shown. Otherwise the battle is stopped and this object is activated
    /// with group still hidden, and the coroutine opens the view once the data arrives.
    /// </summary>
    public void OpenButton()
    {
        if ((long)GameData.getCountingData(CountingDataType.HighestCityLevel) >= 36)
        {
            if (BattleManager.instance != null)
            {
                if (BattleManager.instance.StopBattleButton())
                {
                    SoundHandler.TowerBackgroundMusic();
                    InterfaceManager.instance.CloseTopUIInterface();
                    BattleManager.instance.StopAllCoroutines();
                    BattleManager.instance.DisableBattle();
                    BattleManager.instance.status = BattleManager.Status.StopBattle;
                    BattleManager.instance.car.StopGame();
                    SoundHandler.SelectButtonSound();

                    this.gameObject.SetActive(true);
                    group.SetActive(false);
                    // Passing true makes the coroutine apply the slot outcome rules and then call
                    // OpenView.
                    StartCoroutine(ConnectDatabaseToLoadEnemyData(true));
                    rankHandler.InitCaptureRank();
                    // Hidden while the view is open; CloseButton shows it again.
                    pvpWorldButton.gameObject.SetActive(false);
                }
                else
                {
                    PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5040]);
                }
            }
        }
        else
        {
            PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5038]);
        }        
    }

    /// <summary>
    /// Called only by the coroutine after a successful load. It hides the loading view, updates the
    /// header, force-redraws the boxes and restarts each box's floating dialog animation.
    /// </summary>
    private void OpenView()
    {
        LoadingViewHandler.instance.DisableLoading();
        group.SetActive(true);
        coinText.text = new UnitValue(GameData.displayCoin).value;
        diamondText.text = new UnitValue(GameData.displayDiamond).value;
        Refresh();
        for (int i = 0; i < boxes.Count; i++)
        {
            // Cancelling and resetting the position to zero first stops tweens from stacking, and
            // stops the +8 offset from accumulating, when the view is reopened.
            LeanTween.cancel(boxes[i].dialogGroup);
            boxes[i].dialogGroup.transform.localPosition = Vector3.zero;
            // Each dialog loops 8 units up and back over 2 seconds. A random start delay of 0 to 1
            // second keeps the boxes out of step.
            LeanTween.moveLocalY(boxes[i].dialogGroup, boxes[i].dialogGroup.transform.localPosition.y + 8, 2).setDelay(Random.Range(0f, 1f)).setLoopPingPong();
        }
        battleLogHandler.RefreshLogTips();
        // Starts the PvP tutorial while the first player-info record reports it as not done.
        if (GameData.localPlayerInfoMap[0].getUserPvpTutorial() == false)
        {
            TutorialManager.instance.InitCapturePvpTutorial();
        }
    }

    /// <summary>
    /// Reverses OpenButton. It hides the view, closes the four sub-panels and cancels the dialog
    /// tweens. It then restores city music and the camera, resumes the battle, regenerates player
    /// HP and triggers a reload. The coroutine also calls it when a load opened from OpenButton
    /// fails.
    /// </summary>
    public void CloseButton()
    {
        pvpWorldButton.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        group.SetActive(false);
        battleLogHandler.CloseButton();
        defenderHandler.CloseButton();
        teamHandler.CloseButton();
        rankHandler.CloseButton();
        for (int i = 0; i < boxes.Count; i++)
        {
            LeanTween.cancel(boxes[i].dialogGroup);
        }
        rankHandler.InitCaptureRank();
        SoundHandler.CityBackgroundMusic();
        SmoothCamera.instance.EnableCamera();
        BattleManager.instance.ContinueBattleButton();
        BattleManager.instance.player.RegenAllHp();
        BattleManager.instance.PlayerReloadingButton();
    }

    #endregion

    /// <summary>
    /// Posts the player id and level as form fields and waits for the reply.
    /// rankHandler.InitRankData parses the reply into _enemyData. A request error is only logged,
    /// and the reply text is parsed either way. Fewer than 4 parsed records counts as failure:
    /// after a 1-second wait a message is shown, and when opening, the view is closed again.
    /// </summary>
    private IEnumerator ConnectDatabaseToLoadEnemyData(bool in_openView)
    {
        LoadingViewHandler.instance.EnableConnectingLoading();
        // The one-frame wait lets the connecting indicator render before the request starts.
        yield return new WaitForEndOfFrame();
        string server_url = "http://203.0.113.10/rungun/capturemapfindenemy_get.php?";
        WWWForm form = new WWWForm();
        form.AddField("playerid", StaticHelper.GetUserProfile().getUserGameID().ToString());
        form.AddField("level", (int)GameData.level);
        WWW data = new WWW(server_url, form);
        yield return data;
        if (data.error == null)
        {
            Debug.Log("WWW Ok!: " + data.text);
        }
        else
        {
            Debug.Log("WWW Error: " + data.error);
        }
        // This list is replaced straight away by the one InitRankData returns.
        _enemyData = new List<CaptureRankData>();
        _enemyData = rankHandler.InitRankData(data.text);
        yield return new WaitForEndOfFrame();
        if (_enemyData.Count >= 4)
        {
            if (in_openView)
            {
                // Record i goes to slot i. A record is skipped if its id already sits in any slot,
                // and a slot is skipped while its reset time is above zero.
                for (int i = 0; i < _enemyData.Count; i++)
                {
                    if ((bool)!HasUserGameId(_enemyData[i].id))
                    {
                        if ((int)GameData.localCaptureLocation[i].getNextResetTime() <= 0)
                        {
                            // For a slot the user holds, the outcome is chosen from the levels.
                            // Example: user level 20 against enemy level 31 means 31 > 30, so the
                            // slot is lost. User level 40 against enemy level 24 means 40 > 39, so
                            // the user keeps it with a reset time of 1200. Otherwise
                            // Random.Range(0, 100) <= 5 keeps it in 6 of 100 rolls, and the
                            // remaining rolls lose it.
                            if (StaticHelper.GetUserProfile().getUserGameID() == GameData.localCaptureLocation[i].getPlayerId())
                            {
                                if ((int)_enemyData[i].level > (int)GameData.level + 10)
                                {
                                    battleLogHandler.AddBattleLog(_enemyData[i], false, false, 0, battleLogHandler.getFakeDateTime());
                                    CopyCaptureRankDataToUserCaptureLocation(_enemyData[i], GameData.localCaptureLocation[i]);
                                }
                                else if ((int)GameData.level > (int)_enemyData[i].level + 15)
                                {
                                    battleLogHandler.AddBattleLog(_enemyData[i], false, true, 0, battleLogHandler.getFakeDateTime());
                                    // A kept slot gets a reset time of 1200, so it is skipped by
                                    // later loads until that time runs out.
                                    GameData.localCaptureLocation[i].setNextResetTime(1200);
                                }
                                else if (Random.Range(0, 100) <= 5)
                                {
                                    battleLogHandler.AddBattleLog(_enemyData[i], false, true, 0, battleLogHandler.getFakeDateTime());
                                    GameData.localCaptureLocation[i].setNextResetTime(1200);
                                }
                                else
                                {
                                    battleLogHandler.AddBattleLog(_enemyData[i], false, false, 0, battleLogHandler.getFakeDateTime());
                                    CopyCaptureRankDataToUserCaptureLocation(_enemyData[i], GameData.localCaptureLocation[i]);
                                }
                            }
                            else
                            {
                                // A rival slot whose reset time has run out is replaced by the new
                                // record without a battle log entry.
                                CopyCaptureRankDataToUserCaptureLocation(_enemyData[i], GameData.localCaptureLocation[i]);
                            }
                        }
                    } 
                }
                OpenView();
            }
            else
            {
                // Refresh path, started from RefreshPvpPlayers. Only rival slots are replaced, the
                // user's own slots are left as they are, and no reset time is checked.
                for (int i = 0; i < _enemyData.Count; i++)
                {
                    if (GameData.localCaptureLocation[i].getPlayerId() != StaticHelper.GetUserProfile().getUserGameID())
                    {
                        if ((bool)!HasUserGameId(_enemyData[i].id))
                        {
                            CopyCaptureRankDataToUserCaptureLocation(_enemyData[i], GameData.localCaptureLocation[i]);
                        }
                    }
                }
                // Forced redraw, so the replaced rivals' labels appear.
                Refresh();
            }
        }
        else
        {
            yield return new WaitForSeconds (1);
            LoadingViewHandler.instance.DisableLoading();
            PopupMessageHandler.instance.PopupMiniMessage(GameLanguageManager.languageMap[5028]);
            if (in_openView)
            {
                CloseButton();
            }
        }
        // Reached after both the success and the failure branch.
        LoadingViewHandler.instance.DisableConnectingLoading();
    }

    /// <summary>
    /// Last parsed opponent list, written and read only within the coroutine.
    /// </summary>
    private List<CaptureRankData> _enemyData = new List<CaptureRankData>();

    /// <summary>
    /// Scans every slot and returns true as soon as one holds the given id. This keeps one opponent
    /// from filling two slots, and it also skips a record carrying the user's own id while the user
    /// holds a slot.
    /// </summary>
    private bool HasUserGameId(long in_gameId)
    {
        bool isIn = false;
        foreach (DataObject.UserCaptureLocation data in GameData.localCaptureLocation.Values)
        {
            if (data.getPlayerId() == in_gameId)
            {
                return true;
            }
        }
        return isIn;
    }

    /// <summary>
    /// Shows a confirmation prompt; accepting it calls CheckAds.
    /// </summary>
    public void VideoToRefreshPvpButton()
    {
        PopupMessageHandler.instance.ActionMessage(GameLanguageManager.languageMap[5032],
            GameLanguageManager.languageMap[1043],
            GameLanguageManager.languageMap[1044],
            CheckAds);
    }

    /// <summary>
    /// If an ad is available, runs a network check before RefreshPvpVideo; otherwise shows the
    /// limited-ad popup.
    /// </summary>
    private void CheckAds()
    {
        if (CombineAdsManager.instance.IsAdsAvailable())
        {
            GameController.instance.NetworkCheck(RefreshPvpVideo);
        }
        else
        {
            CombineAdsManager.instance.PopupLimitedAd();
        }
    }

    private void RefreshPvpVideo()
    {
        // RefreshPvpPlayers is passed only as the reward callback of the ad.
        CombineAdsManager.instance.ShowAdsAndGetReward(RefreshPvpPlayers);
    }

    /// <summary>
    /// Sets the attack and reset times of every rival slot to zero, then reloads without opening
    /// the view, so the coroutine's second branch refills those slots.
    /// </summary>
    private void RefreshPvpPlayers ()
    {
        UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.RefreshPvpPlayers);
        for (int i = 0; i < GameData.localCaptureLocation.Count; i++)
        {
            if (GameData.localCaptureLocation[i].getPlayerId() != StaticHelper.GetUserProfile().getUserGameID())
            {
                GameData.localCaptureLocation[i].setNextAttackTime(0);
                GameData.localCaptureLocation[i].setNextResetTime(0);
            }
        }
        StartCoroutine(ConnectDatabaseToLoadEnemyData(false));
    }

    /// <summary>
    /// Overwrites a slot with a server record. List fields are stored as strings through
    /// Formula.IntListToString, and the reset time comes from the defense power. Attack and reward
    /// times are set to zero, so the next redraw shows the slot as attackable.
    /// </summary>
    public void CopyCaptureRankDataToUserCaptureLocation(CaptureRankData in_data, DataObject.UserCaptureLocation in_location)
    {
        in_location.setPlayerId(in_data.id);
        in_location.setPlayerName(in_data.name);
        in_location.setDefensePower(in_data.defensepower);
        in_location.setAttackScore(in_data.attackpoint);
        in_location.setPlayerIcon(in_data.icon);
        in_location.setCountryId(in_data.countryId);
        in_location.setLevel(in_data.level);
        in_location.setTeamIds(Formula.IntListToString(in_data.teamIds));
        in_location.setTeamLevels(Formula.IntListToString(in_data.teamLevels));
        in_location.setBossLevel(in_data.bosslevel);
        in_location.setEquipmentIds(Formula.IntListToString(in_data.equipmentIds));
        in_location.setNextResetTime (Formula.getCaptureLocationResetTime(in_data.defensepower));
        in_location.setNextAttackTime (0);
        in_location.setRewardTime (0);
    }

    /// <summary>
    /// Fills a slot with the user's own data: identity, capture defense power and attack points,
    /// icon, country, level, defender team, boss level and equipment. All three timers are set to
    /// zero.
    /// </summary>
    public void CopyPlayerDataToUserCaptureLocation (DataObject.UserCaptureLocation in_UserCaptureLocation)
    {
        in_UserCaptureLocation.setPlayerId(StaticHelper.GetUserProfile().getUserGameID());
        in_UserCaptureLocation.setPlayerName (StaticHelper.GetUserProfile().getUserDisplayName());
        in_UserCaptureLocation.setDefensePower(GameData.TotalCaptureTeamDp);
        in_UserCaptureLocation.setAttackScore((int)GameData.captureAttackPoint);
        in_UserCaptureLocation.setPlayerIcon(GameData.localPlayerInfoMap[0].getUserIcon());
        in_UserCaptureLocation.setCountryId(GameData.localPlayerInfoMap[0].getUserCountryIndex());
        in_UserCaptureLocation.setLevel(GameData.level);
        List<ObscuredInt> teamIds = new List<ObscuredInt>();
        List<ObscuredInt> teamLevels = new List<ObscuredInt>();
        // Adds one entry per defender team position. A negative assigned id is stored with level
        // 1; other ids look up their level in localCaptureDefenderMap. Example: ids [3, -1] give
        // levels [level of defender 3, 1].
        foreach (DataObject.UserUnlockItem teamData in GameData.localCaptureDefenderTeamMap.Values)
        {
            teamIds.Add(teamData.getAssignId());
            if ((int)teamData.getAssignId() >= 0)
            {
                teamLevels.Add(GameData.localCaptureDefenderMap[teamData.getAssignId()].getLevel());
            }
            else
            {
                teamLevels.Add(1);
            }
        }
        in_UserCaptureLocation.setTeamIds(Formula.IntListToString(teamIds));
        in_UserCaptureLocation.setTeamLevels(Formula.IntListToString(teamLevels));
        in_UserCaptureLocation.setBossLevel(GameData.captureBossLevel);
        List<ObscuredInt> equipmentIds = new List<ObscuredInt>();
        // Stored in the order gun, mask, bag, skin. StartToBattle reads the list back with
        // StringToIntList in that same order.
        equipmentIds.Add(GameData.localCurrentGun.getIndex());
        equipmentIds.Add(GameData.localCurrentMask.getIndex());
        equipmentIds.Add(GameData.localCurrentBag.getIndex());
        equipmentIds.Add(StaticHelper.GetUserProfile().getUserSkinIndex());
        in_UserCaptureLocation.setEquipmentIds(Formula.IntListToString(equipmentIds));
        in_UserCaptureLocation.setNextResetTime(0);
        in_UserCaptureLocation.setNextAttackTime (0);
        in_UserCaptureLocation.setRewardTime (0);
    }

}

/// <summary>
/// Widget for one capture slot. Refresh fills data and status and chooses which child groups show.
/// The action button either collects a diamond from the user's own slot or starts a battle against
/// a rival slot.
/// </summary>
public class CaptureViewMapDataBox : MonoBehaviour
{
    public DataObject.UserCaptureLocation data;

    public Vector3 startPosition;

    public GameObject dialogGroup;

    /// <summary>
    /// The last state drawn, which Refresh compares against to skip redraws. None is never assigned
    /// in the code shown, so a box still at None is rebuilt by the first Refresh.
    /// </summary>
    public Status status;

    public Image mapImage;

    public GameObject otherPlayerGroup;

    public Image playerIcon;

    public Text nameText;

    public Text levelText;

    public Text defensePowerText;

    public GameObject ownerGroup;

    public GameObject timeGroup;

    public Image timeImage;

    public Text timeText;

    public Button actionButtonAttack;

    public Button actionButtonDiamond;

    public enum Status
    {
        None = 0,
        OtherPlayer = 1,
        OtherPlayer_WaitingForAttack = 2,
        Owner = 3,
        Owner_WaitingForDiamond = 4,
    }

    /// <summary>
    /// Own slot: adds one diamond with AddDiamond and raises the display value by one separately.
    /// It hides both buttons, sets the reward time and a random reset time from Random.Range(600,
    /// 1200), then force-redraws and updates the header. Rival slot: shows a confirmation whose
    /// accept callback is StartCapture.
    /// </summary>
    public void ActionButton()
    {
        if (data.getPlayerId() == StaticHelper.GetUserProfile().getUserGameID())
        {
            VisualEffectManager.instance.TextEffect(actionButtonDiamond.transform.position, "+ 1", Color.white, CaptureViewHandler.instance.layerGroup, 50f);
            GameData.AddDiamond(1);
            GameData.displayDiamond = GameData.displayDiamond + 1;
            actionButtonDiamond.gameObject.SetActive(false);
            actionButtonAttack.gameObject.SetActive(false);
            data.setRewardTime(Formula.getCaptureRewardTime());
            data.setNextResetTime(Random.Range(600, 1200));
            CaptureViewHandler.instance.Refresh(true);
            CaptureViewHandler.instance.RefreshCoinAndDiamond();
            SoundHandler.SmallSuccessSound();
        }
        else
        {
            SoundHandler.SelectButtonSound();
            PopupMessageHandler.instance.ActionMessage(GameLanguageManager.languageMap[5026],
                                                   GameLanguageManager.languageMap[1014],
                                                   GameLanguageManager.languageMap[1015],
                                                   StartCapture);
        }
    }

    /// <summary>
    /// Runs a network check before StartToBattle.
    /// </summary>
    private void StartCapture()
    {
        GameController.instance.NetworkCheck(StartToBattle);
    }

    /// <summary>
    /// Sets the attack cooldown before leaving, so the slot shows its waiting state on return. It
    /// copies the slot into GameData.capturePvpLocationData, decoding the list strings, then hides
    /// the capture, tower and city UI, sets the PvP game mode and switches to the capture map.
    /// </summary>
    private void StartToBattle()
    {
        data.setNextAttackTime (Formula.getCaptureAttackTime());
        CaptureViewHandler.instance.group.SetActive (false);
        InterfaceManager.instance.SwitchInterface (InterfaceType.Battle);
        SmoothCamera.instance.EnableCamera();
        TowerViewHandler.instance.group.SetActive (false);
        GameData.capturePvpLocationData = new CaptureMapPvpData();
        GameData.capturePvpLocationData.id = data.getId();
        GameData.capturePvpLocationData.playerId = data.getPlayerId();
        GameData.capturePvpLocationData.playerName = data.getPlayerName();
        GameData.capturePvpLocationData.defensePower = data.getDefensePower();
        GameData.capturePvpLocationData.attackScore = data.getAttackScore();
        GameData.capturePvpLocationData.playerIcon = data.getPlayerIcon();
        GameData.capturePvpLocationData.countryId = data.getCountryId();
        GameData.capturePvpLocationData.level = data.getLevel();
        GameData.capturePvpLocationData.teamIds = Formula.StringToIntList(data.getTeamIds());
        GameData.capturePvpLocationData.teamLevels = Formula.StringToIntList(data.getTeamLevels());
        GameData.capturePvpLocationData.bossLevel = data.getBossLevel();
        GameData.capturePvpLocationData.equipmentIds = Formula.StringToIntList(data.getEquipmentIds());
        TransportHandler.instance.gameObject.SetActive (false);
        InterfaceManager.instance.towerButton.gameObject.SetActive (false);
        InterfaceManager.instance.autoCallBossGroup.SetActive (false);
        InterfaceManager.instance.policeStarsGroup.SetActive (false);
        BattleManager.instance.gameMode = GameModeStatus.CaptureMap_PvpEmemy;
        int count = 0;
        // Counts team ids of zero or above. Example: [5, -1, 2] gives 2, which is stored as both
        // defenderCount and targetShopCount.
        for (int i = 0; i < GameData.capturePvpLocationData.teamIds.Count; i++)
        {
            if (GameData.capturePvpLocationData.teamIds [i] >= 0)
            {
                count += 1;
            }
        }
        GameData.capturePvpLocationData.defenderCount = count;
        GameData.targetShopCount = count;
        GameController.instance.SwitchCaptureMap();
    }
}

/// <summary>
/// UI references for one rank row, with no behavior of its own.
/// </summary>
public class CaptureViewRankBoxData : MonoBehaviour
{
    public ObscuredLong id;
    public Image frame;
    public Text rankText;
    public Image iconImage;
    public Text nameText;
    public Text levelText;
    public GameObject attackerGroup;
    public Text attackText;
    public GameObject defenderGroup;
    public Image[] defenderIcons;
    public Text dpText;
}
