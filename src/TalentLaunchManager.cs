/*
 * Runs one talent (a special ability) for a single caster: it reads the talent's data by index,
 * builds a target list from the talent's target kind, and then runs an effect routine chosen by
 * the same index. Each routine creates effect objects through VisualEffectManager and drives them
 * with LeanTween tweens. Damage, healing, coin rewards and hiding of effects mostly happen inside
 * tween callbacks, so they land fractions of a second to a few seconds after the launch call
 * returns. InitTalent must bind the caster before LaunchButton is used. CheckHumanIsActive is
 * asked again at hit time in most routines, so targets that died or were disabled during an
 * animation are skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds only the caster reference; every other piece of state lives in locals of one Launching
/// call and in the closures its tweens capture, so overlapping launches do not share targets or
/// effect arrays.
/// </summary>
public class TalentLaunchManager : MonoBehaviour
{
    /// <summary>
    /// Caster bound by InitTalent. Launching reads it with no null check (role, transform, damage,
    /// max HP), so it has to be set before the first launch.
    /// </summary>
    private HumanController self;
    public TalentLaunchManager() { }
    /// <summary>
    /// Binds or rebinds the caster; later launches use whatever HumanController was passed last.
    /// </summary>
    public void InitTalent(HumanController in_human)
    {
        self = in_human;
    }
    /// <summary>
    /// Public entry point. It converts the obscured index to a plain int, which becomes an
    /// ObscuredInt again as Launching's parameter.
    /// </summary>
    public void LaunchButton(ObscuredInt index)
    {
        Launching((int)index);
    }
    /// <summary>
    /// The index serves two purposes: it is the key into GameDatabase.talentMap for the active
    /// flag, target kind and value multiplier, and it is the selector of the effect routine below.
    /// An index with no matching case collects targets and then does nothing.
    /// </summary>
    private void Launching(ObscuredInt in_index)
    {
        // Shared counter captured by the tick lambdas of cases 2, 4, 6 and 11 to detect when the
        // tween value crosses an integer. It is also the target cursor in case 14 and a loop copy
        // in cases 8 and 15. Each case resets or sets it before use.
        int index = 0;
        DataObject.TalentDatabase _talent = GameDatabase.talentMap[in_index];
        // Effect objects captured by the tween callbacks. Each case sizes the array itself: slot 0
        // is usually the travelling or looping effect, and slot 1 is the impact effect created
        // later inside a completion callback.
        GameObject[] _tempEffect;

        // Read once at launch. The impact effects of cases 0, 5, 7, 10, 12 and 13 appear here even
        // if the projectile followed targets[0]. The player's aim is not an enemy or boss caster's.
        HumanController _aimTarget = self.roleType != RoleType.Emeny && self.roleType != RoleType.Boss ? InterfaceManager.instance.aimHandler.target : null;
        // An inactive talent returns silently, with no sound, effect or reward.
        if (_talent.getIsActive())
        {
            // Built once at launch. Every later callback iterates this same list, so the set of
            // victims is fixed when the talent fires. Anyone who dies in the meantime is filtered
            // out at hit time by CheckHumanIsActive.
            List<HumanController> targets = new List<HumanController>();
            // The target kind comes from the talent data. An unrecognised string leaves the list
            // empty, so every case guarded by targets.Count does nothing. Cases 3 and 9 have no
            // such guard and still pay out.
            switch (_talent.getTarget())
            {
                // Only the caster. The healing cases 1 and 15 rely on this: case 1 always heals
                // self, and case 15 heals each list entry.
                case "player_self":
                    targets.Add(self);
                    break;
                // Single enemy target. Unless the caster is an enemy or boss, a target picked with
                // the aim handler takes priority over the one BattleManager chooses for this role.
                // If neither exists, the list stays empty and every damage case does nothing.
                case "enemy_self":
                    // BattleManager picks a target suited to the caster's role. The result can be
                    // null, which is why the add below is guarded.
                    HumanController _self = BattleManager.instance.getTarget(self.roleType);
                    if (_aimTarget != null)
                    {
                        _self = _aimTarget;
                    }
                    if (_self != null)
                    {
                        targets.Add(_self);
                    }
                    break;
                // All opponents. Players and buddies hit either the enemies or the polices list,
                // depending on the battle status; any other status leaves the list empty. Enemies
                // and bosses hit every player. The two checks are independent, and a role that is
                // neither adds nothing.
                case "enemy_all":
                    if (self.roleType == RoleType.Player || self.roleType == RoleType.Buddy)
                    {
                        if (BattleManager.instance.status == BattleManager.Status.StartBattle
                            || BattleManager.instance.status == BattleManager.Status.StartBossBattle)
                        {
                            // Entries are copied as they are, including ones already dead or
                            // inactive. Those are only filtered when each hit is applied.
                            for (int i = 0; i < BattleManager.instance.enemys.Count; i++)
                            {
                                targets.Add(BattleManager.instance.enemys[i]);
                            }
                        }
                        else if (BattleManager.instance.status == BattleManager.Status.StartPoliceBattle)
                        {
                            for (int i = 0; i < BattleManager.instance.polices.Count; i++)
                            {
                                targets.Add(BattleManager.instance.polices[i]);
                            }
                        }
                    }
                    // Enemy and boss casters target BattleManager's players list regardless of
                    // battle status.
                    if (self.roleType == RoleType.Emeny || self.roleType == RoleType.Boss)
                    {
                        for (int i = 0; i < BattleManager.instance.players.Count; i++)
                        {
                            targets.Add(BattleManager.instance.players[i]);
                        }
                    }
                    break;
            }
            // The fallback impact point is the first target. This always applies to enemy and boss
            // casters, because their _aimTarget starts as null. It gives the impact effects of
            // cases 0, 5, 7, 10, 12 and 13 a position whenever the list has a non-null first
            // entry.
            if (_aimTarget == null)
            {
                if (targets.Count > 0)
                {
                    if (targets[0] != null)
                    {
                        _aimTarget = targets[0];
                    }
                }
            }

            // The routine is chosen by the raw index, not by anything in the talent data. The data
            // contributes only the active flag, the target kind and getTalentValue, which scales
            // damage.
            switch ((int)in_index)
            {
                // Projectile arc from the caster to targets[0] over one second, then an explosion
                // at _aimTarget. After 0.1 s every still-active target takes one hit, and the
                // explosion is hidden 1.5 s after that.
                case 0://火球
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[2];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_FireBall(Small)");
                        // Stops any tween already attached to the returned object, so an older
                        // callback cannot move or hide it during this flight.
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = self.transform.position;
                        // Arc height: the sine term below adds up to 8 units upward at the middle
                        // of the flight and nothing at either end.
                        Vector3 _bending = Vector3.up * 8f;
                        ObscuredFloat _timeToTravel = 1;
                        ObscuredFloat _timeStamp = Time.time;
                        ObscuredVector3 _startPoint = _tempEffect[0].transform.position;
                        SoundHandler.Play("TalentLaunch");
                        // The tween runs from 0 to 3 over one second and acts only as a per-frame
                        // clock. Its value is ignored, because the position is derived from
                        // Time.time.
                        LeanTween.value(_tempEffect[0], 0, 3, 1f).setOnUpdate((float in_float) =>
                        {
                            // Progress t = (now − launch time) / 1 s. Vector3.Lerp clamps t, and
                            // targets[0]'s position is read every frame, so the projectile follows
                            // a moving target. For example, at t = 0.5 it sits halfway between the
                            // start and the target's current position, raised by 8 × sin(π/2) = 8;
                            // at t = 1 the sine is 0 and it is on the target.
                            Vector3 _pos = Vector3.Lerp(_startPoint, targets[0].transform.position, (Time.time - _timeStamp) / _timeToTravel);
                            _pos.x += _bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _pos.y += _bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _pos.z += _bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _tempEffect[0].transform.position = _pos;
                        }).setOnComplete(() =>
                        {
                            // The explosion is placed at _aimTarget's position at landing time,
                            // which can differ from where the projectile ended.
                            _tempEffect[0].SetActive(false);
                            _tempEffect[1] = VisualEffectManager.instance.CreateTalentEffect("Talent_Explode");
                            _tempEffect[1].transform.position = _aimTarget.transform.position;
                            _tempEffect[1].SetActive(true);
                            SoundHandler.Play("TalentExplosion", 1.5f);
                            LeanTween.cancel(_tempEffect[1]);
                            // A zero-length move to the object's own position, with a delay,
                            // serves as a timer. The hit is applied 0.1 s after the explosion
                            // appears.
                            LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(0.1f).setOnComplete(delegate ()
                            {
                                for (int i = 0; i < targets.Count; i++)
                                {
                                    if (CheckHumanIsActive(targets[i]))
                                    {
                                        // Damage is ceil(currentTalentDamage × talent value),
                                        // computed in float and read at hit time, not at launch.
                                        // For example, 37 × 1.5 = 55.5 gives 56.
                                        targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                    }
                                }
                                // The same timer trick hides the explosion 1.5 s after the hit.
                                LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(1.5f).setOnComplete(delegate ()
                                {
                                    _tempEffect[1].SetActive(false);
                                });
                            });
                        });
                    }
                    break;
                // Heals only the caster, whatever the list holds; the list only has to be
                // non-empty. The heal is immediate: 10% of max HP plus current talent damage. For
                // example, maxHp 500 and talent damage 20 give 50 + 20 = 70.
                case 1://補血
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[1];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_RegenHp");
                        // Parented to the caster at local zero, so the glow follows them while it
                        // shows.
                        _tempEffect[0].transform.SetParent(self.transform);
                        _tempEffect[0].transform.localPosition = Vector3.zero;
                        _tempEffect[0].SetActive(true);
                        self.RegenHp((self.maxHp * 0.1) + self.currentTalentDamage);
                        SoundHandler.Play("TalentHealing1", 1.5f);
                        LeanTween.cancel(_tempEffect[0]);
                        // Only hides the effect after one second; the heal has already been
                        // applied above.
                        LeanTween.move(_tempEffect[0], _tempEffect[0].transform.position, 0f).setDelay(1f).setOnComplete(delegate ()
                        {
                            _tempEffect[0].SetActive(false);
                        });
                    }
                    break;
                // Poison cloud placed once at targets[0]'s launch position; it does not follow the
                // target. Every still-active target takes three damage ticks over two seconds.
                case 2://毒藥瓶
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[1];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_Poison");
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = targets[0].transform.position;
                        // The tick counter must start at 0, so the first hit fires on the first
                        // update where the tween value rises above 0.
                        index = 0;
                        LeanTween.value(_tempEffect[0], 0, 3, 2f).setOnUpdate((float in_float) =>
                        {
                            // CeilToInt of a value moving from 0 to 3 steps through 1, 2 and 3,
                            // and each change is one tick: roughly at the start, at 0.67 s and at
                            // 1.33 s. If a long frame jumps from 0.9 to 2.1, the value goes 1 to 3
                            // in one step and only one tick fires for it.
                            if (index != Mathf.CeilToInt(in_float))
                            {
                                index = Mathf.CeilToInt(in_float);
                                SoundHandler.Play("TalentPoison");
                                for (int i = 0; i < targets.Count; i++)
                                {
                                    if (CheckHumanIsActive(targets[i]))
                                    {
                                        targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                    }
                                }
                            }
                        }).setOnComplete(() =>
                        {
                            _tempEffect[0].SetActive(false);
                        });
                    }
                    break;
                // Coin reward with no target check, so it runs for any target kind. The effect is
                // parented to the car and placed 10 units above it. After two seconds the payout
                // is shown as floating text and added to both the displayed and the stored coin
                // total.
                case 3://金瓜石
                    _tempEffect = new GameObject[1];
                    _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_Coin");
                    LeanTween.cancel(_tempEffect[0]);
                    _tempEffect[0].SetActive(true);
                    _tempEffect[0].transform.SetParent(BattleManager.instance.car.transform);
                    _tempEffect[0].transform.position = BattleManager.instance.car.transform.position + (Vector3.up * 10f);
                    LeanTween.move(_tempEffect[0], _tempEffect[0].transform.position, 0f).setDelay(2f).setOnComplete(delegate ()
                    {
                        // The formula is read at payout time, 2 s after launch. It is computed in
                        // float and rounded to an int before widening. For example, a base of 40
                        // gives 40 × 2.5 = 100.
                        ObscuredLong _coin = (ObscuredLong)Mathf.RoundToInt((long)Formula.getKilledHumanTargetCoin() * 2.5f);
                        _tempEffect[0].SetActive(false);
                        VisualEffectManager.instance.TextEffect(InterfaceManager.WorldPositionToUIPosition(BattleManager.instance.car.transform.position) + (Vector3.up * 0.5f), "$ " + _coin.ToString(), Color.yellow, VisualEffectManager.instance.textGroup, 40, 30);
                        // The displayed total and the saved total are updated separately; this
                        // routine bumps both by the same amount.
                        GameData.displayCoin += _coin;
                        GameData.AddCoin(_coin);
                    });
                    SoundHandler.Play("TalentCoin");
                    break;
                // Effect placed 5 units above targets[0]'s launch position. The 0 to 3 tween over
                // 0.8 s gives three ticks about 0.27 s apart. Each tick plays the sound, then hits
                // every active target.
                case 4://超級拳
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[1];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_Punchx5");
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = targets[0].transform.position + (Vector3.up * 5f);
                        index = 0;
                        LeanTween.value(_tempEffect[0], 0, 3, 0.8f).setOnUpdate((float in_float) =>
                        {
                            if (index != Mathf.CeilToInt(in_float))
                            {
                                SoundHandler.Play("TalentPunch", 1.5f);
                                index = Mathf.CeilToInt(in_float);
                                for (int i = 0; i < targets.Count; i++)
                                {
                                    if (CheckHumanIsActive(targets[i]))
                                    {
                                        targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                    }
                                }
                            }
                        }).setOnComplete(() =>
                        {
                            _tempEffect[0].SetActive(false);
                        });
                    }
                    break;
                // Same arc, timing and single hit as case 0, with brick effects in place of the
                // fireball and explosion.
                case 5://磚塊
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[2];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_Brick");
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = self.transform.position;
                        Vector3 _bending = Vector3.up * 8f;
                        ObscuredFloat _timeToTravel = 1;
                        ObscuredFloat _timeStamp = Time.time;
                        ObscuredVector3 _startPoint = _tempEffect[0].transform.position;
                        SoundHandler.Play("TalentLaunch");
                        LeanTween.value(_tempEffect[0], 0, 3, 1f).setOnUpdate((float in_float) =>
                        {
                            // Each frame the projectile follows targets[0], while the impact
                            // effect below is placed at _aimTarget.
                            Vector3 _pos = Vector3.Lerp(_startPoint, targets[0].transform.position, (Time.time - _timeStamp) / _timeToTravel);
                            _pos.x += _bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _pos.y += _bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _pos.z += _bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _tempEffect[0].transform.position = _pos;
                        }).setOnComplete(() =>
                        {
                            _tempEffect[0].SetActive(false);
                            _tempEffect[1] = VisualEffectManager.instance.CreateTalentEffect("Talent_Brick_Hit");
                            _tempEffect[1].transform.position = _aimTarget.transform.position;
                            _tempEffect[1].SetActive(true);
                            SoundHandler.Play("TalentExplosion", 1.5f);
                            LeanTween.cancel(_tempEffect[1]);
                            LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(0.1f).setOnComplete(delegate ()
                            {
                                for (int i = 0; i < targets.Count; i++)
                                {
                                    if (CheckHumanIsActive(targets[i]))
                                    {
                                        targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                    }
                                }
                                LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(1.5f).setOnComplete(delegate ()
                                {
                                    _tempEffect[1].SetActive(false);
                                });
                            });
                        });
                    }
                    break;
                // Effect placed 5 units above targets[0]. The 0 to 5 tween over 1.5 s yields five
                // ticks about 0.3 s apart, each hitting every active target.
                case 6://劍
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[1];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_Swordx5");
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = targets[0].transform.position + (Vector3.up * 5f);
                        index = 0;
                        LeanTween.value(_tempEffect[0], 0, 5, 1.5f).setOnUpdate((float in_float) =>
                        {
                            if (index != Mathf.CeilToInt(in_float))
                            {
                                index = Mathf.CeilToInt(in_float);
                                SoundHandler.Play("TalentSword", 1.3f);
                                for (int i = 0; i < targets.Count; i++)
                                {
                                    if (CheckHumanIsActive(targets[i]))
                                    {
                                        targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                    }
                                }
                            }
                        }).setOnComplete(() =>
                        {
                            _tempEffect[0].SetActive(false);
                        });
                    }
                    break;
                // No projectile. Smoke appears at _aimTarget right away, all active targets are
                // hit 0.2 s later, and the smoke is hidden 1.2 s after the hit.
                case 7://煙幕彈
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[1];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_SmokeBoom");
                        _tempEffect[0].transform.position = _aimTarget.transform.position;
                        _tempEffect[0].SetActive(true);
                        SoundHandler.Play("TalentSmoke", 2f);
                        LeanTween.cancel(_tempEffect[0]);
                        LeanTween.move(_tempEffect[0], _tempEffect[0].transform.position, 0f).setDelay(0.2f).setOnComplete(delegate ()
                        {
                            for (int i = 0; i < targets.Count; i++)
                            {
                                if (CheckHumanIsActive(targets[i]))
                                {
                                    targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                }
                            }
                            LeanTween.move(_tempEffect[0], _tempEffect[0].transform.position, 0f).setDelay(1.2f).setOnComplete(delegate ()
                            {
                                _tempEffect[0].SetActive(false);
                            });
                        });
                    }
                    break;
                // Group heal. Every active target gets 30% of the caster's max HP plus the
                // caster's talent damage, whatever that target's own max HP is. For example,
                // caster maxHp 500 and talent damage 20 give 170 each.
                case 8://全隊復原
                    if (targets.Count > 0)
                    {
                        // One slot per target, so slot i holds the effect attached to targets[i].
                        // Slots for inactive targets stay null and are never touched.
                        _tempEffect = new GameObject[targets.Count];
                        SoundHandler.Play("TalentHealing2", 1.5f);
                        for (int i = 0; i < targets.Count; i++)
                        {
                            if (CheckHumanIsActive(targets[i]))
                            {
                                index = i;
                                // A per-iteration copy for the callback. The shared index keeps
                                // changing as the loop continues, so without this copy every
                                // delayed hide would act on the last slot written.
                                int _effectIndex = index;
                                _tempEffect[index] = VisualEffectManager.instance.CreateTalentEffect("Talent_TeamRegenHp");
                                _tempEffect[index].transform.SetParent(targets[index].transform);
                                _tempEffect[index].transform.localPosition = Vector3.zero;
                                _tempEffect[index].SetActive(true);
                                targets[index].RegenHp((self.maxHp * 0.3) + self.currentTalentDamage);
                                LeanTween.cancel(_tempEffect[index]);
                                LeanTween.move(_tempEffect[index], _tempEffect[index].transform.position, 0f).setDelay(1f).setOnComplete(delegate ()
                                {
                                    _tempEffect[_effectIndex].SetActive(false);
                                });
                            }
                        }
                    }
                    break;
                // The reward is getFinishedShopTargetCoin × 6, computed in long arithmetic and
                // passed to BigCoinShopReward at the car's UI position. This routine itself adds
                // no coins, and it has no target check.
                case 9://小金庫
                    SoundHandler.Play("TalentCoin");
                    VisualEffectManager.instance.BigCoinShopReward(true, InterfaceManager.WorldPositionToUIPosition(BattleManager.instance.car.transform.position), (ObscuredLong)((long)Formula.getFinishedShopTargetCoin() * 6L));
                    break;
                // A spark arcs from 2 units above the caster to targets[0]. A thunder effect then
                // appears at _aimTarget, turned to the car's current shop orientation, and deals
                // repeated hits over about 1.45 s.
                case 10://閃電術
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[2];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_ShockSpark");
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = self.transform.position + (Vector3.up * 2);
                        Vector3 _bending = Vector3.up * 8f;
                        ObscuredFloat _timeToTravel = 1;
                        ObscuredFloat _timeStamp = Time.time;
                        ObscuredVector3 _startPoint = _tempEffect[0].transform.position;
                        SoundHandler.Play("TalentPreThunder");
                        LeanTween.value(_tempEffect[0], 0, 3, 1f).setOnUpdate((float in_float) =>
                        {
                            Vector3 _pos = Vector3.Lerp(_startPoint, targets[0].transform.position, (Time.time - _timeStamp) / _timeToTravel);
                            _pos.x += _bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _pos.y += _bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _pos.z += _bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _tempEffect[0].transform.position = _pos;
                        }).setOnComplete(() =>
                        {
                            _tempEffect[0].SetActive(false);
                            _tempEffect[1] = VisualEffectManager.instance.CreateTalentEffect("Talent_Thander");
                            _tempEffect[1].transform.position = _aimTarget.transform.position;
                            _tempEffect[1].SetActive(true);
                            // Copies the local Euler angles of
                            // BattleManager.instance.car.currentShop, so that object must exist
                            // when the spark lands.
                            _tempEffect[1].transform.localEulerAngles = BattleManager.instance.car.currentShop.transform.localEulerAngles;
                            SoundHandler.Play("TalentThander", 1.5f);
                            LeanTween.cancel(_tempEffect[1]);
                            LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(0.1f).setOnComplete(delegate ()
                            {
                                // Last tick value already paid out. It is compared with < and
                                // updated after the hits, so a frame that jumps several integers
                                // still produces only one round of hits. For example, a jump from
                                // 2.4 to 4.2 gives one hit and moves _hitIndex from 3 to 5.
                                ObscuredInt _hitIndex = 0;
                                // The tween runs from 0 to 12, giving up to twelve rounds of hits.
                                // It has no completion callback; the separate 1.5 s timer below
                                // hides the effect just after the tween ends.
                                LeanTween.value(_tempEffect[1], 0, 12, 1.45f).setOnUpdate((float in_float) =>
                                {
                                    if (_hitIndex < Mathf.CeilToInt(in_float))
                                    {
                                        for (int i = 0; i < targets.Count; i++)
                                        {
                                            if (CheckHumanIsActive(targets[i]))
                                            {
                                                targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                            }
                                        }
                                        _hitIndex = Mathf.CeilToInt(in_float);
                                    }
                                });
                                LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(1.5f).setOnComplete(delegate ()
                                {
                                    _tempEffect[1].SetActive(false);
                                });
                            });
                        });
                    }
                    break;
                // Same layout and three-tick timing as case 2, with the SuperPoison effect. The
                // strength difference comes only from getTalentValue in the talent data.
                case 11://超級毒藥瓶
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[1];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_SuperPoison");
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = targets[0].transform.position;
                        index = 0;
                        LeanTween.value(_tempEffect[0], 0, 3, 2f).setOnUpdate((float in_float) =>
                        {
                            if (index != Mathf.CeilToInt(in_float))
                            {
                                index = Mathf.CeilToInt(in_float);
                                SoundHandler.Play("TalentPoison");
                                for (int i = 0; i < targets.Count; i++)
                                {
                                    if (CheckHumanIsActive(targets[i]))
                                    {
                                        targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                    }
                                }
                            }
                        }).setOnComplete(() =>
                        {
                            _tempEffect[0].SetActive(false);
                        });
                    }
                    break;
                // Same arc as case 0. On landing, a burning effect at _aimTarget ticks up to six
                // times over 1.4 s.
                case 12://燃燒瓶
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[2];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_Molotov");
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = self.transform.position;
                        Vector3 _bending = Vector3.up * 8f;
                        ObscuredFloat _timeToTravel = 1;
                        ObscuredFloat _timeStamp = Time.time;
                        ObscuredVector3 _startPoint = _tempEffect[0].transform.position;
                        SoundHandler.Play("TalentLaunch");
                        LeanTween.value(_tempEffect[0], 0, 3, 1f).setOnUpdate((float in_float) =>
                        {
                            Vector3 _pos = Vector3.Lerp(_startPoint, targets[0].transform.position, (Time.time - _timeStamp) / _timeToTravel);
                            _pos.x += _bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _pos.y += _bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _pos.z += _bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                            _tempEffect[0].transform.position = _pos;
                        }).setOnComplete(() =>
                        {
                            _tempEffect[0].SetActive(false);
                            _tempEffect[1] = VisualEffectManager.instance.CreateTalentEffect("Talent_Molotov_Hit");
                            _tempEffect[1].transform.position = _aimTarget.transform.position;
                            _tempEffect[1].SetActive(true);
                            SoundHandler.Play("TalentExplosion", 1.5f);
                            LeanTween.cancel(_tempEffect[1]);
                            LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(0.1f).setOnComplete(delegate ()
                            {
                                ObscuredInt _hitIndex = 0;
                                // Tween from 0 to 6 over 1.4 s gives up to six rounds of hits. As
                                // in case 10, a frame that skips integers counts as one round.
                                LeanTween.value(_tempEffect[1], 0, 6, 1.4f).setOnUpdate((float in_float) =>
                                {
                                    if (_hitIndex < Mathf.CeilToInt(in_float))
                                    {
                                        for (int i = 0; i < targets.Count; i++)
                                        {
                                            if (CheckHumanIsActive(targets[i]))
                                            {
                                                // Only the first round deals full damage, because
                                                // _hitIndex is still 0 until after that loop. Later
                                                // rounds deal a tenth of the scaled damage. For
                                                // example, scaled damage 200 gives 200 first and
                                                // ceil(20) = 20 for each later round.
                                                if (_hitIndex == 0)
                                                {
                                                    targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                                }
                                                else
                                                {
                                                    targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt(((float)self.currentTalentDamage * (float)_talent.getTalentValue()) / 10f));
                                                }
                                            }
                                        }
                                        _hitIndex = Mathf.CeilToInt(in_float);
                                    }
                                });
                                LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(1.5f).setOnComplete(delegate ()
                                {
                                    _tempEffect[1].SetActive(false);
                                });
                            });
                        });
                    }
                    break;
                // Straight flight over 0.3 s to _aimTarget's position as it was when the tween
                // started; unlike the arcs, this one does not follow a moving target. The
                // explosion and single hit then follow at _aimTarget, as in case 0.
                case 13://火球
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[2];
                        _tempEffect[0] = VisualEffectManager.instance.CreateTalentEffect("Talent_FireBall");
                        SoundHandler.Play("TalentFire");
                        LeanTween.cancel(_tempEffect[0]);
                        _tempEffect[0].SetActive(true);
                        _tempEffect[0].transform.position = self.transform.position;
                        LeanTween.move(_tempEffect[0], _aimTarget.transform.position, 0.3f).setOnComplete(delegate ()
                        {
                            _tempEffect[0].SetActive(false);
                            _tempEffect[1] = VisualEffectManager.instance.CreateTalentEffect("Talent_Explode");
                            SoundHandler.Play("TalentExplosion");
                            _tempEffect[1].transform.position = _aimTarget.transform.position;
                            _tempEffect[1].SetActive(true);
                            LeanTween.cancel(_tempEffect[1]);
                            LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(0.1f).setOnComplete(delegate ()
                            {
                                for (int i = 0; i < targets.Count; i++)
                                {
                                    if (CheckHumanIsActive(targets[i]))
                                    {
                                        targets[i].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                    }
                                }
                                LeanTween.move(_tempEffect[1], _tempEffect[1].transform.position, 0f).setDelay(1.5f).setOnComplete(delegate ()
                                {
                                    _tempEffect[1].SetActive(false);
                                });
                            });
                        });
                    }
                    break;
                // Five missiles are fired in the same frame, each with its own random arc and
                // flight time. They cycle through the targets, skipping ones that are hidden or
                // out of HP, and each missile hits only the one target it was aimed at.
                case 14://飛彈
                    int _round = 5;
                    if (targets.Count > 0)
                    {
                        // One slot per missile, for the flying object and its explosion, indexed
                        // by round.
                        GameObject[] _hitEffect = new GameObject[_round];
                        GameObject[] _tempExploade = new GameObject[_round];

                        index = 0;
                        for (int round = 0; round < _round; round++)
                        {
                            // Per-round copies for the closures. The shared cursor moves on before
                            // any missile lands, so each missile's callbacks must keep their own
                            // target and slot.
                            ObscuredInt targetIndex = index;
                            // If the chosen target fails the full activity check, this round fires
                            // nothing but still moves the cursor on.
                            if (CheckHumanIsActive(targets[targetIndex]))
                            {
                                ObscuredInt _index = round;
                                _hitEffect[_index] = VisualEffectManager.instance.CreateTalentEffect("Talent_Missile");
                                LeanTween.cancel(_hitEffect[_index]);
                                _hitEffect[_index].SetActive(true);
                                _hitEffect[_index].transform.position = self.transform.position;
                                // The integer overload of Random.Range excludes the upper bound.
                                // Sideways offsets therefore fall in −15..14 and the upward lift
                                // in 5..14, so every missile still arcs upward.
                                Vector3 _bending = new Vector3(Random.Range(-15, 15), Random.Range(5, 15), Random.Range(-15, 15));
                                // The float overload includes both bounds. The tween below lasts
                                // exactly this long, so its completion matches t reaching 1 in the
                                // arc formula.
                                ObscuredFloat _timeToTravel = Random.Range(0.8f, 1.5f);
                                ObscuredFloat _timeStamp = Time.time;
                                ObscuredVector3 _startPoint = _hitEffect[_index].transform.position;
                                SoundHandler.Play("TalentLaunch");
                                LeanTween.value(_hitEffect[_index], 0, 3, _timeToTravel).setOnUpdate((float in_float) =>
                                {
                                    Vector3 _pos = Vector3.Lerp(_startPoint, targets[targetIndex].transform.position, (Time.time - _timeStamp) / _timeToTravel);
                                    _pos.x += _bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                                    _pos.y += _bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                                    _pos.z += _bending.z * Mathf.Sin(Mathf.Clamp01((Time.time - _timeStamp) / _timeToTravel) * Mathf.PI);
                                    _hitEffect[_index].transform.position = _pos;
                                }).setOnComplete(() =>
                                {
                                    _hitEffect[_index].SetActive(false);
                                    _tempExploade[_index] = VisualEffectManager.instance.CreateTalentEffect("Talent_Explode");
                                    _tempExploade[_index].transform.position = targets[targetIndex].transform.position;
                                    _tempExploade[_index].SetActive(true);
                                    SoundHandler.Play("TalentExplosion", 1.5f);
                                    LeanTween.cancel(_tempExploade[_index]);
                                    LeanTween.move(_tempExploade[_index], _tempExploade[_index].transform.position, 0f).setDelay(0.1f).setOnComplete(delegate ()
                                    {
                                        targets[targetIndex].GetHit(self, VisualEffectManager.instance.talentAttackTextColor, (ObscuredDouble)Mathf.CeilToInt((float)self.currentTalentDamage * (float)_talent.getTalentValue()));
                                        LeanTween.move(_tempExploade[_index], _tempExploade[_index].transform.position, 0f).setDelay(1.5f).setOnComplete(delegate ()
                                        {
                                            _tempExploade[_index].SetActive(false);
                                        });
                                    });
                                });
                            }
                            // Picks the next target round-robin. The candidates run from the slot
                            // after the current one to the end, then wrap around from 0. For
                            // example, with 3 targets and the cursor at 2, the order is 0, 1, 2;
                            // with 2 live targets, five rounds aim at 0, 1, 0, 1, 0.
                            index++;
                            List<int> targetIndexs = new List<int>();
                            for (int i = index; i < targets.Count; i++)
                            {
                                targetIndexs.Add(i);
                            }
                            for (int i = 0; i < index; i++)
                            {
                                targetIndexs.Add(i);
                            }
                            // Reset first, so that if no candidate qualifies the next round aims
                            // at targets[0] and the check above decides whether it fires.
                            index = 0;
                            for (int i = 0; i < targetIndexs.Count; i++)
                            {
                                // This search checks only that the target is shown and has HP
                                // left, not its status. The stricter CheckHumanIsActive is applied
                                // when the next round fires.
                                if (targets[targetIndexs[i]].gameObject.activeSelf && targets[targetIndexs[i]].currentHp > 0)
                                {
                                    index = targetIndexs[i];
                                    break;
                                }
                            }
                        }
                    }
                    break;
                // Each active target is healed by an amount equal to its own max HP. How that
                // amount is capped is up to RegenHp.
                case 15://超強力補血
                    if (targets.Count > 0)
                    {
                        _tempEffect = new GameObject[targets.Count];
                        SoundHandler.Play("TalentHealing3");
                        for (int i = 0; i < targets.Count; i++)
                        {
                            if (CheckHumanIsActive(targets[i]))
                            {
                                index = i;
                                int _effectIndex = index;
                                _tempEffect[index] = VisualEffectManager.instance.CreateTalentEffect("Talent_SuperTeamRegenHp");
                                _tempEffect[index].transform.SetParent(targets[index].transform);
                                _tempEffect[index].transform.localPosition = Vector3.zero;
                                _tempEffect[index].SetActive(true);
                                // Uses the target's own maximum, unlike case 8, which scales from
                                // the caster's.
                                targets[index].RegenHp(targets[index].maxHp);
                                LeanTween.cancel(_tempEffect[index]);
                                LeanTween.move(_tempEffect[index], _tempEffect[index].transform.position, 0f).setDelay(1f).setOnComplete(delegate ()
                                {
                                    _tempEffect[_effectIndex].SetActive(false);
                                });
                            }
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// True only when the object is active in its own right, its status is Normal and its HP is
    /// above zero. It is evaluated at hit time in most routines, so it reflects whatever happened
    /// during the animation.
    /// </summary>
    private bool CheckHumanIsActive(HumanController in_human)//使否存活
    {
        if (in_human.gameObject.activeSelf && in_human.status == HumanController.Status.Normal && in_human.currentHp > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
