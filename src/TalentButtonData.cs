/*
 * Shows one talent slot and runs its cooldown. The talent is read from
 * GameData.localCurrentTalentIndexMap for this slot's index on each access, so RefreshTalent must
 * be called to redraw the icon, frame and name after it changes. SelectButton launches the talent
 * through the player's talent manager and starts the cooldown. Update counts the cooldown down
 * each frame and, when it ends, re-enables the button and plays a fading flash through
 * ResetTalentTime.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TalentButtonData : MonoBehaviour
{
    private ObscuredInt talentIndex
    {
        get { return GameData.localCurrentTalentIndexMap[index].getIntValue(); }
    }

    public int index;
    public Image talentFrame;
    public Image talentIcon;
    public Image blockImage;
    public Image frameEffect;
    public Text timeText;
    public Text nameText;
    public Button talentButton;
    private ObscuredFloat _totalTime = 0;
    private ObscuredFloat _currentCDTime = 0;
    private ObscuredBool _hasCDDone = true;  // 是否已經冷卻完成

    // Use this for initialization
    void Start()
    {
        RefreshTalent();
    }

    // Update is called once per frame
    void Update()
    {
        // The text shows the remaining time before this frame's decrement; the block fill is the
        // remaining share, e.g. 7.5 of 10 seconds left gives 0.75.
        if (_currentCDTime > 0)
        {
            timeText.text = _currentCDTime.ToString("F1");
            _currentCDTime -= Time.deltaTime * 1;
            blockImage.fillAmount = _currentCDTime / (float)_totalTime;
        }
        else
        {
            // _hasCDDone makes the completion step run once per cooldown rather than on every
            // frame after it ends.
            if (!_hasCDDone)
            {
                talentButton.interactable = true;
                timeText.text = string.Empty;
                blockImage.fillAmount = 0;
                _hasCDDone = true;
                ResetTalentTime(true);
            }
        }
    }

    /// <summary>
    /// Setting the remaining time to zero lets callers end a cooldown early; Update then finishes
    /// it on the next frame if _hasCDDone is still false. The flash fades frameEffect's alpha from
    /// 0.85 to 0 over half a second.
    /// </summary>
    public void ResetTalentTime(ObscuredBool in_hasEffect)
    {
        _currentCDTime = 0;
        if (in_hasEffect)
        {
            LeanTween.cancel(frameEffect.gameObject);
            LeanTween.value(frameEffect.gameObject, 0.85f, 0, 0.5f).setOnUpdate((float in_float) =>
            {
                frameEffect.color = new Color(1, 1, 1, in_float);
            });
        }
    }

    public void RefreshTalent()
    {
        talentIcon.sprite = InterfaceManager.getTalentIcon(talentIndex);
        talentFrame.sprite = InterfaceManager.getMainMenu2Sprite("talent_box_" + GameDatabase.talentMap[talentIndex].getTalentType());
        nameText.text = GameLanguageManager.languageMap[GameDatabase.talentMap[talentIndex].getName()];
    }

    public void SelectButton()
    {
        // In battle a talent fires only while an enemy or police target has HP left and the
        // cooldown has run out; _totalTime and _currentCDTime both start at the talent's cooldown,
        // so the fill begins full.
        if (BattleManager.instance.status == BattleManager.Status.StartBattle || BattleManager.instance.status == BattleManager.Status.StartBossBattle || BattleManager.instance.status == BattleManager.Status.StartPoliceBattle)
        {
            if (BattleManager.instance.enemyHp > 0 || BattleManager.instance.policeHp > 0)
            {
                if (_currentCDTime <= 0)
                {
                    BattleManager.instance.player.talentManager.LaunchButton(talentIndex);
                    _hasCDDone = false;
                    talentButton.interactable = false;
                    talentIcon.sprite = InterfaceManager.getTalentIcon(talentIndex);
                    talentFrame.sprite = InterfaceManager.getMainMenu2Sprite("talent_box_" + GameDatabase.talentMap[talentIndex].getTalentType());
                    _totalTime = (float)GameDatabase.talentMap[talentIndex].getCdTime();
                    _currentCDTime = (float)GameDatabase.talentMap[talentIndex].getCdTime();
                }
            }
        }
        else
        {
            if (talentIndex == 3 || talentIndex == 9) // 會牽涉遊戲數據(金幣/攻擊顯示)，因此不得不跳出來做判斷
            {
                BattleManager.instance.player.talentManager.LaunchButton(talentIndex);
                _hasCDDone = false;
                talentButton.interactable = false;
                talentIcon.sprite = InterfaceManager.getTalentIcon(talentIndex);
                talentFrame.sprite = InterfaceManager.getMainMenu2Sprite("talent_box_" + GameDatabase.talentMap[talentIndex].getTalentType());
                _totalTime = (float)GameDatabase.talentMap[talentIndex].getCdTime();
                _currentCDTime = (float)GameDatabase.talentMap[talentIndex].getCdTime();
            }
        }
    }
}
