/*
 * Drives one combatant (player, buddy, enemy or boss) in a battle scene. Each frame, Update keeps
 * it near its spawn point, wanders with the NavMeshAgent, and picks targets from BattleManager and
 * the aim handler. It fires tweened bullets whose dodge, critical and counter damage resolve when
 * they land, and it runs a magazine-and-reload cycle. GetHit applies incoming damage and handles
 * death, rewards and boss slow motion, while the TestingInit methods reset stats, stage and weapon
 * before a fight. A boss with a second stage runs StartTransformer, which holds the battle in
 * Waiting until its animation, camera shake and stage changes finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DataObject;

/// <summary>
/// Hit points, attack, defense, rates and bonus fields used below are not declared here; they are
/// reached through the AbilityData base.
/// </summary>
public class HumanController : AbilityData
{
	/// <summary>
	/// Normal is an alias of Idle, so every check for Idle also covers Normal; GetHit moves a dying
	/// combatant to DeadAnimation and later to Dead.
	/// </summary>
	public enum Status : int
	{
		Idle = 0,
		Normal = Idle,
		DeadAnimation = 1,
		Dead = 2,
	}
	/// <summary>
	/// Stage_2 is only reached through StartTransformer; in that stage getStageAnimationName
	/// appends "_2" to clip names.
	/// </summary>
	public enum BodyStage : int
	{
		Stage_1 = 0,
		Stage_2 = 1,
	}
	/// <summary>
	/// Update only starts a new volley from Idle, and Transformer blocks movement and makes GetHit
	/// show a miss instead of taking damage.
	/// </summary>
	public enum ActionType : int
	{
		Idle = 0,		//閒置狀態
		Attack = 1,		//在攻擊中
		Reloading = 2,	//重新裝子彈中
		Transformer = 3,	//變身中
		HoldOn = 4,
	}
	private AnimatorHandler _animatorHandler = null;
	/// <summary>
	/// Only direct children are searched, and the loop does not break, so with several handlers the
	/// last child found wins; if none exists the search repeats on every access.
	/// </summary>
	public AnimatorHandler animatorHandler {
		get {
			if (_animatorHandler == null) {
				for (int i = 0; i < transform.childCount; i++) {
					AnimatorHandler t_handler = transform.GetChild (i).GetComponent<AnimatorHandler> ();
					if (t_handler) {
						_animatorHandler = t_handler;
					}
				}
			}
			return _animatorHandler;
		}
	}
	/// <summary>
	/// Seconds left until the next volley may fire; reset from getHitTime after each volley.
	/// </summary>
	private ObscuredFloat _hitCDTime = 0f;
	/// <summary>
	/// Reload countdown; it sits at the full reload time between reloads, which Update uses to
	/// detect the first frame of a reload.
	/// </summary>
	private ObscuredFloat _reloadingCDTime = 0f;
	/// <summary>
	/// Magazine size, set only in RefreshWeapon and ChangePlayerWeapon and used for the bullet
	/// display.
	/// </summary>
	private ObscuredInt _bulletMaxCount = 0;
	private ObscuredInt _bulletCount = 0;
	/// <summary>
	/// Seconds until the next RandomMove; RandomMove sets it to a value from 1 to 6.
	/// </summary>
	private ObscuredFloat _moveCDTime=0f;
	/// <summary>
	/// Anchor for wandering, and the point Update snaps the combatant back to when it strays 5
	/// units or more.
	/// </summary>
	public Vector3 startSpwaningPoint;
	public Status status = Status.Idle;
	public ActionType actionType = ActionType.Idle;
	public RoleType roleType = RoleType.Player;
	public StrengthType strengthType = StrengthType.None;

	private HumanHpBar _hpBar=null;
	/// <summary>
	/// A HumanHpBar must be on the same GameObject, since the getter sets its human back-reference
	/// right after the lookup.
	/// </summary>
	public HumanHpBar hpBar {
		get {
			if (_hpBar == null) {
				_hpBar = GetComponent<HumanHpBar> ();
				_hpBar.human = this;
			}
			return _hpBar;
		}
	}
	private HumanBodyNode _bodyNode=null;
	public HumanBodyNode bodyNode {
		get {
			if (_bodyNode == null) {
				_bodyNode = GetComponent<HumanBodyNode> ();
			}
			return _bodyNode;
		}
	}
	private NavMeshAgent _navMeshAgent=null;
	public NavMeshAgent navMeshAgent {
		get {
			if (_navMeshAgent == null) {
				_navMeshAgent = GetComponent<NavMeshAgent> ();
			}
			return _navMeshAgent;
		}
	}
	private EquipmentData _equipmentData = null;
	public EquipmentData equipmentData {
		get {
			if (_equipmentData == null) {
				_equipmentData = GetComponent<EquipmentData> ();
			}
			return _equipmentData;
		}
	}
	private TalentLaunchManager _talentManager = null;
	/// <summary>
	/// The first read calls InitTalent(this), so whoever touches this property first triggers
	/// talent setup.
	/// </summary>
	public TalentLaunchManager talentManager {
		get {
			if (_talentManager == null) {
				_talentManager=GetComponent<TalentLaunchManager>();
				_talentManager.InitTalent(this);
			}
			return _talentManager;
		}
	}
	/// <summary>
	/// Remembered single target, reused while it stays Idle and active; ResetPreTarget clears it.
	/// </summary>
	private HumanController _preTarget = null;
	/// <summary>
	/// Bullet that StopBattle cancels and hides.
	/// </summary>
	private BulletBoxData _tempBullet = null;
	private BodyStage _bodyStage = BodyStage.Stage_1;
	public bool hasSecondStage=false;
	/// <summary>
	/// Guards StartTransformer so a second call while one is running does nothing.
	/// </summary>
	private bool onTransformer=false;
	/// <summary>
	/// Substrings "Texture_", "Weapon_" followed by a number, "Attack_" and "Defense_" choose the
	/// second-stage effects; one string can combine several.
	/// </summary>
	public string changeStageType="None";
	public EnemyType enemyType = EnemyType.None;
	/// <summary>
	/// Cleared after the first speech bubble is shown, so each combatant speaks at most once until
	/// this is set true again.
	/// </summary>
	public ObscuredBool canMessageBox = true;
	// Use this for initialization
	void Start ()
	{
		// The agent's own rotation is turned off so that LookAt decides facing during combat.
		hpBar.DisableHpBar ();
		RefreshWeapon ();
		navMeshAgent.updateRotation = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//限制走動範圍禁忌場外
		if (Vector3.Distance (startSpwaningPoint, transform.position) >= 5f) {
			// Leash: at 5 units or more from the spawn point the combatant is teleported back.
			transform.position = startSpwaningPoint;
		}
		// Combat logic runs only in these three battle statuses; any other status except Waiting
		// just wanders.
		if (BattleManager.instance.status == BattleManager.Status.StartBattle || BattleManager.instance.status == BattleManager.Status.StartBossBattle || BattleManager.instance.status==BattleManager.Status.StartPoliceBattle) {
			if (currentHp > 0) {
				
				if (actionType!=ActionType.Transformer) {
					//檢查開始轉形
					if (BattleManager.instance.status == BattleManager.Status.StartBossBattle && hasSecondStage && _bodyStage == BodyStage.Stage_1 && actionType == ActionType.Idle&&(float)_currentHp/(float)maxHp<=0.8f) {
						// Transformation starts only in a boss battle, for a second-stage
						// combatant still in Stage_1 and Idle, at 80% HP or less (e.g. 800 of 1000
						// gives 0.8 and triggers); setting Transformer keeps it from retriggering.
						navMeshAgent.Stop ();
						actionType = ActionType.Transformer;
						StartCoroutine (StartTransformer ());
					}
					else if (_moveCDTime > 0f) {
						// During combat the move cooldown ticks at full rate; at zero RandomMove
						// picks a new spot.
						_moveCDTime -= 1*Time.deltaTime;
					}
					else {
						RandomMove ();
					}
				}
				// A positive magazine means the combatant may fire; otherwise the reload branch
				// below runs.
				if (_bulletCount > 0) {
					//當換子彈計數大於0時為可射擊狀態
					if (_hitCDTime > 0f) {
						//射擊間隔
						_hitCDTime -= 1 * Time.deltaTime;
					} else {
						//尋找攻擊目標
						List<HumanController> targets = new List<HumanController>();
						HumanController[] aimTargets = BattleManager.instance.getTargets(roleType);
						// A weapon with a target count of 1 locks one target: the aim handler's
						// target (player or buddy only), then the remembered target if it is still
						// Idle and active, else a fresh one from BattleManager.
						if (GameDatabase.gunInformationMap [equipmentData.weaponIndex].getTargets() == 1) {
							//放技能鎖定的目標
							//顯示準心之目標
							if ((roleType == RoleType.Player||roleType==RoleType.Buddy) && InterfaceManager.instance.aimHandler.target != null) {
								targets.Add (InterfaceManager.instance.aimHandler.target);
							}
							else if (_preTarget!=null && _preTarget.status==Status.Idle && _preTarget.gameObject.activeSelf) {
								targets.Add (_preTarget);
							} else {
								//單體鎖定
								_preTarget=BattleManager.instance.getTarget(roleType);
								// If this adds null, the targets[0] check below stops the volley.
								targets.Add (_preTarget);
							}
						}
						else if(aimTargets!=null){
							//多體攻擊
							if (InterfaceManager.instance.aimHandler.target != null) {
								// The aimed target goes first. The index test compares against the
								// array position, not against how many were added: with a count of
								// 3, candidates [A,B,C] and B aimed, A is added (2>0), B is
								// skipped, and C fails (2>2), giving [B,A].
								targets.Add (InterfaceManager.instance.aimHandler.target);
								//檢查是否有鎖定要開槍的目標
								for(int i=0;i<aimTargets.Length;i++){
									//選中目標第一位
									if(aimTargets[i]!=InterfaceManager.instance.aimHandler.target && GameDatabase.gunInformationMap [equipmentData.weaponIndex].getTargets()-1>i){
										targets.Add(aimTargets[i]);
									}
								}
							} else {
								// Without an aimed target the first entries are taken, e.g. a
								// count of 3 with 5 candidates adds indices 0 to 2.
								for(int i=0;i<aimTargets.Length;i++){
									if(GameDatabase.gunInformationMap [equipmentData.weaponIndex].getTargets()>i){
										targets.Add(aimTargets[i]);
									}
								}
							}
						}
						//檢查目標
						if (targets.Count > 0 && targets[0]!=null && actionType==ActionType.Idle) {
							// Random.Range(0,101) yields 0 to 100, so only 0 to 9 pass: 10 chances
							// in 101; bosses never speak.
							if (canMessageBox && roleType!=RoleType.Boss && Random.Range (0, 101) < 10) {
								SoundHandler.MsgDialogSound();
								VisualEffectManager.instance.MsgDialog (VisualEffectManager.Dialog.MsgBox, getMessageBoxText(), transform);
								if(roleType==RoleType.Player){
									SoundHandler.PlayerVoiceSound();
								}
								canMessageBox=false;
							}
							// Attack blocks new volleys until DelayCallActionToIdle resets to Idle
							// 0.05 s after the last bullet launches.
							actionType = ActionType.Attack;
							//射擊中 將人物轉向那個目標
							HumanController t_target = targets [0];
							transform.LookAt (t_target.transform);
							navMeshAgent.updateRotation = false;
							//Sound
							SoundHandler.GunFireSound(equipmentData.weaponIndex);
							for (int i = 0; i < targets.Count; i++) {
								// The for-loop variable is shared by every closure, so this
								// per-iteration copy lets each tween callback see its own target
								// index.
								ObscuredInt t_index = i;
								//發射子彈 __同時有多的目標時 轉回來時還能
								if (targets [t_index] != null) {
									//If atteched shooting animation by weapon type
									animatorHandler.Play (getStageAnimationName("shooting"));
									//attack position v2
									Vector3 t_position = getGunAttackPosition ();
									// The bullet is placed at a random attack node of the current
									// stage, picked by getGunAttackPosition.
									BulletBoxData _tempBullet = VisualEffectManager.instance.ShootBullet (t_position, equipmentData.weaponIndex);
									if (bodyNode.attackLight != null) {
										bodyNode.attackLight.transform.position = t_position;
										// Deactivating then reactivating runs the light object's
										// OnDisable and OnEnable again on every shot.
										bodyNode.attackLight.gameObject.SetActive(false);
										bodyNode.attackLight.gameObject.SetActive(true);
									}
									_tempBullet.transform.LookAt (targets [t_index].transform.position);
									//產生火藥彈殼__電玩的人打開才跑
									if(t_index==0 && GameData.localOnEffect){
										// Shell casings are spawned only for the first target and
										// only when the local effects option is on.
										VisualEffectManager.instance.AddBulletShell (t_position, -transform.forward, _tempBullet.transform.eulerAngles);
									}
									//最後一顆子彈 將下一圈deley開槍時間計算
									if (t_index == targets.Count - 1) {
										// The cooldown and the return to Idle are set when the
										// last bullet launches, not when it lands.
										_hitCDTime = getHitTime ();
										LeanTween.delayedCall(0.05f,DelayCallActionToIdle);
									}
									//子彈動畫控制
									LeanTween.move (_tempBullet.gameObject, targets [t_index].transform.position, 0.25f).setOnComplete (() => {
										_tempBullet.gameObject.SetActive (false);
										_tempBullet=null;
										//TargetA 閃避判斷
										ObscuredFloat tRate=Random.Range (0f, 100f);
										// Dodge roll: a float from 0 to 100 is compared with the
										// dodge rate truncated to int; with a rate of 25.7 the
										// threshold is 25, so 30 hits and 20 misses.
										if (tRate >=(int)targets[t_index].currentDodgeRate) {
											//TargetA 爆擊
											ObscuredFloat t_criticalRate = Random.Range (0, 101);
											//雙倍攻擊
											ObscuredDouble t_totalAttack = (double)currentAttack * GameDatabase.gunInformationMap [equipmentData.weaponIndex].getDamageRate();
											bool t_isCritical = false;
											//檢查武器
											ObscuredInt t_weaponFlag =getCounterType(equipmentData.weaponIndex, targets[t_index].strengthType);
											//邪惡彈頭
											if (t_criticalRate < currentCriticalRate) {
												t_isCritical = true;
											}
											//計算連帶傷害
											if (t_index != 0) {
												// Secondary targets take 40%, rounded up: 250 gives
												// 100, and 251 gives 100.4, which becomes 101.
												t_totalAttack = Mathf.CeilToInt((float)t_totalAttack * 0.4f);
											}
											//檢查是否攻擊爆擊成功
											if (t_weaponFlag >= 0) {
												if (t_isCritical) {
													//不炸補師
													if (targets [t_index].roleType == RoleType.Buddy) {
														// A hit on a Buddy is applied to the player with the
														// player's defense; the buddy is passed along so the
														// number appears over the buddy. This path uses
														// t_totalAttack without the critical increase.
														BattleManager.instance.player.GetHit (this, getAttackTextColor (AttackTextColor.Critical), Formula.getRealDamage (t_totalAttack, BattleManager.instance.player.currentDefense, t_weaponFlag),targets[t_index]);
													} else {
														// Critical damage is attack plus attack × 0.01 ×
														// (100 + critical damage); attack 100 with critical
														// damage 50 gives 100 + 150 = 250 before defense.
														targets [t_index].GetHit (this, getAttackTextColor (AttackTextColor.Critical), Formula.getRealDamage((ObscuredDouble)((double)t_totalAttack + (double)t_totalAttack * (ObscuredDouble)0.01f * (100 + (int)currentCriticalDamage)), targets [t_index].currentDefense, t_weaponFlag));
													}
												} else {
													//不炸補師
													if (targets [t_index].roleType == RoleType.Buddy) {
														BattleManager.instance.player.GetHit (this, getAttackTextColor (AttackTextColor.Normal), Formula.getRealDamage (t_totalAttack, BattleManager.instance.player.currentDefense, t_weaponFlag),targets[t_index]);
													} else {
														targets [t_index].GetHit (this, getAttackTextColor (AttackTextColor.Normal), Formula.getRealDamage (t_totalAttack, targets [t_index].currentDefense, t_weaponFlag));
													}
												}
											} else {
												//不炸補師
												if (targets [t_index].roleType == RoleType.Buddy) {
													// Counter hits never crit and show gray text.
													BattleManager.instance.player.GetHit (this, getAttackTextColor (AttackTextColor.Weak), Formula.getRealDamage (t_totalAttack, BattleManager.instance.player.currentDefense, t_weaponFlag),targets[t_index]);
												} else {
													targets [t_index].GetHit (this, getAttackTextColor (AttackTextColor.Weak), Formula.getRealDamage (t_totalAttack, targets [t_index].currentDefense, t_weaponFlag));
												}
											}
										} else {
											// The Miss text is placed at this combatant's head
											// position from getHeadNodePosition.
											VisualEffectManager.instance.AttackEffectText (getHeadNodePosition(), "Miss", Color.gray);
										}
										//如果是最後一發子彈 扣除子彈計數;並設定下發子彈時間cd
										if (t_index == targets.Count - 1) {
											// The magazine drops once per volley, in the last
											// bullet's landing callback, so the count changes
											// after the hit resolves.
											_bulletCount--;
											if (roleType == RoleType.Player) {
												InterfaceManager.instance.RefreshNumberOfBullet (_bulletMaxCount, _bulletCount);
											}
										}
									});
								} else if (t_index == targets.Count - 1) {
									// When the last target is null no tween runs, so the volley
									// ends here: a bullet is spent, the cooldown is set, and the
									// state returns to Idle at once.
									_bulletCount--;
									_hitCDTime = getHitTime ();
									if (roleType == RoleType.Player) {
										InterfaceManager.instance.RefreshNumberOfBullet (_bulletMaxCount, _bulletCount);
									}
									//Change to Idle
									actionType = ActionType.Idle;
								}
							}
						}
					}
				}else{
					//開始啟動換子彈計時器
					if(_reloadingCDTime==getReloadingTime()){
						// The countdown still equals the full reload time only on the first empty
						// frame, so animation, sound and dialog start once per reload.
						actionType=ActionType.Reloading;
						animatorHandler.Play("reloading");
						SoundHandler.ReloadingSound();
						VisualEffectManager.instance.MsgDialog(VisualEffectManager.Dialog.Reloading, transform);
					}
					//換子彈計時器計時中
					if(_reloadingCDTime>0f){
						// The player's UI receives both the total and the remaining reload time.
						_reloadingCDTime-=1*Time.deltaTime;

						if(roleType==RoleType.Player){
							InterfaceManager.instance.RefreshReloadingTime(getReloadingTime(),_reloadingCDTime);
						}
					}else{
						// When the countdown runs out, the magazine refills to the weapon's count
						// and the countdown is restored for the next reload.
						actionType=ActionType.Idle;
						_bulletCount=GameDatabase.gunInformationMap[equipmentData.weaponIndex].getBulletCount();
						_reloadingCDTime=getReloadingTime();
						if(roleType==RoleType.Player){
							InterfaceManager.instance.RefreshNumberOfBullet(_bulletMaxCount,_bulletCount);
						}
					}
				}
			} else {
				//Dead
				navMeshAgent.Stop ();
			}
		}else if(BattleManager.instance.status!=BattleManager.Status.Waiting){
			// Outside combat statuses (and not Waiting) the agent turns itself and the move
			// cooldown ticks at half rate, so a 4 s cooldown lasts 8 s.
			navMeshAgent.updateRotation=true;
			if(currentHp > 0){
				if(_moveCDTime>0f){
					_moveCDTime-=0.5f*Time.deltaTime;
				}else{
					RandomMove();
				}
			}else{
				//Dead
				navMeshAgent.Stop ();
			}
		}
	}

	/// <summary>
	/// Scheduled 0.05 s after a volley's last bullet launches, allowing the next volley.
	/// </summary>
	void DelayCallActionToIdle(){
		actionType = ActionType.Idle;
	}

	//Start Second Stage
	IEnumerator StartTransformer(){
		// Setting the battle to Waiting makes every combatant's Update skip combat and wandering
		// until the transformation ends.
		Debug.Log ("Call StartTransformer()");
		if (!onTransformer) {
			onTransformer=true;
			BattleManager.instance.status = BattleManager.Status.Waiting;
			Debug.Log ("StartTransformer()");
			SoundHandler.BossChangeToSecondStageSound();
			VisualEffectManager.instance.PSVisualEffect (UIParticleSystemType.BossChangeStage, transform.position + transform.forward + Vector3.up, 2.5f);
			_animatorHandler.Play("transformer_shake");
			_animatorHandler.setIsLook(true);
			float t_time=0.2f;
			Vector3 t_value=Vector3.back*0.3f;
			// Ten steps of 0.2 s each move the camera 0.3 units back, then forward; the even step
			// count leaves it where it started.
			for (int i = 0; i < 10; i++) {
				yield return new WaitForSeconds (t_time);
				SmoothCamera.instance.transform.position+=t_value;
				t_value*=-1;
			}
			_animatorHandler.setIsLook(false);
			_animatorHandler.Play("transformer");
			_animatorHandler.setIsLook(true);
			// The second shake spreads 40 steps over the transformer clip's length, e.g. a 2 s
			// clip gives 0.05 s per step; 40 steps again net to zero.
			t_time=_animatorHandler.Length("transformer")/40f;
			t_value=Vector3.back*0.3f;
			// The body texture is swapped only if a TextureLoader sits on the animator's object.
			if(changeStageType.Contains("Texture_") ){
				TextureLoader t_handler=_animatorHandler.GetComponent<TextureLoader>();
				if(t_handler){
					bodyNode.body.material.mainTexture=t_handler.texture;
				}
			}
			for (int i = 0; i < 40; i++) {
				yield return new WaitForSeconds (t_time);
				SmoothCamera.instance.transform.position+=t_value;
				t_value*=-1;
			}
			_animatorHandler.setIsLook(false);
			// The stage switches after the shake, so the idle clip and all later clips use the
			// "_2" names.
			_bodyStage=BodyStage.Stage_2;
			_animatorHandler.Play(getStageAnimationName("idle"));
			if(changeStageType.Contains("Weapon_") ){
				int t_weapon=0;
				// "Weapon_3" leaves "3", so weapon 3 is set and RefreshWeapon reloads timers and
				// magazine; a non-numeric rest leaves the weapon unchanged.
				if(int.TryParse(changeStageType.Replace("Weapon_",string.Empty),out t_weapon)){
					equipmentData.weaponIndex = t_weapon;
					RefreshWeapon();
				}
			}
			if(changeStageType.Contains("Attack_")){
				// Attack_ and Defense_ each apply a value of 25 through SetEnemyCarBonus.
				SetEnemyCarBonus(EquipmentSpecialType.AttackBonus,25);
			}
			if(changeStageType.Contains("Defense_")){
				SetEnemyCarBonus(EquipmentSpecialType.DefenseBonus,25);
			}
			actionType = ActionType.Idle;
			// StartBossBattle is restored only if the status is still Waiting, so a status changed
			// meanwhile is not overwritten.
			if(BattleManager.instance.status==BattleManager.Status.Waiting){
				BattleManager.instance.status=BattleManager.Status.StartBossBattle;
			}
			onTransformer=false;
		}
	}

	public void StopBattle(){
		// Cancels this object's tweens (rotation, scale, delayed calls bound to it) and the
		// tracked bullet's flight.
		LeanTween.cancel (gameObject);
		if (_tempBullet != null) {
			LeanTween.cancel(_tempBullet.gameObject);
			_tempBullet.gameObject.SetActive(false);
		}
	}

	public void LookAtTarget(){
		HumanController t_human=BattleManager.instance.getTarget(roleType);
		if (t_human != null) {
			// Only the Y angle is tweened, over 0.1 s, after cancelling other tweens on this
			// object.
			Quaternion t_rotation=Quaternion.LookRotation(t_human.transform.position-transform.position);
			LeanTween.cancel(gameObject);
			LeanTween.rotateY(gameObject,t_rotation.eulerAngles.y,0.1f);
		}
	}

	public void ResetPreTarget(){
		_preTarget = null;
	}

	//Get current type reload time
	ObscuredFloat getReloadingTime(){
		// Reload time comes from the weapon table; enemies and bosses get three times as long,
		// e.g. 2 s becomes 6 s.
		ObscuredFloat t_value= (ObscuredFloat)(float)(double)(GameDatabase.gunInformationMap[equipmentData.weaponIndex].getReloadingTime());
		if (roleType == RoleType.Emeny || roleType == RoleType.Boss) {
			return t_value*3;
		}
		return t_value;
	}

	ObscuredFloat getHitTime(){
		// Players and buddies use the table value; bosses, detected by enemyType, add 0.1 s; other
		// non-player roles add a random 0.5 to 1 s, e.g. 0.3 becomes 0.8 to 1.3.
		ObscuredFloat t_value = (ObscuredFloat)(float)(double)(GameDatabase.gunInformationMap[equipmentData.weaponIndex].getHitTime());
		if (roleType == RoleType.Player||roleType==RoleType.Buddy) {
			return t_value;
		} else {
			if(enemyType!=EnemyType.Boss){
				return (ObscuredFloat)Random.Range (t_value + 0.5f, t_value + 1f);
			}else{
				return t_value+0.1f;
			}
		}

	}
	//random move position
	public void RandomMove(){
		// The walk clip plays only from Idle, so it never replaces an attack or reload clip.
		if (actionType == ActionType.Idle) {
			animatorHandler.Play (getStageAnimationName("walk"));
		}
		_moveCDTime=Random.Range(1f,6f);
		NavMeshHit hit;
		//random position 3m radios
		Vector3 t_position=new Vector3(startSpwaningPoint.x+Random.Range(-1.5f,1.5f),transform.position.y,startSpwaningPoint.z+Random.Range(-1.5f,1.5f));
		if (NavMesh.SamplePosition(t_position, out hit, 20f, NavMesh.AllAreas)){
			navMeshAgent.SetDestination(hit.position);
			navMeshAgent.Resume();
		}
	}
	//敵人初始化
	public void TestingInitEmeny(ObscuredInt in_weaponIndex,StrengthType in_type){
		// Staff scaling: (int)city/5 is integer division, so for city 7 the HP rate is 7.8 and the
		// attack rate 0.5 + 1 = 1.5; cities 0 to 4 add nothing to attack.
		enemyType = EnemyType.Staff;
		changeStageType="None";
		hasSecondStage=false;
		_bodyStage=BodyStage.Stage_1;
		strengthType=in_type;
		equipmentData.weaponIndex=in_weaponIndex;
		ObscuredFloat t_hpRate=(float)(0.8f+(int)Formula.getCurrentCityIndex());
		ObscuredFloat t_atkRate=(float)(0.5f+(int)Formula.getCurrentCityIndex()/5);
		ObscuredFloat t_defRate=(float)(1f);

		InitEnemy (
			(double)(Formula.getEnemyAbility(AbilityType.Hp)*t_hpRate),
			(double)(Formula.getEnemyAbility(AbilityType.Attack)*t_atkRate),
			(double)(Formula.getEnemyAbility(AbilityType.Defense)*t_defRate),
			1,
			0,
			0,
			1);
		hpBar.hpBar.fillAmount = 1f;
		status = Status.Idle;
		actionType = ActionType.Idle;
		animatorHandler.Play(getStageAnimationName("idle"));
	}
	public void TestingInitPolice(ObscuredInt in_weaponIndex,StrengthType in_type){
		enemyType = EnemyType.Police;
		changeStageType="None";
		hasSecondStage=false;
		_bodyStage=BodyStage.Stage_1;
		strengthType=in_type;
		equipmentData.weaponIndex=in_weaponIndex;
		// Police scaling: the attack term divides by 4.5 as a float, so city 9 gives an attack
		// rate of 3, HP rate 10 and a fixed defense rate of 1.1.
		ObscuredFloat t_hpRate=(float)(1f+(int)Formula.getCurrentCityIndex());
		ObscuredFloat t_atkRate=(float)(1+(int)Formula.getCurrentCityIndex()/4.5f);
		ObscuredFloat t_defRate=(float)(1.1f);
		InitEnemy (
			(double)(Formula.getEnemyAbility(AbilityType.Hp)*t_hpRate),
			(double)(Formula.getEnemyAbility(AbilityType.Attack)*t_atkRate),
			(double)(Formula.getEnemyAbility(AbilityType.Defense)*t_defRate),
			1,
			0,
			0,
			1);
		hpBar.hpBar.fillAmount = 1f;
		status = Status.Idle;
		actionType = ActionType.Idle;
		animatorHandler.Play(getStageAnimationName("idle"));
		// Weapon indices 0 to 3 pick the body's weapon model; any other index leaves the model
		// unchanged.
		switch((int)equipmentData.weaponIndex){
		case 0:
			bodyNode.ChangeWeapon(HumanEquipmentType.Hand_Gun);
			break;
		case 1:
			bodyNode.ChangeWeapon(HumanEquipmentType.Machine_Gun);
			break;
		case 2:
			bodyNode.ChangeWeapon(HumanEquipmentType.Sniper);
			break;
		case 3:
			bodyNode.ChangeWeapon(HumanEquipmentType.Shotgun);
			break;
		}
		RefreshWeapon();
	}
	public void TestingInitSoldier(ObscuredInt in_weaponIndex,StrengthType in_type){
		enemyType = EnemyType.Soldier;
		changeStageType="None";
		hasSecondStage=false;
		_bodyStage=BodyStage.Stage_1;
		strengthType=in_type;
		equipmentData.weaponIndex=in_weaponIndex;
		// Soldiers use the BossDefense base; weapon 2 scales attack to 60%, e.g. city 3 gives 4.2
		// × 0.6 = 2.52.
		ObscuredFloat t_hpRate=(float)(2f+(int)Formula.getCurrentCityIndex());
		ObscuredFloat t_atkRate=(float)(1.2f+(int)Formula.getCurrentCityIndex());
		ObscuredFloat t_defRate=(float)(1f+(int)Formula.getCurrentCityIndex());
		if (in_weaponIndex == 2) {
			t_atkRate=(float)(t_atkRate*0.6f);
		}
		InitEnemy (
			(double)(Formula.getEnemyAbility(AbilityType.Hp)*t_hpRate),
			(double)(Formula.getEnemyAbility(AbilityType.Attack)*t_atkRate),
			(double)(Formula.getEnemyAbility(AbilityType.BossDefense)*t_defRate),
			1,
			0,
			0,
			10);
		hpBar.hpBar.fillAmount = 1f;
		status = Status.Idle;
		actionType = ActionType.Idle;
		animatorHandler.Play(getStageAnimationName("idle"));
		switch((int)equipmentData.weaponIndex){
		case 0:
			bodyNode.ChangeWeapon(HumanEquipmentType.Hand_Gun);
			break;
		case 1:
			bodyNode.ChangeWeapon(HumanEquipmentType.Machine_Gun);
			break;
		case 2:
			bodyNode.ChangeWeapon(HumanEquipmentType.Sniper);
			break;
		case 3:
			bodyNode.ChangeWeapon(HumanEquipmentType.Shotgun);
			break;
		}
		RefreshWeapon();
	}
	public void TestingInitBoss(ObscuredInt in_weaponIndex,StrengthType in_type,ObscuredBool in_hasSecondStage,string in_changeStage){
		enemyType = EnemyType.Boss;
		// onTransformer is reset so a reused object can transform again in a new boss fight.
		onTransformer = false;
		changeStageType=in_changeStage;
		hasSecondStage=in_hasSecondStage;
		_bodyStage =BodyStage.Stage_1;
		strengthType=in_type;
		equipmentData.weaponIndex=in_weaponIndex;
		ObscuredFloat t_hpRate=(float)(9f+(int)Formula.getCurrentCityIndex());
		ObscuredFloat t_atkRate=(float)(1.5f+(int)Formula.getCurrentCityIndex());
		ObscuredFloat t_defRate=(float)(1.2f+(int)Formula.getCurrentCityIndex());
		if (in_weaponIndex == 2) {
			t_atkRate=(float)(t_atkRate*0.6f);
		}
		InitEnemy (
			(double)(Formula.getEnemyAbility(AbilityType.Hp)*t_hpRate),
			(double)(Formula.getEnemyAbility(AbilityType.Attack)*t_atkRate),
			(double)(Formula.getEnemyAbility(AbilityType.BossDefense)*t_defRate),
			10,
			0,
			0,
			10);
		hpBar.hpBar.fillAmount = 1f;
		status = Status.Idle;
		actionType = ActionType.Idle;
		animatorHandler.Play(getStageAnimationName("idle"));
	}
	public void TestingInitCustomSetting(EnemyType in_type,ObscuredInt in_weaponIndex,StrengthType in_strengthType,ObscuredDouble in_hp,ObscuredDouble in_attack,ObscuredDouble in_defense,ObscuredInt in_critRate,ObscuredInt in_dodge){
		enemyType = in_type;
		onTransformer = false;
		changeStageType="None";
		hasSecondStage=false;
		_bodyStage =BodyStage.Stage_1;
		strengthType=in_strengthType;
		equipmentData.weaponIndex=in_weaponIndex;
		// Stats are passed through unscaled.
		InitEnemy (in_hp,in_attack,	in_defense,in_critRate,0,	0,	in_dodge);
		hpBar.hpBar.fillAmount = 1f;
		status = Status.Idle;
		actionType = ActionType.Idle;
		animatorHandler.Play(getStageAnimationName("idle"));
	}
	public void TestingInitBuddy(ObscuredInt in_index){
		enemyType = EnemyType.None;
		changeStageType="None";
		hasSecondStage=false;
		_bodyStage=BodyStage.Stage_1;
		strengthType=StrengthType.None;
		// Weapon and stats come from the buddy's class entry; no rates are applied.
		BuddyClass t_class=Formula.getBuddyClass(in_index);
		equipmentData.weaponIndex=t_class.weaponIndex;
		InitEnemy (t_class.hp,t_class.attack,t_class.defense,0,0,0,0);
		hpBar.hpBar.fillAmount = 1f;
		status = Status.Idle;
		actionType = ActionType.Idle;
		animatorHandler.Play(getStageAnimationName("idle"));
	}
	public void RefreshCarBonus(){
		// All car bonus fields are cleared, then only the one matching the current car's reward
		// type is set; an unmatched type leaves all cleared.
		ClearBonusValue (_carBonus);
		ObscuredInt t_value = GameDatabase.carMap[GameData.localCurrentCar].getRewardValue ();
		switch ((CarBounsType)(int)GameDatabase.carMap[GameData.localCurrentCar].getRewardType ()) {
		case CarBounsType.Attack:
			_carBonus.attack=t_value;
			break;
		case CarBounsType.Defense:
			_carBonus.defense=t_value;
			break;
		case CarBounsType.Talent:
			_carBonus.talent=t_value;
			break;
		case CarBounsType.Coins:
			_carBonus.coin=t_value;
			break;
		case CarBounsType.OfflineCoins:
			_carBonus.offlineCoin=t_value;
			break;
		case CarBounsType.Dodge:
			_carBonus.dodgeRate=t_value;
			break;
		case CarBounsType.Critcal:
			_carBonus.criticalRate=t_value;
			break;
		}
	}
	public void RefreshTowerBonus(){
		ClearBonusValue (_towerBonus);
		// Each unlocked item with id 0 or more sets the field chosen by its id to level × add
		// value, plus the buddy value if an assignee exists; level 3, add 5 and buddy 2 give 17.
		// Fields are assigned, not summed.
		foreach(UserUnlockItem item in GameData.localTowerMap.Values){
			if(item.getHasUnlocked() && (int)item.getItemId()>=0){
				ObscuredInt t_add=0;
				//buddy bonus
				if((int)item.getAssignId()>=0){
					t_add=GameDatabase.towerBuildingMap[item.getItemId()].getBuddyAddValue();
				}
				ObscuredInt t_value=item.getLevel()*GameDatabase.towerBuildingMap[item.getItemId()].getAddValue();
				switch ((TowerBounsType)(int)item.getItemId()) {
				case TowerBounsType.Attack:
					_towerBonus.attack=t_value+t_add;
					break;
				case TowerBounsType.Defense:
					_towerBonus.defense=t_value+t_add;
					break;
				case TowerBounsType.Talent:
					_towerBonus.talent=t_value+t_add;
					break;
				case TowerBounsType.Coins:
					_towerBonus.coin=t_value+t_add;
					break;
				case TowerBounsType.OfflineCoins:
					_towerBonus.offlineCoin=t_value+t_add;
					break;
				case TowerBounsType.Dodge:
					_towerBonus.dodgeRate=t_value+t_add;
					break;
				case TowerBounsType.Critcal:
					_towerBonus.criticalRate=t_value+t_add;
					break;
				case TowerBounsType.SpecialPoint:
					_towerBonus.specialPoint=t_value+t_add;
					break;
				}
			}
		}
	}
	public void RegenAllHp(){
		ResetCurrentHp ();
		hpBar.hpBar.fillAmount = 1f;
		if(roleType==RoleType.Player){
			InterfaceManager.instance.playerInfo.RefreshBar(1);
		}else if(roleType==RoleType.Boss){
			InterfaceManager.instance.bossInfo.RefreshBar(1);
		}
		status = Status.Idle;
		actionType = ActionType.Idle;
		animatorHandler.Play(getStageAnimationName("idle"));
	}
	public void RefreshPlayerAbility(){
		// Max HP and defense follow the mask level, attack the gun level and the fourth value the
		// bag level; current HP is then clamped to the new maximum.
		InitPlayer (Formula.getPlayerMaxHpByLevel (GameData.localCurrentMask.getLevel ()),
		            Formula.getEquipmentValueByLevel (EquipmentType.Gun, GameData.localCurrentGun.getLevel ()),
					Formula.getEquipmentValueByLevel (EquipmentType.Mask, GameData.localCurrentMask.getLevel ()),
					Formula.getEquipmentValueByLevel (EquipmentType.Bag, GameData.localCurrentBag.getLevel ()),
					0, 0, 0, 0);
		//RefreshHP
		if (currentHp > maxHp) {
			_currentHp = maxHp;
		}
	}
	public void RefreshBuddyAbility(ObscuredInt in_index){
		BuddyClass t_class=Formula.getBuddyClass(in_index);
		InitPlayer (t_class.hp,t_class.attack,t_class.defense , 0, 0, 0, 0, 0);
	}

	public void RegenHp(ObscuredDouble in_value){
		// Healing is refused only for Dead, is clamped at max HP, and refreshes the head bar plus
		// the player or boss panel.
		if (status != Status.Dead) {
			_currentHp += in_value;
			if (_currentHp > maxHp) {
				_currentHp = maxHp;
			}
			ObscuredDouble t_rate = (_currentHp / (ObscuredDouble)maxHp);
			hpBar.RefreshHpBar (t_rate);
			if (roleType == RoleType.Player) {
				InterfaceManager.instance.playerInfo.RefreshBar (t_rate);
			} else if (roleType == RoleType.Boss) {
				InterfaceManager.instance.bossInfo.RefreshBar (t_rate);
			}
			VisualEffectManager.instance.AttackEffectText (getHeadNodePosition(), new UnitValue (in_value).value, Color.green);
		}
	}

	//中彈函數
	public void GetHit(HumanController in_sender,Color in_color, ObscuredDouble in_damage){
		// Shows the damage number over this combatant.
		GetHit(in_sender,in_color,in_damage,this);
	}
	public void GetHit(HumanController in_sender,Color in_color, ObscuredDouble in_damage,HumanController in_human){
		// Damage lands only on a living (Idle) combatant that is not transforming, and only in a
		// combat status.
		if (status == Status.Idle && actionType!=ActionType.Transformer) {
			if (BattleManager.instance.status == BattleManager.Status.StartBossBattle || BattleManager.instance.status == BattleManager.Status.StartBattle||BattleManager.instance.status==BattleManager.Status.StartPoliceBattle) {
				if (in_sender != null && in_sender.roleType==RoleType.Player) {
					// Damage dealt by the player is reported to GameData as the maximum-damage
					// counter.
					GameData.SetCountingData(CountingDataType.MaximunDamage,(long)(double)in_damage);
				}
				// Toggling restarts the hit light object, as with the attack light.
				bodyNode.hitLight.gameObject.SetActive(false);
				bodyNode.hitLight.gameObject.SetActive(true);
				VisualEffectManager.instance.AttackEffectText (in_human.getHeadNodePosition(), new UnitValue (in_damage).value, in_color);
				//扣除HP
				_currentHp-=in_damage;
				ObscuredDouble t_rate= _currentHp / (ObscuredDouble)maxHp;
				hpBar.RefreshHpBar (t_rate);
				if(roleType==RoleType.Player){
					InterfaceManager.instance.playerInfo.RefreshBar(t_rate);
				}else if(roleType==RoleType.Boss){
					InterfaceManager.instance.bossInfo.RefreshBar(t_rate);
				}
				HitMaterialAnimation();
				// Buddies are excluded from this branch; anyone else at 0 HP or below starts
				// dying.
				if (currentHp <= 0 && roleType!=RoleType.Buddy) {
					//HP<=0 死亡
					status = Status.DeadAnimation;
					hpBar.DisableHpBar (true);
					string t_animation="dead";
					animatorHandler.Play (t_animation);
					LeanTween.cancel(gameObject);
					SoundHandler.DyingSound();
					switch(roleType){
					case RoleType.Emeny:
					case RoleType.Boss:
						//0701 killed agenda=1;
						GameData.AddCountingData(CountingDataType.TotalKilledEnemies,1);
						// Enemy and boss kills add to the kill counter and the combo.
						ComboHandler.instance.AddCombo();
						//0206 if Boss hide hpBar
						if(roleType==RoleType.Boss){
							InterfaceManager.instance.bossInfo.gameObject.SetActive(false);
						}
						SmoothCamera.instance.ShakeCamera();
						if(BattleManager.instance.gameMode==GameMode.Normal){
							VisualEffectManager.instance.BigCoinShopReward(true,InterfaceManager.WorldPositionToUIPosition(transform.position + Vector3.up * 0.2f),Formula.getKilledHumanTargetCoin());
							//check has notice
							if(!NoticeManager.instance.HasNotice()){
								// A reward appears when a video offer is pending, or by chance:
								// Random.Range(0,101)>99 passes only for 100, 1 in 101; tutorial
								// index 11 or more is required.
								if(InterfaceManager.instance.onVideoOffer || Random.Range(0,101)>99){
									//get video
									if(InterfaceManager.instance.onVideoOffer){
										if(!NoticeManager.instance.HasVideoOffer() && CombineAdsManager.instance.IsAdsAvailable() && GameData.localTutorialIndex>=11){
											SoundHandler.CollectItemSound();
											VisualEffectManager.instance.TreasureBoxReward(InterfaceManager.WorldPositionToUIPosition(transform.position),NoticeType.VideoOffer);
											InterfaceManager.instance.ResetAutoVideoOffer();
										}else{
											// When the offer cannot be shown now, it is reset with
											// 180 instead.
											InterfaceManager.instance.ResetAutoVideoOffer(180);
										}
									}
									else if(GameData.localTutorialIndex>=11){
										SoundHandler.CollectItemSound();
										VisualEffectManager.instance.TreasureBoxReward(InterfaceManager.WorldPositionToUIPosition(transform.position),NoticeType.StaffTreasure);
									}
								}
							}
						}
						if(BattleManager.instance.status==BattleManager.Status.StartBattle && BattleManager.instance.gameMode==GameMode.Normal){
							GameData.policeAttentionValue+=1;
						}
						//Boss
						if(BattleManager.instance.status==BattleManager.Status.StartBossBattle && BattleManager.instance.countEnemy<=1){
							// The last enemy of a boss battle triggers slow motion at 0.3; the old
							// time scale is saved so DeadAnimation can restore it 1.5 s later.
							GameData.tempTimeScale=(float)Time.timeScale;
							Time.timeScale=0.3f;
							LeanTween.delayedCall(1.5f,DeadAnimation);
						}else{
							// Other kills disable the object after 0.5 s, with a death effect at
							// chest height.
							LeanTween.delayedCall(0.5f,DeadDiable);
							VisualEffectManager.instance.DeadEffect(transform.position+Vector3.up*1.5f);
						}
						break;
					case RoleType.Player:
						// The player goes straight to Dead without a delayed disable.
						status = Status.Dead;
						break;
					case RoleType.Buddy:
						LeanTween.scale(gameObject,Vector3.zero,0.3f).setDelay(1.5f).setOnComplete(()=>{
							status = Status.Dead;
							gameObject.SetActive(false);
						});
						break;
					}
				} else if (actionType == ActionType.Idle && roleType!=RoleType.Player && roleType!=RoleType.Boss && strengthType==StrengthType.None) {
					//hurt animatiion
					animatorHandler.Play ("hurt");
				}
			}
		}else{
			//hit missing
			if(actionType == ActionType.Transformer){
				VisualEffectManager.instance.AttackEffectText(getHeadNodePosition(),"Miss",Color.gray);
			}
		}
	}
	
	private void DeadDiable(){
		status = Status.Dead;
		gameObject.SetActive (false);
	}
	//Boss Dead Animation
	private void DeadAnimation(){
		Time.timeScale=(float)GameData.tempTimeScale;
		status = Status.Dead;
		LeanTween.scale (gameObject, Vector3.zero, 0.5f).setEase(LeanTweenType.easeInOutQuad).setDelay (0.5f).setOnComplete (() => {
			gameObject.SetActive (false);
		});
	}
	//Change hit Material to Red
	protected void HitMaterialAnimation(){
		// The previous flash is cancelled, then the green and blue channels tween from 0.3 to 1
		// over 0.3 s, fading a red tint back to white.
		LeanTween.cancel (bodyNode.body.gameObject);
		LeanTween.value (bodyNode.body.gameObject, 0.3f, 1f, 0.3f).setOnUpdate ((float in_value) => {
			bodyNode.body.materials [0].SetColor ("_MainColor", new Color (1f, in_value, in_value));
		});
		bodyNode.body.materials [0].SetColor ("_MainColor", Color.white);
	}

	//武器牛座與武器升級時

	public void RefreshEquipmentBonus(){
		RefreshEquipmentBonusValue ();
	}

	//武器資料初始化
	public void RefreshWeapon(){
		// The weapon index must be set before the timers and magazine below, since they read it
		// from the weapon table.
		if (roleType == RoleType.Player) {
			equipmentData.weaponIndex = GameData.localCurrentGun.getGunType ();
		}
		//初始化設定顯示射速攻速__人物受角色限制__必須要等初始化後才能顯示
		_hitCDTime = getHitTime ();
		//初始化子彈設定與彈匣速度
		_reloadingCDTime=getReloadingTime ();
		// The magazine starts full, and its size is stored for the display.
		_bulletMaxCount = _bulletCount = GameDatabase.gunInformationMap [equipmentData.weaponIndex].getBulletCount();
		if (roleType == RoleType.Player) {
			InterfaceManager.instance.RefreshNumberOfBullet (_bulletMaxCount, _bulletCount);
			InterfaceManager.instance.weaponTypeIcon.sprite=InterfaceManager.getGunTypeSprite(equipmentData.weaponIndex);
			//0807
			RefreshEquipmentBonusValue();
			switch((int)equipmentData.weaponIndex){
			case 0:
				bodyNode.ChangeWeapon(HumanEquipmentType.Hand_Gun);
				break;
			case 1:
				bodyNode.ChangeWeapon(HumanEquipmentType.Machine_Gun);
				break;
			case 2:
				bodyNode.ChangeWeapon(HumanEquipmentType.Sniper);
				break;
			case 3:
				bodyNode.ChangeWeapon(HumanEquipmentType.Shotgun);
				break;
			}
		}
	}

	//戰鬥中換武器
	public void ChangePlayerWeapon(){
		// In combat the magazine is emptied, so the next frame begins a reload with the new
		// weapon; outside combat it starts full.
		equipmentData.weaponIndex = GameData.localCurrentGun.getGunType ();
		//reflash hit speed
		_hitCDTime = getHitTime ();
		//Reflash reload time
		_reloadingCDTime = getReloadingTime ();
		//Reflash bullet and weapon info
		_bulletMaxCount = GameDatabase.gunInformationMap [equipmentData.weaponIndex].getBulletCount();
		if (BattleManager.instance.status == BattleManager.Status.StartBattle || BattleManager.instance.status == BattleManager.Status.StartBossBattle || BattleManager.instance.status == BattleManager.Status.StartPoliceBattle) {
			_bulletCount = 0;
		} else {
			_bulletCount = _bulletMaxCount;
		}
		InterfaceManager.instance.RefreshNumberOfBullet (_bulletMaxCount,_bulletCount);
		InterfaceManager.instance.weaponTypeIcon.sprite=InterfaceManager.getGunTypeSprite(equipmentData.weaponIndex);
		RefreshEquipmentBonusValue ();
		switch((int)equipmentData.weaponIndex){
		case 0:
			bodyNode.ChangeWeapon(HumanEquipmentType.Hand_Gun);
			break;
		case 1:
			bodyNode.ChangeWeapon(HumanEquipmentType.Machine_Gun);
			break;
		case 2:
			bodyNode.ChangeWeapon(HumanEquipmentType.Sniper);
			break;
		case 3:
			bodyNode.ChangeWeapon(HumanEquipmentType.Shotgun);
			break;
		}
	}

	//玩家換彈(只能於戰鬥中使用)
	public void ReloadingButton(){
		if (BattleManager.instance.status == BattleManager.Status.StartBattle || BattleManager.instance.status == BattleManager.Status.StartBossBattle||BattleManager.instance.status==BattleManager.Status.StartPoliceBattle) {
			if (status == Status.Idle && gameObject.activeSelf && actionType!=ActionType.Reloading) {
				// The magazine refills at once when alive, active and not already reloading; the
				// reload countdown is left untouched.
				_bulletCount = GameDatabase.gunInformationMap [equipmentData.weaponIndex].getBulletCount();
				InterfaceManager.instance.RefreshNumberOfBullet (_bulletMaxCount, _bulletCount);
			}
		}
	}

	//0701 add strength type
	//Get Counter type by weapon type and target type
	ObscuredInt getCounterType(ObscuredInt in_gunType,StrengthType in_target){
		// Returns -1 when the target's strength type matches the weapon index (hand gun 0, machine
		// gun 1, sniper 2, shotgun 3), else 0.
		switch(in_target){
		case StrengthType.HandGun:
			if(in_gunType==0){
				return -1;
			}
			break;
		case StrengthType.MachineGun:
			if(in_gunType==1){
				return -1;
			}
			break;
		case StrengthType.SniperGun:
			if(in_gunType==2){
				return -1;
			}
			break;
		case StrengthType.ShotGun:
			if(in_gunType==3){
				return -1;
			}
			break;
		}

		return 0;
	}

	/// <summary>
	/// Miss and Weak share gray; unlisted types fall back to white.
	/// </summary>
	Color getAttackTextColor(AttackTextColor in_type){
		switch(in_type){
		case AttackTextColor.Normal:
			return Color.white;
		case AttackTextColor.Critical:
			return Color.yellow;
		case AttackTextColor.Miss:
		case AttackTextColor.Weak:
			return Color.gray;
		}
		return Color.white;
	}

	//0810 get Animation
	string getStageAnimationName(string in_name){
		// In Stage_2 every clip name gets "_2", e.g. "walk" becomes "walk_2".
		if (_bodyStage == BodyStage.Stage_2) {
			return in_name+"_2";
		}
		return in_name;
	}
	//0806 add shooting position with idle
	Vector3 getGunAttackPosition(){
		Transform t_node = null;
		// Picks a random attack node for the current stage; with no nodes it falls back to the
		// combatant's own position.
		bodyNode.ResetAttackNode ();
		if (_bodyStage == BodyStage.Stage_1 && bodyNode.attackPointAs.Count>0) {
			t_node=bodyNode.attackPointAs [Random.Range (0, bodyNode.attackPointAs.Count)];
		} else if (_bodyStage == BodyStage.Stage_2 && bodyNode.attackPointBs.Count > 0) {
			t_node=bodyNode.attackPointBs [Random.Range (0, bodyNode.attackPointBs.Count)];
		}
		if (t_node != null) {
			return t_node.position;
		}
		return transform.position;
	}
	ObscuredString getMessageBoxText(){
		// Random.Range(1,11) yields 1 to 10, added to a base that depends on role and on the
		// police type.
		ObscuredInt t_index = Random.Range (1, 11);
		switch (roleType) {
		case RoleType.Player:
		case RoleType.Buddy:
			return GameLanguageManager.languageMap [800100 + t_index];
		case RoleType.Emeny:
		case RoleType.Boss:
			if (enemyType == EnemyType.Police) {
				return GameLanguageManager.languageMap [800200 + t_index];
			}
			return GameLanguageManager.languageMap [800000 + t_index];
		}
		// Roles not listed get an empty string.
		return string.Empty;
	}
	public Vector3 getHeadNodePosition(){
		// The head node is converted to UI space; without one, the combatant's own position is
		// used, raised 0.3 in UI space.
		if (bodyNode.headNode) {
			return InterfaceManager.WorldPositionToUIPosition (bodyNode.headNode.position);
		}
		return InterfaceManager.WorldPositionToUIPosition (transform.position) + Vector3.up * 0.3f;
	}
}
