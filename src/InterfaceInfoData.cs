/*
 * Drives a role's info panel. RefreshBar tweens the health bar to a new fill fraction and writes
 * it as a percentage. For the Player role it also switches a low-health warning animation on and
 * off. RefreshHpValue separately tweens a "current / max" label toward the battle manager's player
 * hp.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class InterfaceInfoData : MonoBehaviour
{
    public RoleType roleType;
    public Image frame;
    public Text nameText;
    public Image hpBar;
    public Text strengthTypeText;
    public Text hpValue;
    public Text hpTotalValue;
    public AnimatorHandler animator;

    /// <summary>
    /// Last displayed hp number, used as the start of the next tween, so counts roll on from what
    /// is on screen.
    /// </summary>
    float _currentValue;
    /// <summary>
    /// True while the warning animation plays, so Play is called only on transitions and not every
    /// tween frame.
    /// </summary>
    bool _isAni;

    public void RefreshBar(ObscuredDouble in_value)
    {
        LeanTween.cancel(hpBar.gameObject);
        LeanTween.value(hpBar.gameObject, hpBar.fillAmount, (float)in_value, 0.3f).setOnUpdate((float in_float) =>
        {
            if (roleType == RoleType.Player)
            {
                if(in_float <=0)
                {
                    _isAni = false;
                    animator.Play("PlayerInfo_idle");
                }else if (in_float <= 0.3f)
                {
                    // Fill in (0, 0.3] counts as low health. Entering that range starts the
                    // warning once.
                    if (_isAni == false)
                    {
                        _isAni = true;
                        animator.Play("PlayerInfo");
                    }
                }
                else
                {
                    if(_isAni)
                    {
                        _isAni = false;
                        animator.Play("PlayerInfo_idle");
                    }
                }               
            }
            hpBar.fillAmount = in_float;
            // Ceiling makes any nonzero fill read at least 1 %, so 0.004 shows "1 %" and 0.251
            // shows "26 %".
            hpValue.text = (Mathf.CeilToInt(hpBar.fillAmount * 100)).ToString() + " %";
        });

        // Reads the battle manager's player regardless of roleType.
        RefreshHpValue();
    }

    public void StopAnimation()
    {
        _isAni = false;
        animator.Play("PlayerInfo_idle");
        animator.Stop();
    }

    public void RefreshHpValue()
    {
        if (hpTotalValue != null)
        {
            LeanTween.cancel(hpTotalValue.gameObject);
            LeanTween.value(hpTotalValue.gameObject, _currentValue, (float)BattleManager.instance.player.currentHp, 0.3f).setOnUpdate((float in_float) =>
            {
                // Floors the tweened value, so 57.8 shows 57. A dead player is pinned to 0 even
                // mid-tween.
                _currentValue = Mathf.FloorToInt(in_float);
                if (_currentValue <= 0 || BattleManager.instance.player.status == HumanController.Status.Dead)
                {
                    _currentValue = 0;
                }
                hpTotalValue.text = _currentValue + " / " + BattleManager.instance.player.maxHp;
            });
        }
    }
}
