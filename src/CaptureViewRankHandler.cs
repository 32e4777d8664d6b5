/*
 * Shows a capture-map leaderboard panel. When a view or sub-view is chosen, the player's own stats
 * are posted to a rank server. Once that post succeeds, the ranking list for the chosen board is
 * fetched, parsed into CaptureRankData rows and drawn into the pooled boxes. currentView sets the
 * scope: 0 sends countryid -1, any other value sends the player's country. currentSubView picks
 * the board: 0 is attack score, 1 is defense power with defender team icons. The spinning loading
 * image also acts as a busy flag, because the button handlers do nothing while it is active; it is
 * hidden after a failed post or after the list has been set up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

/// <summary>
/// One parsed leaderboard row. rank is its 1-based position in the server response, and
/// InitRankData always leaves the three list fields with exactly four entries each.
/// </summary>
public class CaptureRankData
{
    public int rank;
    public ObscuredLong id;
    public string name;
    public ObscuredInt defensepower;
    public ObscuredLong attackpoint;
    public ObscuredInt icon;
    public ObscuredInt countryId;
    public ObscuredInt level;
    /// <summary>
    /// Four defender slots, where -1 marks an empty slot; the first slot falls back to 0 rather
    /// than -1.
    /// </summary>
    public List<ObscuredInt> teamIds;
    public List<ObscuredInt> teamLevels;
    public ObscuredInt bosslevel;
    public List<ObscuredInt> equipmentIds;
}

/// <summary>
/// Owns the leaderboard UI state and drives the submit, load and draw sequence through coroutines
/// on this component.
/// </summary>
public class CaptureViewRankHandler : MonoBehaviour
{
    public GameObject group;
    /// <summary>
    /// Row for the local player, filled by RefreshPlayerData; its rank text is set later by
    /// SetupData or by the my-rank request.
    /// </summary>
    public CaptureViewRankBoxData playerData;
    public Color globleColor;
    public Color LocalColor;
    /// <summary>
    /// Indexed by currentSubView, so it needs an entry for every sub-view index a button can pass
    /// in.
    /// </summary>
    public Color[] subColors;
    public Color disableColor;
    public Color yourFrameColor;
    public Image loadingImage;
    public Image frameBackground;
    public GameObject selectCharacterIconView;
    public GameObject selectCharacterIconGroup;

    /// <summary>
    /// Fixed pool of row widgets; parsed rows beyond boxes.Count are not drawn.
    /// </summary>
    public List<CaptureViewRankBoxData> boxes = new List<CaptureViewRankBoxData>();
    private List<CaptureRankData> _captureRankData = new List<CaptureRankData>();

    /// <summary>
    /// Only 0 and 1 have colors and sprites in the switch blocks below, and the server URL switch
    /// only covers sub-views 0 and 1.
    /// </summary>
    public ObscuredInt currentView = 0;
    public ObscuredInt currentSubView = 0;
    public List<Image> viewButtons = new List<Image>();
    public List<Image> supButtons = new List<Image>();

    /// <summary>
    /// Cancelling first keeps repeated calls from stacking tweens; the tween turns the image from 0
    /// to 360 degrees every second and repeats.
    /// </summary>
    private void EnableLoading()
    {
        loadingImage.gameObject.SetActive(true);
        LeanTween.cancel(loadingImage.gameObject);
        LeanTween.value(loadingImage.gameObject, 0.0f, 360.0f, 1.0f).setOnUpdate((in_float) => 
                                                {
                                                    loadingImage.transform.localEulerAngles = new Vector3(0, 0, in_float);
                                                }).setLoopClamp();
    }

    /// <summary>
    /// Hiding the image also clears the busy flag that the button handlers check.
    /// </summary>
    private void DisableLoading()
    {
        LeanTween.cancel(loadingImage.gameObject);
        loadingImage.gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs only once the highest city level reaches 36, and passes false so the stats are
    /// submitted without loading or drawing a list.
    /// </summary>
    public void InitCaptureRank()
    {
        if (GameData.getCountingData(CountingDataType.HighestCityLevel) >= 36)
        {
            ConnectDatabaseToSendCaptureRankData(false);
        }
    }
    
    /// <summary>
    /// Ignored while loading, so a second press cannot start overlapping requests.
    /// </summary>
    public void PressedViewButton(int in_value)
    {
        if (loadingImage.gameObject.activeSelf == false)
        {
            SoundHandler.SelectButtonSound();

            currentView = in_value;
            for (int i = 0; i < viewButtons.Count; i++)
            {
                if (i == currentView)
                {
                    // For a view index other than 0 or 1, the selected button and both frame
                    // sprites keep whatever they showed before.
                    switch (currentView)
                    {
                        case 0: viewButtons[i].color = globleColor;
                            frameBackground.sprite = InterfaceManager.getMainMenuSprite("frame_a");
                            playerData.frame.sprite = InterfaceManager.getMainMenuSprite("frame_blue");
                            break;
                        case 1: viewButtons[i].color = LocalColor;
                            frameBackground.sprite = InterfaceManager.getMainMenuSprite("frame_b");
                            playerData.frame.sprite = InterfaceManager.getMainMenuSprite("item_frame");
                            break;
                    }
                }
                else
                {
                    viewButtons[i].color = disableColor;
                }
            }
            // Stale rows from the previous board are hidden; SetupData turns back on only the
            // boxes it fills.
            for (int i = 0; i < boxes.Count; i++)
            {
                boxes[i].gameObject.SetActive(false);
            }
            EnableLoading();
            RefreshPlayerData();
            // true makes the submit coroutine load the list for the new view once the post
            // succeeds.
            ConnectDatabaseToSendCaptureRankData(true);
        }
    }

    /// <summary>
    /// Same sequence as PressedViewButton, but for the board type, which also decides which fields
    /// the rows show.
    /// </summary>
    public void PressedSubViewButton(int in_value)
    {
        if (loadingImage.gameObject.activeSelf == false)
        {
            SoundHandler.SelectButtonSound();

            currentSubView = in_value;
            for (int i = 0; i < supButtons.Count; i++)
            {
                if (i == currentSubView)
                {
                    supButtons[i].color = subColors[currentSubView];
                }
                else
                {
                    supButtons[i].color = disableColor;
                }
            }
            // Hidden so rows from the other board type are not shown while the new list loads.
            for (int i = 0; i < boxes.Count; i++)
            {
                boxes[i].gameObject.SetActive(false);
            }
            EnableLoading();
            RefreshPlayerData();
            ConnectDatabaseToSendCaptureRankData(true);
        }
    }

    /// <summary>
    /// Reapplies both button highlights and reloads, with no busy check and no sound; StartButton
    /// calls it on every open.
    /// </summary>
    private void Refresh()
    {
        for (int i = 0; i < viewButtons.Count; i++)
        {
            if (i == currentView)
            {
                switch (currentView)
                {
                    case 0: viewButtons[i].color = globleColor;
                        frameBackground.sprite = InterfaceManager.getMainMenuSprite("frame_a");
                        playerData.frame.sprite = InterfaceManager.getMainMenuSprite("frame_blue");
                        break;
                    case 1: viewButtons[i].color = LocalColor;
                        frameBackground.sprite = InterfaceManager.getMainMenuSprite("frame_b");
                        playerData.frame.sprite = InterfaceManager.getMainMenuSprite("item_frame");
                        break;
                }
            }
            else
            {
                viewButtons[i].color = disableColor;
            }
        }
        for (int i = 0; i < supButtons.Count; i++)
        {
            if (i == currentSubView)
            {
                supButtons[i].color = subColors[currentSubView];
            }
            else
            {
                supButtons[i].color = disableColor;
            }
        }
        for (int i = 0; i < boxes.Count; i++)
        {
            boxes[i].gameObject.SetActive(false);
        }
        EnableLoading();
        RefreshPlayerData();
        ConnectDatabaseToSendCaptureRankData(true);
    }
    
    /// <summary>
    /// The rank starts as the "_" placeholder until SetupData or the my-rank request supplies a
    /// real value.
    /// </summary>
    private void RefreshPlayerData()
    {
        playerData.rankText.text = "_";
        playerData.nameText.text = StaticHelper.GetUserProfile().getUserDisplayName();
        playerData.iconImage.sprite = InterfaceManager.getCharacterIconSprite(GameData.localPlayerInfoMap[0].getUserIcon());
        playerData.levelText.text = "Lv. " + GameData.level;

        playerData.attackerGroup.SetActive(false);
        playerData.defenderGroup.SetActive(false);
        // Only the group for the current board is shown, since both groups are turned off just
        // above.
        switch (currentSubView)
        {
            case 0:
                playerData.attackerGroup.SetActive(true);
                playerData.attackText.text = GameData.captureAttackPoint.ToString();
                break;
            case 1:
                playerData.defenderGroup.SetActive(true);
                playerData.dpText.text = "Dp: " + GameData.TotalCaptureTeamDp;
                // Indexes localCaptureDefenderTeamMap by 0 up to the icon count, so the map needs
                // those keys; an assign id of -1 hides the icon as an empty slot.
                for(int i = 0; i < playerData.defenderIcons.Length; i++)
                {
                    if(GameData.localCaptureDefenderTeamMap[i].getAssignId() != -1)
                    {
                        playerData.defenderIcons[i].enabled = true;
                        playerData.defenderIcons[i].sprite = InterfaceManager.getDefenderIconSprite(GameData.localCaptureDefenderTeamMap[i].getAssignId());
                    }
                    else
                    {
                        playerData.defenderIcons[i].enabled = false;
                    }
                }
                break;
        }

    }

    /// <summary>
    /// The scale is reset before the punch tween so that reopening mid-animation starts from normal
    /// size.
    /// </summary>
    public void StartButton()
    {
        SoundHandler.SelectButtonSound();
        gameObject.SetActive(true);
        group.transform.localScale = Vector3.one;
        Refresh();
        
        LeanTween.cancel(group);
        LeanTween.scale(group, Vector3.one * 0.3f, 1.0f).setEase(LeanTweenType.punch);
    }

    /// <summary>
    /// Deactivating this GameObject also stops any coroutines it started, so pending list loads are
    /// dropped.
    /// </summary>
    public void CloseButton()
    {
        selectCharacterIconView.SetActive(false);
        DisableLoading();
        SoundHandler.CloseButtonSound();
        
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Collects, clamps and posts the player's capture stats, then, when in_bool is true, waits for
    /// the reply and chains into loading the list.
    /// </summary>
    public void ConnectDatabaseToSendCaptureRankData(bool in_bool)
    {
        string MySecretKey = "YOUR_SECRET_KEY";
        
        string myName = StaticHelper.GetUserProfile().getUserDisplayName();
        // An empty display name is sent as "Player".
        if (myName == string.Empty)
        {
            myName = "Player";
        }
        
        ObscuredInt myCeoId = GameData.localPlayerInfoMap[0].getUserIcon();
        ObscuredInt myCountryId = GameData.localPlayerInfoMap[0].getUserCountryIndex();
        ObscuredInt myDp = GameData.TotalCaptureTeamDp;
        ObscuredInt athackPoint = GameData.captureAttackPoint;
        
        // Each stat is capped at its Formula maximum before sending; boss level is also raised to
        // at least 1, so 0 becomes 1.
        if (myDp > Formula.maxCaptureTeamDp)
        {
            myDp = Formula.maxCaptureTeamDp;
        }

        ObscuredInt myLevel = GameData.level;
        if (myLevel > Formula.maxCharacterLevel)
        {
            myLevel = Formula.maxCharacterLevel;
        }

        ObscuredInt myBossLevel = GameData.captureBossLevel;
        if (myBossLevel > Formula.maxCaptureBossLevel)
        {
            myBossLevel = Formula.maxCaptureBossLevel;
        }

        if (myBossLevel <= 0)
        {
            myBossLevel = 1;
        }

        //Setup Team Ids
        List<ObscuredInt> teamIds = new List<ObscuredInt>();
        // The team list must have four entries; any other count is replaced with the default team
        // {0, -1, -1, -1}.
        foreach (UserUnlockItem team in GameData.localCaptureDefenderTeamMap.Values)
        {
            teamIds.Add(team.getAssignId());
        }
        if(teamIds.Count != 4)
        {
            teamIds = new List<ObscuredInt>{0, -1, -1, -1};
        }
        ObscuredString strTeamIds = Formula.IntListToString(teamIds);

        //Setup Team Levels
        List<ObscuredInt> teamLevels = new List<ObscuredInt>();
        // Assigned slots send the defender's level capped at the maximum (for example, level 12
        // with a maximum of 10 sends 10); empty slots send 1.
        foreach (UserUnlockItem team in GameData.localCaptureDefenderTeamMap.Values)
        {
            if (team.getAssignId() >= 0)
            {
                if(Formula.maxCaptureDefenderLevel > GameData.localCaptureDefenderMap[team.getAssignId()].getLevel())
                {
                    teamLevels.Add(GameData.localCaptureDefenderMap[team.getAssignId()].getLevel());
                }
                else
                {
                    teamLevels.Add(Formula.maxCaptureDefenderLevel);
                }
            }
            else
            {
                teamLevels.Add(1);
            }
        }
        if (teamLevels.Count != 4)
        {
            teamLevels = new List<ObscuredInt>{1, 1, 1, 1};
        }
        ObscuredString strTeamLevels = Formula.IntListToString(teamLevels);

        //Setup Equipments 
        List<ObscuredInt> equipmentIds = new List<ObscuredInt>();
        // Gun, mask and bag indices, then the skin index, in that order.
        equipmentIds.Add(GameData.localCurrentGun.getIndex());
        equipmentIds.Add(GameData.localCurrentMask.getIndex());
        equipmentIds.Add(GameData.localCurrentBag.getIndex());
        equipmentIds.Add(StaticHelper.GetUserProfile().getUserSkinIndex());
        if (equipmentIds.Count != 4)
        {
            equipmentIds = new List<ObscuredInt>(){0, 0, 0, 0};
        }
        ObscuredString strEquipmentIds = Formula.IntListToString(equipmentIds);
        
        WWWForm form = new WWWForm();
        ObscuredString myID = StaticHelper.GetUserProfile().getUserGameID().ToString();
        form.AddField("id", myID);
        form.AddField("name", myName);
        form.AddField("defensepower", myDp);
        form.AddField("attackscore", athackPoint);
        form.AddField("ceoid", myCeoId);
        form.AddField("countryid", myCountryId);
        form.AddField("level", myLevel);
        form.AddField("teamids", strTeamIds);
        form.AddField("teamlevels", strTeamLevels);
        form.AddField("bosslevel", myBossLevel);
        form.AddField("equipmentids", strEquipmentIds);
        
        // The check value hashes the sum of defense and attack as decimal text, followed by the
        // key and the id; for example, dp 500 and attack 1200 hash "1700" + key + id.
        ObscuredString clientValue = Md5Functions.ComputeHash((myDp + athackPoint).ToString() + MySecretKey + myID);
        form.AddField("value", clientValue);


        string server_url = "http://203.0.113.10/rungun/capturemaprank_submit.php?";
        // The WWW constructor starts the POST right away, so the stats are sent even when in_bool
        // is false; in_bool only decides whether a coroutine waits on it.
        WWW data = new WWW(server_url, form);
        
        if (in_bool == true)
        {
            StartCoroutine(WaitForRequest(data));
        }
    }
    
    /// <summary>
    /// On success, loads the list for the current view; on error, hides the spinner so the buttons
    /// work again, and nothing is redrawn.
    /// </summary>
    private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        
        if (www.error == null)
        {
            Debug.Log("WWW Ok!: " + www.text);
            StartCoroutine(ConnectDatabaseToLoadCaptureRankData());
        } 
        else 
        {
            DisableLoading();
            Debug.Log("WWW Error: "+ www.error);
        }

    }

    /// <summary>
    /// Fetches the ranking text for the current board and scope, then hands it to SetupData.
    /// </summary>
    private IEnumerator ConnectDatabaseToLoadCaptureRankData()
    {
        yield return new WaitForEndOfFrame();

        ObscuredInt flagId = GameData.localPlayerInfoMap[0].getUserCountryIndex();

        string server_url = string.Empty;
        // A sub-view other than 0 or 1 leaves the URL empty.
        switch (currentSubView)
        {
        case 0: server_url = "http://203.0.113.10/rungun/capturemapattacker_get.php?";break;
        case 1: server_url = "http://203.0.113.10/rungun/capturemapdefender_get.php?";break;
        }
         
        WWWForm form = new WWWForm();
        if (currentView == 0)
        {
            form.AddField("countryid", -1);
        }
        else
        {
            form.AddField("countryid", flagId);
        }

        
        WWW data = new WWW(server_url, form);
        yield return data;
        
        
        if (data.error == null)
        {
            Debug.Log("WWW Ok!: " + data.text);
        } 
        else 
        {
            Debug.Log("WWW Error: "+ data.error);
        }

        // Runs whether or not the request failed; an empty response leaves the boxes hidden and
        // only stops the spinner.
        SetupData(data.text);
        
    }

    /// <summary>
    /// Parses rows separated by ';' and fields separated by ','. Empty entries are removed, so a
    /// blank field shifts every later field down one position. The loop stops before the last
    /// ';'-separated segment, so that segment never becomes a row. For example, "a;b;c" yields rows
    /// a and b, ranked 1 and 2.
    /// </summary>
    public List<CaptureRankData> InitRankData(string in_string)
    {
        List<CaptureRankData> list = new List<CaptureRankData>();
        
        if (in_string != string.Empty)
        {
            string[] splitNewLine = in_string.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int tmp = 0;
            for (int i = 0; i < splitNewLine.Length - 1; i++)
            {
                string[] splitComma = splitNewLine[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                CaptureRankData data = new CaptureRankData();
                data.rank = i + 1;
                data.teamIds = new List<ObscuredInt>();
                data.teamLevels = new List<ObscuredInt>();
                data.equipmentIds = new List<ObscuredInt>();
                for (int j = 0; j < splitComma.Length; j++)
                {
                    switch (j)
                    {
                        // Fields 0 through 6 use Parse, which throws on non-numeric text; the
                        // later fields use TryParse with fallbacks.
                        case 0: data.id = long.Parse(splitComma[j]); break;
                        case 1: data.name = splitComma[j]; break;
                        case 2: data.defensepower = int.Parse(splitComma[j]); break;
                        // The attack score is parsed as an int and then widened, so text outside
                        // int range throws.
                        case 3: data.attackpoint = (long)int.Parse(splitComma[j]); break;
                        case 4: data.icon = int.Parse(splitComma[j]); break;
                        case 5: data.countryId = int.Parse(splitComma[j]); break;
                        case 6: data.level = int.Parse(splitComma[j]); break;
                        // First team slot: negative or unparsable text becomes 0.
                        case 7: if (int.TryParse(splitComma[j], out tmp))
                            {
                                if (tmp < 0)
                                {
                                    data.teamIds.Add(0);
                                }
                                else
                                {
                                    data.teamIds.Add(tmp);
                                }
                            }
                            else
                            {
                                data.teamIds.Add(0);
                            }
                            break;
                        case 8: 
                        case 9: 
                        // Team slots 2 to 4: negative or unparsable text becomes -1, which marks
                        // the slot empty.
                        case 10: if (int.TryParse(splitComma[j], out tmp))
                            {
                                if (tmp < 0)
                                {
                                    data.teamIds.Add(-1);
                                }
                                else
                                {
                                    data.teamIds.Add(tmp);
                                }
                            }
                            else
                            {
                                data.teamIds.Add(-1);
                            }
                            break;
                        case 11: 
                        case 12: 
                        case 13: 
                        // Team levels: zero, negative or unparsable text becomes 1.
                        case 14: if (int.TryParse(splitComma[j], out tmp))
                            {
                                if (tmp <= 0)
                                {
                                    data.teamLevels.Add(1);
                                }
                                else
                                {
                                    data.teamLevels.Add(tmp);
                                }
                            }
                            else
                            {
                                data.teamLevels.Add(1);
                            }
                            break;
                        case 15: if (int.TryParse(splitComma[j], out tmp))
                            {
                                if (tmp <= 0)
                                {
                                    data.bosslevel = 1;
                                }
                                else
                                {
                                    data.bosslevel = tmp;
                                }
                            }
                            else
                            {
                                data.bosslevel = 1;
                            }
                            break;
                        case 16:
                        case 17: 
                        case 18: 
                        // Equipment: zero or negative becomes 0, but unparsable text becomes 1.
                        case 19: if (int.TryParse(splitComma[j], out tmp))
                            {
                                if (tmp <= 0)
                                {
                                    data.equipmentIds.Add(0);
                                }
                                else
                                {
                                    data.equipmentIds.Add(tmp);
                                }
                            }
                            else
                            {
                                data.equipmentIds.Add(1);
                            }
                            break;
                    }
                }
                // Covers rows with fewer than 16 fields, where bosslevel keeps its default of 0.
                if (data.bosslevel <= 0)
                {
                    data.bosslevel = 1;
                }
                // A row with missing team fields ends with fewer than four ids and gets the
                // default team.
                if (data.teamIds.Count != 4)
                {
                    data.teamIds = new List<ObscuredInt>{0, -1, -1, -1};
                }
                if (data.teamLevels.Count != 4)
                {
                    data.teamLevels = new List<ObscuredInt>{1, 1, 1, 1};
                }
                if (data.equipmentIds.Count != 4)
                {
                    data.equipmentIds = new List<ObscuredInt>{0, 0, 0, 0};
                }
                list.Add(data);
            }
        }

        return list;
    }
    
    /// <summary>
    /// Stores the parsed rows, draws as many as the box pool holds, marks the player's own row and
    /// resolves the player's rank text.
    /// </summary>
    private void SetupData(string in_string)
    {
        if(in_string != string.Empty)
        {
            _captureRankData = InitRankData(in_string);

            //Setup Player frame
            for (int i = 0; i < _captureRankData.Count; i++)
            {
                // Rows beyond the pool are skipped for drawing, but they still count in the rank
                // lookup below.
                if (boxes.Count > i)
                {
                    // The player's own row gets yourFrameColor; every other drawn row is reset to
                    // white.
                    if(_captureRankData[i].id == StaticHelper.GetUserProfile().getUserGameID())
                    {
                        boxes[i].frame.color = yourFrameColor;
                    }
                    else
                    {
                        boxes[i].frame.color = Color.white;
                    }
                    boxes[i].gameObject.SetActive(true);
                    // The id is kept on the box so ChangeCharacterIconButton can find the player's
                    // row later.
                    boxes[i].id = _captureRankData[i].id;
                    boxes[i].nameText.text = _captureRankData[i].name;
                    boxes[i].rankText.text = (i+1).ToString();
                    boxes[i].levelText.text = "Lv. " + _captureRankData[i].level;
                    boxes[i].iconImage.sprite = InterfaceManager.getCharacterIconSprite(_captureRankData[i].icon);
                    boxes[i].attackerGroup.SetActive(false);
                    boxes[i].defenderGroup.SetActive(false);

                    switch (currentSubView)
                    {
                        case 0: 
                            boxes[i].attackerGroup.SetActive(true);
                            boxes[i].attackText.text = _captureRankData[i].attackpoint.ToString();
                            break;
                        case 1:
                            boxes[i].defenderGroup.SetActive(true);
                            boxes[i].dpText.text = "Dp: " + _captureRankData[i].defensepower.ToString();
                            //Icons
                            for(int j = 0; j < _captureRankData[i].teamIds.Count; j++)
                            {
                                if (_captureRankData[i].teamIds[j] >= 0)
                                {
                                    boxes[i].defenderIcons[j].enabled = true;
                                    boxes[i].defenderIcons[j].sprite = InterfaceManager.getDefenderIconSprite(_captureRankData[i].teamIds[j]);
                                }
                                else
                                {
                                    boxes[i].defenderIcons[j].enabled = false;
                                }
                            }
                            break;
                    }
                    
                }
                // This runs inside the row loop, so it is recomputed for every row; while the
                // player is not listed, each pass starts another my-rank request.
                ObscuredString playerRank = getPlayerRank(_captureRankData);
                playerData.rankText.text = playerRank;
                if (playerRank == "_")
                {
                    StartCoroutine(ConnectDatabaseToLoadMyRankData(currentSubView));
                }

            }
        }
        // Always runs, so the busy flag clears even for empty input.
        DisableLoading();
    }

    /// <summary>
    /// Posts the player's score for the chosen board and scope; the reply, with newlines removed,
    /// becomes the rank text, and on error the "_" placeholder stays.
    /// </summary>
    private IEnumerator ConnectDatabaseToLoadMyRankData(ObscuredInt in_type)
    {
        ObscuredInt flagId = GameData.localPlayerInfoMap[0].getUserCountryIndex();
        
        string server_url = string.Empty;
        ObscuredInt myscore = 0;
        switch (in_type)
        {
        case 0: server_url = "http://203.0.113.10/rungun/capturemapattackermyrank_get.php?";myscore = GameData.captureAttackPoint;break;
        case 1: server_url = "http://203.0.113.10/rungun/capturemapdefendermyrank_get.php?";myscore = GameData.TotalCaptureTeamDp;break;
        }
        
        WWWForm form = new WWWForm();
        if (currentView == 0)
        {
            form.AddField("countryid", -1);
        }
        else
        {
            form.AddField("countryid", flagId);
        }
        
        form.AddField("myscore", myscore);
        
        WWW data = new WWW(server_url, form);
        yield return data;
        
        

        if (data.error == null)
        {
            playerData.rankText.text = data.text.Replace("\n", string.Empty);
        }

        
    }

    /// <summary>
    /// Matches rows by game id and returns that row's 1-based rank as text, or "_", which SetupData
    /// treats as not ranked in the fetched list.
    /// </summary>
    private string getPlayerRank(List<CaptureRankData> in_list)
    {
        for (int i = 0; i< in_list.Count; i++)
        {
            if (in_list[i].id == StaticHelper.GetUserProfile().getUserGameID())
            {
                return in_list[i].rank.ToString();
            }
        }
        return "_";
    }

    /// <summary>
    /// The group's scale is reset before the punch tween, as in StartButton.
    /// </summary>
    public void StartSelectCharacterIconButton()
    {
        SoundHandler.SelectButtonSound();
        selectCharacterIconView.SetActive(true);

        LeanTween.cancel(selectCharacterIconGroup);
        selectCharacterIconGroup.transform.localScale = Vector3.one;
        LeanTween.scale(selectCharacterIconGroup, Vector3.one * 0.2f, 0.3f).setEase(LeanTweenType.punch);
    }

    /// <summary>
    /// Updates the stored icon and every drawn box whose id matches the player, then closes the
    /// picker; the new icon reaches the server on the next submit.
    /// </summary>
    public void ChangeCharacterIconButton(int in_icon)
    {
        SoundHandler.SelectButtonSound();
        GameData.localPlayerInfoMap[0].setUserIcon(in_icon);
        playerData.iconImage.sprite = InterfaceManager.getCharacterIconSprite(in_icon);

        for(int i = 0; i < boxes.Count; i++)
        {
            // Boxes never filled by SetupData keep their default id.
            if (boxes[i].id == StaticHelper.GetUserProfile().getUserGameID())
            {
                boxes[i].iconImage.sprite = InterfaceManager.getCharacterIconSprite(in_icon);
            }
        }

        selectCharacterIconView.SetActive(false);
    }

    /// <summary>
    /// Stops the picker tween before hiding the view so no scale animation keeps running on the
    /// hidden object.
    /// </summary>
    public void CloseSelectCharacterButton()
    {
        LeanTween.cancel(selectCharacterIconGroup);
        SoundHandler.CloseButtonSound();
        selectCharacterIconView.SetActive(false);
    }
}
