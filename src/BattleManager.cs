/*
 * Runs the fights that start when the car reaches a shop: normal, boss and police battles, all
 * drawn from pooled HumanController lists. Setup methods (InitBattle, InitPoliceBattle,
 * ActivePlayers) place and switch on combatants, and the StartBattle coroutine then polls every
 * 0.05 s until one side has no active living member. It then sets an End or Stop status and, on a
 * loss, starts a defeat animation. Every step sets `status` and the car's AIStatus together, and
 * other scripts reach this through the static `instance`. The respawn buttons re-enter StartBattle
 * with false, so positions and the dead count are kept.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class BattleManager : MonoBehaviour {
	
	/// <summary>
	/// Non* means a fight is set up but not yet running, Start* means the StartBattle loop is
	/// running, End* is set on a win and Stop* on a loss. A lost police fight also ends in
	/// StopBattle. Waiting pauses things without ending the loop.
	/// </summary>
	public enum Status {
		NonBattle,
		StartBattle,
		EndBattle,
		InitBossBattle,
		NonBossBattle,
		StartBossBattle,
		EndBossBattle,
		
		StopBattle,
		StopBossBattle,
		
		Waiting,
		
		WaitForPolice,
		NonPoliceBattle,
       StartPoliceBattle,
       EndPoliceBattle,
	}
	
	/// <summary>
	/// Set in Awake. If more than one BattleManager wakes, the last one to do so is the one kept.
	/// </summary>
	public static BattleManager instance;
    
    public CarController car;

    public PoliceCarController policeCar;

    public Transform cityGroup;
    
    public GameObject policeExplode;
    
    /// <summary>
    /// Index 0 is the main player (see `player`). Indices 1 to 3 are buddy slots that ActivePlayers
    /// turns on, and getPlayerIndexPosition only lays out slots 0 to 3.
    /// </summary>
    public List<HumanController> players = new List<HumanController>();
    
    /// <summary>
    /// Pooled enemies. InitBattle fills them from index 0 and reads car.currentShop.enemyPoints[i],
    /// so both the pool and the shop's points must hold at least as many entries as that fight's
    /// enemy count.
    /// </summary>
    public List<HumanController> enemys = new List<HumanController>();

    /// <summary>
    /// Pooled police, paired by index with policeCar.rightPoints in InitPoliceBattle.
    /// </summary>
    public List<HumanController> polices = new List<HumanController>(); 


    public GameModeStatus gameMode;
    
    public Status status;
    
    /// <summary>
    /// Holds the state from before a pause. PauseButton saves it and ResumeButton puts it back.
    /// </summary>
    private Status _tempBattleStatus;
    
    private AIStatus _tempCarStatus;
    
    /// <summary>
    /// Counts losses and feeds getRespwaningDiamondCost. A fresh adventure fight sets it to 0, and
    /// a lost boss, police or PvP normal fight raises it by one. A lost adventure normal fight does
    /// not raise it.
    /// </summary>
    private ObscuredInt _deadCount = 0;
    
    /// <summary>
    /// StartBattle sets this back to true each time it runs.
    /// </summary>
    public bool canPlayerVoice = true;
    
    #region player data
    
    /// <summary>
    /// Throws if `players` is empty, because it indexes element 0 directly.
    /// </summary>
    public HumanController player {
    	get {
    		return players[0];
    	}
    }
    
    public ObscuredDouble playerMaxHp {
    	get {
    		return  player.maxHp;
    	}
    }
    
    public ObscuredDouble playerHp {
    	get {
    		return player.currentHp;
    	}
    }
    
    #endregion
    
    #region enemy data

    /// <summary>
    /// Adds up maxHp of every active enemy, dead or alive. Example: two active enemies with maxHp
    /// 100 and 50, one of them dead, give 150.
    /// </summary>
    public ObscuredDouble enemyMaxHp {
		get {
	        ObscuredDouble value = 0;
	        for(int i = 0; i < enemys.Count; i++) {
	        	if(enemys[i].gameObject.activeSelf) {
            		value += enemys[i].maxHp;
	        	}
	        }
	        return value;
	    }
    }
    
    /// <summary>
    /// Unlike enemyMaxHp, this counts only enemies in Normal status. In the example above it
    /// returns the living enemy's currentHp alone.
    /// </summary>
    public ObscuredDouble enemyHp {
    	get {
	        ObscuredDouble value = 0;
	        for(int i = 0; i < enemys.Count; i++) {
	        	if(enemys[i].gameObject.activeSelf && enemys[i].status == HumanController.Status.Normal) {
	            	value += enemys[i].currentHp;
	            }
	        }
	        return value;
	    }
    }

    /// <summary>
    /// Counts active enemies, including those no longer in Normal status.
    /// </summary>
    public ObscuredInt countEnemy {
		get {
	        ObscuredInt value = 0;
	        for(int i = 0; i < enemys.Count; i++) {
	        	if(enemys[i].gameObject.activeSelf) {
	            	value++;
	            }
	        }
	        return value;
	    }
    }

    #endregion
    
    #region police data
    
    public ObscuredDouble policeMaxHp {
		get {
	        ObscuredDouble value = 0;
	        for (int i = 0; i < polices.Count; i++) {
	        	if(polices[i].gameObject.activeSelf) {
            		value += polices[i].maxHp;
	        	}
	        }
	        return value;
	    }
    }
    
    /// <summary>
    /// Unlike enemyHp, this does not filter on status, so active police that are dead still add
    /// their currentHp.
    /// </summary>
    public ObscuredDouble policeHp {
    	get {
	        ObscuredDouble value = 0;
	        for (int i = 0; i < polices.Count; i++) {
	        	if(polices[i].gameObject.activeSelf) {
	            	value += polices[i].currentHp;
	            }
	        }
	        return value;
	    }
    }

    #endregion
    
    #region all dead

    /// <summary>
    /// Looks at players[0] alone. Living buddies do not keep a fight going once the main player is
    /// inactive or out of Normal status.
    /// </summary>
    public ObscuredBool playerAllDead{
    	get {
	    	if(player.gameObject.activeSelf && player.status == HumanController.Status.Normal) {
		    	return false;
			} else {
				return true;
			}
    	}
    }
    
    /// <summary>
    /// Returns true when no enemy is both active and Normal, and also when the list is empty. An
    /// empty pool therefore counts as a win at the first poll.
    /// </summary>
    public ObscuredBool enemyAllDead {
    	get {
		    for(int i = 0; i < enemys.Count; i++) {
		    	if(enemys[i].gameObject.activeSelf && enemys[i].status == HumanController.Status.Normal) {
	            	return false;
				}
		    }
		    return true;
	    }
    }
    
    public ObscuredBool policeAllDead {
		get {
		    for(int i = 0; i < polices.Count; i++) {
		    	if(polices[i].gameObject.activeSelf && polices[i].status == HumanController.Status.Normal) {
	            	return false;
				}
		    }
		    return true;	    
		}
    }
    
    #endregion
    
    private ObscuredBool _isWin = false;
    
    private ObscuredBool _isPause = false;
    
    /// <summary>
    /// Only the three Start states count. Waiting and the Non, End and Stop states all return
    /// false.
    /// </summary>
    public ObscuredBool IsBattle() {
    	if(status == Status.StartBattle || status == Status.StartBossBattle || status == Status.StartPoliceBattle) {
    		return true;
    	}
    	return false;
    }
    
    void Awake() {
		instance = this;
	}
    
    /// <summary>
    /// A pause is allowed only outside battle while the car is Idle or Moving. The battle and car
    /// states are saved first so ResumeButton can restore them, then the nav agent is halted. The
    /// return value tells the caller whether the pause took effect.
    /// </summary>
    public bool PauseButton() {
    	if(!_isPause && status == Status.NonBattle) {
    		if(car.status == AIStatus.Idle || car.status == AIStatus.Move) {
	    		_isPause = true;
	    		_tempBattleStatus = status;
	    		_tempCarStatus = car.status;
	    		status = Status.Waiting;
	    		car.status = AIStatus.Waiting;
	    		car.navMeshAgent.Stop();
	    		TransportHandler.instance.PauseButton();
	    		return true;
    		}
    	}
    	return false;
    }
    
    /// <summary>
    /// Does nothing unless PauseButton succeeded, so a second call cannot overwrite the state with
    /// stale saved values.
    /// </summary>
    public void ResumeButton() {
    	if(_isPause) {
    		status = _tempBattleStatus;
    		car.status = _tempCarStatus;
    		car.navMeshAgent.Resume();
    		TransportHandler.instance.ResumeButton();
			_isPause = false;
    	}
    }
    
    /// <summary>
    /// StopAllCoroutines must come before DisableBattle. If it didn't, a running StartBattle loop
    /// would find the hidden player counted as dead at its next poll and switch to a loss.
    /// </summary>
    public void ResetTheFloor() {
    	InterfaceManager.instance.challengeButton.gameObject.SetActive(false);
    	
		StopAllCoroutines();
		DisableBattle();
		
		status = Status.NonBattle;
		car.InitResetFloor();
		player.RefreshWeapon();
    }
    
    #region boss battle

    /// <summary>
    /// Runs only while the main player is alive. It clears any running fight, moves to
    /// InitBossBattle and plays the intro with the boss name looked up for the current floor.
    /// StartBattle acts only once EndBossBattleAnimation has moved the state on to NonBossBattle.
    /// </summary>
    public void BossBattleButton() {
    	if(player.status != HumanController.Status.Dead && player.currentHp > 0) {
	    	SoundHandler.SelectButtonSound();
	    	InterfaceManager.instance.challengeButton.gameObject.SetActive(false);
	    	
			StopAllCoroutines();
			DisableBattle();
			
			status = Status.InitBossBattle;
			car.InitBossStage();
			BossStageAnimationHandler.instance.StartAnimation(
				GameLanguageManager.languageMap[(int)GameDatabase.cityMap[Formula.getDatabaseCurrentFloor()].getBossName()]
			);
			player.RefreshWeapon();
			player.RegenAllHp();
			InterfaceManager.instance.ResetTalentCdTime(true);
    	}
    }
    
    /// <summary>
    /// Unlike BossBattleButton, this has no alive check. The state stays at WaitForPolice until
    /// InitPoliceBattle moves it to NonPoliceBattle.
    /// </summary>
    public void PoliceBattleButton() {
		status = Status.WaitForPolice;
    	InterfaceManager.instance.challengeButton.gameObject.SetActive(false);	
		StopAllCoroutines();
		DisableBattle();
		car.InitPoliceStage();
		policeCar.StartCar();
		player.RefreshWeapon();
			InterfaceManager.instance.ResetTalentCdTime(true);
    }
    
    /// <summary>
    /// Only shows the loading view when the car is Idle, Moving or Attacking. It changes no battle
    /// state itself, and the return value reports whether it acted.
    /// </summary>
    public bool StopBattleButton() {
    	if(car.status == AIStatus.Idle || car.status == AIStatus.Move || car.status == AIStatus.Attack) {
    		LoadingViewHandler.instance.EnableLoading();
    		return true;
    	}
    	return false;
    }
    
    public void ContinueBattleButton() {
    	status = Status.NonBattle;
    	car.ContinueGame();
    }
    
    /// <summary>
    /// Moves the boss flow from its intro to NonBossBattle, the state the boss branch of
    /// StartBattle waits for.
    /// </summary>
    public void EndBossBattleAnimation() {
    	car.status = AIStatus.IdleBoss;
    	status = Status.NonBossBattle;
    }
    
    public void ResetDeadCount() {
    	_deadCount = 0;
    }

    /// <summary>
    /// in_bool true means a fresh fight: players are placed beside the car and, where the branch
    /// does so, the dead count is cleared. False is a retry after respawning, so positions and the
    /// count stay. The three branches run in turn, but each one ends in a status that none of the
    /// later branches start from, so at most one runs. If the status matches none of them, the
    /// coroutine ends at once.
    /// </summary>
    public IEnumerator StartBattle(bool in_bool) {
    	canPlayerVoice = true;
        if(status == Status.NonBattle) {
        	if(in_bool == true) {
        		if(gameMode == GameModeStatus.Adventure) {
        			_deadCount = 0;
        		}
				SetPlayersPosition();
			}
			
        	// The status is switched to a Start state before ActivePlayers runs. That method turns
        	// players toward getTarget, which finds no enemy unless a Start state is already set.
        	status = Status.StartBattle;
            car.status = AIStatus.Attack;
            ActivePlayers();
            
            FoundedPlayerEffect();

			//tutorial start
			if(GameData.localTutorialIndex <= 18) {
				switch(GameData.currentFloor) {
	    			case 1: {
			    		if(GameData.localTutorialIndex <= 3 && GameData.targetShopCount <= 1) {		//開啟城市發光
			    			instance.status = Status.Waiting;
			    			TutorialManager.instance.InitTutorial(TutorialType.OpenUICityLevel);
			    		}
			    	} break;
			    	case 2: {
			    		if(GameData.localTutorialIndex <= 4) {		//開啟天賦系統
			    			instance.status = Status.Waiting;
			    			TutorialManager.instance.InitTutorial(TutorialType.OpenTalent_1);
			    		}
			    	} break;
					case 9: {
			    		if(GameData.localTutorialIndex <= 9 && GameData.targetShopCount <= 1) {		//開啟天賦系統
			    			instance.status = Status.Waiting;
			    			TutorialManager.instance.InitTutorial(TutorialType.OpenTalent_2);
			    		}
			    	} break;
					case 12: {
			    		if(GameData.localTutorialIndex <= 11 && GameData.targetShopCount <= 1) {		//開啟天賦系統
			    			instance.status = Status.Waiting;
			    			TutorialManager.instance.InitTutorial(TutorialType.OpenTalent_3);
			    		}
			    	} break;
			    }
		    }
			//tutorial end

			while(status == Status.StartBattle || status == Status.Waiting) {		//for tutorial and other
				if(playerAllDead) {
					_isWin = false;
					break;
				} else if(enemyAllDead) {
					_isWin = true;
					break;
				}
				yield return new WaitForSeconds(0.05f);
			}
			if(_isWin == true) {
				status = Status.EndBattle;
			} else {
				// On a loss the car is parked in Waiting. Only the PvP mode raises the dead count
				// here.
				car.status = AIStatus.Waiting;
				status = Status.StopBattle;
				if(gameMode == GameModeStatus.Adventure) {
					DeadAnimationHandler.instance.StartAnimation();
				} else if(gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
					_deadCount ++;
					DeadAnimationHandler.instance.StartCapturePvpAnimation();
				}
			}
			// Runs on both win and loss.
			InterfaceManager.instance.playerInfo.StopAnimation();
        }
        
        // Same flow as the normal branch, but a loss here raises _deadCount in every mode.
        // Example: a second boss defeat makes it 2, so getRespwaningDiamondCost asks Formula for
        // the count-2 price.
        if(status == Status.NonBossBattle) {
        	if(in_bool == true) {
        		if(gameMode == GameModeStatus.Adventure) {
        			_deadCount = 0;
        		}
				SetPlayersPosition();
			}
			
        	status = Status.StartBossBattle;
            car.status = AIStatus.AttackBoss;
            ActivePlayers();
            
            FoundedPlayerEffect();

			while(status == Status.StartBossBattle || status == Status.Waiting) {
				if(playerAllDead) {
					_isWin = false;
					break;
				} else if(enemyAllDead) {
					_isWin = true;
					break;
				}
				yield return new WaitForSeconds(0.05f);
			}
			if(_isWin == true) {
				status = Status.EndBossBattle;
			} else {
				_deadCount++;
				car.status = AIStatus.Waiting;
				status = Status.StopBossBattle;
				if(gameMode == GameModeStatus.Adventure) {
					DeadAnimationHandler.instance.StartBossAnimation();
				} else if(gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
					DeadAnimationHandler.instance.StartCapturePvpAnimation();
				}
			}
			InterfaceManager.instance.playerInfo.StopAnimation();
        }
        
        // Clears the dead count on a fresh fight whatever the game mode. Victory is judged by
        // policeAllDead, and a loss shares the normal StopBattle state and the adventure defeat
        // animation.
        if(status == Status.NonPoliceBattle) {
        	if(in_bool == true) {
        		_deadCount = 0;
				SetPlayersPosition();
			}
			
        	status = Status.StartPoliceBattle;
            car.status = AIStatus.AttackPolice;
            ActivePlayers();
            FoundedPlayerEffect();
            SoundHandler.PoliceVoiceSound();

			while(status == Status.StartPoliceBattle || status == Status.Waiting) {
				if(playerAllDead) {
					_isWin = false;
					break;
				} else if(policeAllDead) {
					_isWin = true;
					break;
				}
				yield return new WaitForSeconds(0.05f);
			}
			if(_isWin == true) {
				status = Status.EndPoliceBattle;
			} else {
				_deadCount++;
				car.status = AIStatus.Waiting;
				status = Status.StopBattle;
				DeadAnimationHandler.instance.StartAnimation();
			}
			InterfaceManager.instance.playerInfo.StopAnimation();
        }
		yield break;
    }
    
    #endregion
    
    #region initialize battle
    
    /// <summary>
    /// Rewrites the boss panel text for the current floor, but only when its boss type contains
    /// "Boss". It uses the same frame layout as InitBattle: 90 tall at y -30 when the strength type
    /// is non-zero, otherwise 70 tall at y -20.
    /// </summary>
    public void RefreshBossInfoLanguage() {
    	DataObject.CityDatabase tempDb = GameDatabase.cityMap[Formula.getDatabaseCurrentFloor()];
    	if(tempDb.getBossType().Contains("Boss")) {
			InterfaceManager.instance.bossInfo.nameText.text = GameLanguageManager.languageMap[(int)tempDb.getBossName()];
			InterfaceManager.instance.bossInfo.strengthTypeText.text = InterfaceManager.getBossStrengthText((int)tempDb.getStrengthType());
			if((int)tempDb.getStrengthType() != 0) {
				InterfaceManager.instance.bossInfo.frame.transform.localPosition = new Vector3(-55f, -30f, 0f);
				InterfaceManager.instance.bossInfo.frame.rectTransform.sizeDelta = new Vector2(246f, 90f);
			} else {
				InterfaceManager.instance.bossInfo.frame.transform.localPosition = new Vector3(-55f, -20f, 0f);
				InterfaceManager.instance.bossInfo.frame.rectTransform.sizeDelta = new Vector2(246f, 70f);
			}
		}
    }
    
    /// <summary>
    /// Spawns the enemies for the next fight from the pool, according to the game mode and whether
    /// the car is heading to the boss. It sets no battle status itself; StartBattle is started
    /// elsewhere.
    /// </summary>
    public void InitBattle() {
    	_isWin = false;
    	
    	bool hasBoss = false;
    	if(gameMode == GameModeStatus.Adventure) {
    		ObscuredInt initEnemyCount = Formula.getRandomNumberOfEnemy();
	    	// Random.Range on ints excludes the upper bound, so this picks 1 to 8. It is chosen
	    	// once, so every normal enemy in a fight shares the same Staff look.
	    	ObscuredInt randomNormalEnemyIndex = UnityEngine.Random.Range(1, 9);
	    	DataObject.CityDatabase tempCityDb = GameDatabase.cityMap[Formula.getDatabaseCurrentFloor()];
	    	
	    	if(car.status == AIStatus.MoveToBoss) {
				// At the boss the count becomes the boss plus the floor's police. Example: a
				// police count of 3 spawns 4 enemies, with the boss at index 0 and police at 1 to
				// 3.
				initEnemyCount = 1 + tempCityDb.getPoliceCount();
				if(tempCityDb.getBossType().Contains("Boss")) {
					hasBoss = true;
				}
			}
			
	    	for(int i = 0; i < initEnemyCount; i++) {
	    		if(car.status == AIStatus.MoveToBoss) {
	    			// Slot 0 is always given RoleType.Boss and the boss panel. If the boss type
	    			// lacks "Boss", it is set up as a soldier instead.
	    			if(i == 0) {
		    			enemys[i].roleType = RoleType.Boss;
		    			enemys[i].bodyNode.SetupEnemy(enemys[i], tempCityDb.getBossType());
		    			InterfaceManager.instance.bossInfo.gameObject.SetActive(true);
		    			
		    			InterfaceManager.instance.bossInfo.RefreshBar(1.0f);
						InterfaceManager.instance.bossInfo.nameText.text = GameLanguageManager.languageMap[(int)tempCityDb.getBossName()];
						InterfaceManager.instance.bossInfo.strengthTypeText.text = InterfaceManager.getBossStrengthText((int)tempCityDb.getStrengthType());
						// Cancels any earlier tween and resets the scale before starting the
						// looping punch, so repeated boss setups do not stack scale tweens on the
						// text.
						LeanTween.cancel(InterfaceManager.instance.bossInfo.strengthTypeText.gameObject);
						InterfaceManager.instance.bossInfo.strengthTypeText.transform.localScale = Vector3.one;
						LeanTween.scale(InterfaceManager.instance.bossInfo.strengthTypeText.gameObject, Vector3.one * 0.2f, 1.5f).setEase(LeanTweenType.punch).setLoopClamp();
						// The colour array is indexed by strength type, so it needs an entry for
						// every strength value the database can return.
						InterfaceManager.instance.bossInfo.strengthTypeText.color = InterfaceManager.instance.strengthTypeColors[(int)tempCityDb.getStrengthType()];
						if((int)tempCityDb.getStrengthType() != 0) {
							InterfaceManager.instance.bossInfo.frame.transform.localPosition = new Vector3(-55f, -30f, 0f);
							InterfaceManager.instance.bossInfo.frame.rectTransform.sizeDelta = new Vector2(246f, 90f);
						} else {
							InterfaceManager.instance.bossInfo.frame.transform.localPosition = new Vector3(-55f, -20f, 0f);
							InterfaceManager.instance.bossInfo.frame.rectTransform.sizeDelta = new Vector2(246f, 70f);
						}
	    			
		    			if(hasBoss) {
		            		enemys[i].TestingInitBoss(	tempCityDb.getWeaponType(), 
		            									(StrengthType)(int)tempCityDb.getStrengthType(),
		            									tempCityDb.getHasSecondStage(),
		            									tempCityDb.getStageChange());
		            	} else {
		            		enemys[i].TestingInitSoldier(tempCityDb.getWeaponType(), (StrengthType)(int)tempCityDb.getStrengthType());
		            	}
		    		} else {
		    			enemys[i].roleType = RoleType.Emeny;
		        		// Random.Range(1, 5) gives 1 to 4, chosen separately for each police
		        		// enemy.
		        		enemys[i].bodyNode.SetupEnemy(enemys[i], "Police_" + UnityEngine.Random.Range(1, 5));
		        		enemys[i].TestingInitPolice(0, StrengthType.None);
		    		}
	    		} else {
	    			enemys[i].roleType = RoleType.Emeny;
		    		enemys[i].bodyNode.SetupEnemy(enemys[i], "Staff_" + randomNormalEnemyIndex);
		    		enemys[i].TestingInitEmeny(0, StrengthType.None);
	    		}
	    		enemys[i].canMessageBox = true;
	    		enemys[i].transform.localScale = Vector3.one;
	    		
				// Snaps the ground-level spawn point to the nearest NavMesh spot within 100 units,
				// with -1 allowing all areas. If no spot is found, the enemy keeps whatever
				// position it had before.
				NavMeshHit myNavHit;
	            if (NavMesh.SamplePosition(Formula.FixVector3YPosition(car.currentShop.enemyPoints[i].position), out myNavHit, 100.0f, -1)) {
	            	enemys[i].transform.position = myNavHit.position;
	            }
	            // Stores the raw spawn point, not the snapped NavMesh position.
	            enemys[i].startSpwaningPoint = car.currentShop.enemyPoints[i].position;
	            enemys[i].gameObject.SetActive(true);
	            enemys[i].RefreshWeapon();
	            enemys[i].bodyNode.DisablePS();
	    	}
    	} else if(gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
    		// PvP always spawns five defenders, or a single super defender when the car is heading
    		// to the boss.
    		ObscuredInt initEnemyCount = 5;
	    	
	    	if(car.status == AIStatus.MoveToBoss) {
				initEnemyCount = 1;
			}
	    	for(int i = 0; i < initEnemyCount; i++) {
	    		if(car.status == AIStatus.MoveToBoss) {
		    			enemys[i].roleType = RoleType.Boss;
		    			enemys[i].bodyNode.SetupEnemy(enemys[i], "superDefender");
	            		enemys[i].TestingInitCustomSetting(	EnemyType.Boss,
	            											0,
	            											StrengthType.None,
	            											Formula.getCaptureSuperDefenderHp(GameData.capturePvpLocationData.bossLevel),
	            											Formula.getCaptureSuperDefenderAttack(GameData.capturePvpLocationData.bossLevel),
	            											0,
	            											5,
	            											10);
		    		
	    		} else {
	    			enemys[i].roleType = RoleType.Emeny;
		    		// The team index is defenderCount minus targetShopCount. Example:
		    		// defenderCount 5 with 3 target shops left gives index 2. Every defender in
		    		// one fight shares that team's id and level.
		    		enemys[i].bodyNode.SetupEnemy(enemys[i], "defender_" + GameData.capturePvpLocationData.teamIds[GameData.capturePvpLocationData.defenderCount - GameData.targetShopCount]);
		    		enemys[i].TestingInitCustomSetting(	EnemyType.Staff,
		    											0,
		    											StrengthType.None,
		    											Formula.getCaptureDefenderHp(GameData.capturePvpLocationData.teamIds[GameData.capturePvpLocationData.defenderCount - GameData.targetShopCount], GameData.capturePvpLocationData.teamLevels[GameData.capturePvpLocationData.defenderCount - GameData.targetShopCount]), 
            											Formula.getCaptureDefenderAttack(GameData.capturePvpLocationData.teamIds[GameData.capturePvpLocationData.defenderCount - GameData.targetShopCount], GameData.capturePvpLocationData.teamLevels[GameData.capturePvpLocationData.defenderCount - GameData.targetShopCount]), 
            											0,
            											1,
            											1);
	    		}
	    		enemys[i].canMessageBox = true;
	    		enemys[i].transform.localScale = Vector3.one;
	    		
				NavMeshHit myNavHit;
	            if (NavMesh.SamplePosition(Formula.FixVector3YPosition(car.currentShop.enemyPoints[i].position), out myNavHit, 100.0f, -1)) {
	            	enemys[i].transform.position = myNavHit.position;
	            }
	            enemys[i].startSpwaningPoint = car.currentShop.enemyPoints[i].position;
	            enemys[i].gameObject.SetActive(true);
	            enemys[i].RefreshWeapon();
	            enemys[i].bodyNode.DisablePS();
	            // PvP enemies have their HP bar shown full here, which the adventure branch does
	            // not do.
	            enemys[i].hpBar.RefreshHpBar(1f);
	    	}
    	}
    }
    
    /// <summary>
    /// Unlike InitBattle, this starts StartBattle itself. Unity runs a coroutine up to its first
    /// yield during StartCoroutine, so the status is already StartPoliceBattle when the door opens.
    /// </summary>
    public void InitPoliceBattle() {
    	_isWin = false;
    	
    	ObscuredInt initPoliceCount = Formula.getRandomNumberOfEnemy();

    	// Police come from the same random count formula as normal enemies and are placed at
    	// policeCar.rightPoints[i], so both lists need that many entries.
    	for(int i = 0; i < initPoliceCount; i++) {
    		polices[i].bodyNode.DisablePS();
    		polices[i].roleType = RoleType.Emeny;
    		polices[i].bodyNode.SetupEnemy(polices[i], "Police_" + UnityEngine.Random.Range(1, 5));
    		polices[i].TestingInitPolice(0, StrengthType.None);

    		polices[i].transform.localScale = Vector3.one;

			NavMeshHit myNavHit;
            if (NavMesh.SamplePosition(Formula.FixVector3YPosition(policeCar.rightPoints[i].position), out myNavHit, 100.0f, -1)) {
            	polices[i].transform.position = myNavHit.position;
            }
            polices[i].startSpwaningPoint = policeCar.rightPoints[i].position;
            polices[i].gameObject.SetActive(true);
            polices[i].RefreshWeapon();
            polices[i].canMessageBox = true;
    	}
    	
    	status = Status.NonPoliceBattle;
    	car.status = AIStatus.AttackPolice;
    	StartCoroutine(StartBattle(true));
    	
    	car.OpenDoor();
    }
    
    /// <summary>
    /// Hides and stops every pooled combatant, resets the police car and closes the door. It then
    /// hides each active talent effect except the one named Talent_Coin after a one-second delay,
    /// using a zero-length LeanTween move as a timer.
    /// </summary>
    public void DisableBattle() {
        for(int i = 0; i < players.Count; i++) {
        	LeanTween.cancel(players[i].gameObject);
            players[i].gameObject.SetActive(false);
            players[i].ResetPreTarget();
            players[i].StopBattle();
            players[i].hpBar.DisableHpBar();
        }
        
        for(int i = 0; i < enemys.Count; i++) {
        	LeanTween.cancel(enemys[i].gameObject);
            enemys[i].gameObject.SetActive(false);
            enemys[i].ResetPreTarget();
            enemys[i].StopBattle();
            enemys[i].hpBar.DisableHpBar();
        }
        
        for(int i = 0; i < polices.Count; i++) {
        	LeanTween.cancel(polices[i].gameObject);
            polices[i].gameObject.SetActive(false);
            polices[i].ResetPreTarget();
            polices[i].StopBattle();
            polices[i].hpBar.DisableHpBar();
        }
        
        policeCar.status =  PoliceCarController.PoliceCarStatus.None;
        
        
        car.CloseDoor();
        
        for(int i = 0; i < VisualEffectManager.instance.talentEffectDatabase.Count; i++) {	//錢不停止
        	if(VisualEffectManager.instance.talentEffectDatabase[i].name != "Talent_Coin") {
	        	LeanTween.cancel(VisualEffectManager.instance.talentEffectDatabase[i]);
	            if(VisualEffectManager.instance.talentEffectDatabase[i].activeSelf) {
	                // The lambda runs later, so it needs its own copy of the loop variable instead
	                // of capturing `i`.
	                int _index = i;
	                LeanTween.move(VisualEffectManager.instance.talentEffectDatabase[_index], VisualEffectManager.instance.talentEffectDatabase[_index].transform.position, 0f).setDelay(1f).setOnComplete(() => {
	                    VisualEffectManager.instance.talentEffectDatabase[_index].SetActive(false);
	                });
	            }
	        }
        }
    }
    
    /// <summary>
    /// This and the next two refresh methods pass the update to every player slot, whether or not
    /// the slot is active.
    /// </summary>
    public void RefreshCarBonus() {
    	for(int i = 0; i < players.Count; i++) {
    		players[i].RefreshCarBonus();
    	}
    }
    
    public void RefreshTowerBonus() {
    	for(int i = 0; i < players.Count; i++) {
    		players[i].RefreshTowerBonus();
    	}
    }
    
    public void RefreshPotionBonus() {
    	for(int i = 0; i < players.Count; i++) {
    		players[i].RefreshPotionBonus();
    	}
    }
    
    /// <summary>
    /// Puts the main player on the side of the car that is farther from the current shop, and a tie
    /// picks the left side. Each player's position and spawn point are set directly, without
    /// NavMesh snapping.
    /// </summary>
    private void SetPlayersPosition() {
    	if(Vector3.Distance(car.leftPoints[0].position, car.currentShop.transform.position) >= 
    		Vector3.Distance(car.rightPoints[0].position, car.currentShop.transform.position)) {
			for(int i = 0; i < players.Count; i++) {
				Vector3 target = getPlayerIndexPosition(i, true);
				players[i].startSpwaningPoint = target;
				players[i].transform.position = target;
			}
    	} else {
			for(int i = 0; i < players.Count; i++) {
				Vector3 target = getPlayerIndexPosition(i, false);
				players[i].startSpwaningPoint = target;
				players[i].transform.position = target;
			}
    	}
    }
    
    /// <summary>
    /// Slot 0 always takes part. Slots 1 to 3 need the current car's seat size to be at least the
    /// slot number and a teammate id other than -1 at index slot-1. Example: seat size 2 allows
    /// slots 1 and 2 only. Slots that are not enabled are left as DisableBattle left them.
    /// </summary>
    private void ActivePlayers() {
        for(int i = 0; i < players.Count; i++) {
        	ObscuredBool isActive = false;
        	switch(i) {
        		case 0: {
        			isActive = true; 
        		} break;
        		case 1: 
        		case 2: 
        		case 3: {
        			if(GameDatabase.carMap[GameData.localCurrentCar].getSeatSize() >= i) {
        				isActive = GameData.localCurrentTeammateMap[i - 1].getIntValue() == -1 ? false : true;
        			} else {
        				isActive = false;
        			}
        		} break;
        	}
        	
            if(isActive == true) {
            	players[i].canMessageBox = true;
                // Active players are healed to full on every fight, including respawn retries.
                players[i].RegenAllHp();
            	players[i].RefreshWeapon();
            	players[i].transform.localScale = Vector3.one;
            	players[i].bodyNode.DisablePS();
            	if(i >= 1 && i <= 3) {
            		players[i].TestingInitBuddy(GameData.localCurrentTeammateMap[i - 1].getIntValue());
            		players[i].bodyNode.SetupBuddy("buddy_" + GameData.localCurrentTeammateMap[i - 1].getIntValue());
            	}
        		
            	players[i].gameObject.SetActive(true);
            	
            	// getTarget picks a random living opponent, so each player may end up facing a
            	// different enemy. It returns null when the status is not a Start state, and the
            	// rotation is then skipped.
            	HumanController target = getTarget(RoleType.Player);
            	if(target != null) {
            		Quaternion setRot = Quaternion.LookRotation(target.transform.position - players[i].transform.position);
            		players[i].transform.eulerAngles = new Vector3(0f, setRot.eulerAngles.y, 0f);
            	}
            	
            	if(gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
            		players[i].hpBar.RefreshHpBar(1f);
            	}
            	
            }
        }
    }
    
    /// <summary>
    /// Shows the "Founded" bubble over each active enemy and police and turns it to face players[0]
    /// over a random 0.05 to 0.15 s. NavMeshAgent.updateRotation is turned off so the agent does
    /// not overwrite the tweened rotation.
    /// </summary>
    private void FoundedPlayerEffect() {
    	for(int i = 0; i < enemys.Count; i++) {
			if(enemys[i].gameObject.activeSelf) {
	    		VisualEffectManager.instance.MsgDialog(VisualEffectManager.Dialog.Founded, enemys[i].transform);
	    	    Quaternion targetRot = Quaternion.LookRotation(players[0].transform.position - enemys[i].transform.position);
	            enemys[i].navMeshAgent.updateRotation = false;
	            LeanTween.cancel(enemys[i].gameObject);
	            LeanTween.rotateY(enemys[i].gameObject, targetRot.eulerAngles.y, UnityEngine.Random.Range(0.05f, 0.15f));
    		}
    	}
    	
    	for(int i = 0; i < polices.Count; i++) {
			if(polices[i].gameObject.activeSelf) {
	    		VisualEffectManager.instance.MsgDialog(VisualEffectManager.Dialog.Founded, polices[i].transform);
	            Quaternion targetRot = Quaternion.LookRotation(players[0].transform.position - polices[i].transform.position);
	            polices[i].navMeshAgent.updateRotation = false;
	            LeanTween.cancel(polices[i].gameObject);
	            LeanTween.rotateY(polices[i].gameObject, targetRot.eulerAngles.y, UnityEngine.Random.Range(0.05f, 0.15f));
    		}
    	}
	}
    
    #endregion
    
    #region respwaning
    
    /// <summary>
    /// Clears the fight and moves the car to a random respawn point, then heals the player, resets
    /// talent cooldowns and returns to Idle and NonBattle. Warp is used so the nav agent moves with
    /// the car rather than pulling it back.
    /// </summary>
    public void RandomAutoRespwaning() {
    	DisableBattle();
    	InterfaceManager.instance.RefreshTargetShopInterface();
		Transform randomSpawningPoint = RespawningPointManager.instance.RandomSpawningPosition();        
    	instance.car.transform.eulerAngles = randomSpawningPoint.eulerAngles;
    	instance.car.navMeshAgent.Warp(randomSpawningPoint.position);
		InterfaceManager.instance.ResetTalentCdTime(true);
		instance.player.RegenAllHp();
		car.status = AIStatus.Idle;
		status = Status.NonBattle;
    }
    
	/// <summary>
	/// Gives up after a defeat. In adventure it returns to the city at a random respawn point and
	/// clears police attention. The PvP branch shows the capture result with false and does not
	/// move the car. The camera offset is reset in every mode.
	/// </summary>
	public void RespwaningCloseButton() {
        if(gameMode == GameModeStatus.Adventure) {
			SoundHandler.CityBackgroundMusic();
			DeadAnimationHandler.instance.DisableAnimation();
			RandomAutoRespwaning();
			InterfaceManager.instance.RefreshTargetShopInterface();
			InterfaceManager.instance.bossInfo.gameObject.SetActive(false);
			LeanTween.cancel(InterfaceManager.instance.bossInfo.strengthTypeText.gameObject);
			InterfaceManager.instance.bossInfo.strengthTypeText.transform.localScale = Vector3.one;
			player.RefreshWeapon();
			player.RegenAllHp();
			InterfaceManager.instance.ResetTalentCdTime(true);
			GameData.policeAttentionValue = 0;
			InterfaceManager.instance.RefreshPoliceStars();
			InterfaceManager.instance.SetAutoCallBoss(false);
		} else if(gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
			DeadAnimationHandler.instance.DisableAnimation();
			CapturePvpResultHandler.instance.StartAnimation(false);
			InterfaceManager.instance.bossInfo.gameObject.SetActive(false);
			LeanTween.cancel(InterfaceManager.instance.bossInfo.strengthTypeText.gameObject);
			InterfaceManager.instance.bossInfo.strengthTypeText.transform.localScale = Vector3.one;
			player.RefreshWeapon();
			player.RegenAllHp();
			InterfaceManager.instance.ResetTalentCdTime(true);
			GameData.policeAttentionValue = 0;
			InterfaceManager.instance.RefreshPoliceStars();
			InterfaceManager.instance.SetAutoCallBoss(false);
		}
		SmoothCamera.instance.offset = Vector3.zero;
    }
    
    /// <summary>
    /// When an ad is available, it logs the offer and passes RespwaningAction as the reward
    /// callback. Otherwise it shows the limit popup and refreshes the respawn button.
    /// </summary>
    public void RespwaningButtonByVideo() {
    	if(CombineAdsManager.instance.IsAdsAvailable()) {
			UnityAnalyticsManager.UserVideoOfferDataEvent(UserVideoOfferDataEventType.BossStageRespawning);
    		CombineAdsManager.instance.ShowAdsAndGetReward(RespwaningAction);
    	} else {
    		CombineAdsManager.instance.PopupLimitedAd();
    		DeadAnimationHandler.instance.RefreshRespwaningButton();
    	}
    }

    /// <summary>
    /// Resumes the lost fight. In adventure the status is always set to NonBossBattle. In PvP it
    /// goes back to the Non state matching the Stop state it lost in, and any other status is left
    /// as it is. StartBattle(false) keeps positions and the dead count, and its ActivePlayers call
    /// restores the players' HP.
    /// </summary>
    private void RespwaningAction() {
		DeadAnimationHandler.instance.DisableAnimation();
		
		InterfaceManager.instance.ResetTalentCdTime(true);
		if(gameMode == GameModeStatus.Adventure) {
			status = Status.NonBossBattle;
			SoundHandler.BossStageBackgroundMusic();
		} else if(gameMode == GameModeStatus.CaptureMap_PvpEmemy) {
			if(status == Status.StopBossBattle) {
				status = Status.NonBossBattle;
				SoundHandler.BossStageBackgroundMusic();
			} else if(status == Status.StopBattle) {
				status = Status.NonBattle;
				SoundHandler.CityBackgroundMusic();
			}
		}
		StartCoroutine(StartBattle(false));
	}
	
	/// <summary>
	/// The price comes from _deadCount, so it follows how many losses have been counted. The
	/// displayed and stored diamond totals are both reduced before the fight resumes.
	/// </summary>
	public void RespwaningButtonByDiamond() {
		ObscuredInt respwaningDiamondCost = getRespwaningDiamondCost();
		if(GameData.HasEnoughDiamond(respwaningDiamondCost)) {
			GameData.displayDiamond -= respwaningDiamondCost;
			GameData.AddDiamond(-respwaningDiamondCost);
			RespwaningAction();
			UnityAnalyticsManager.UserUseDiamondDataEvent(UserUseDiamondDataEventType.BossStageRespawning);
		} else {
			PopupMessageHandler.instance.PopupNotEnoughDiamond();
		}
	}
	
	/// <summary>
	/// Uses one respawn potion. When the facility menu is the current, visible view, its scroll
	/// list is refreshed after the change.
	/// </summary>
	public void RespwaningButtonByPotion() {
		if(GameData.getConsumeItemValue(ConsumeItemType.RespawningPotion) > 0) {
			GameData.AddConsumeItemValue(ConsumeItemType.RespawningPotion, -1);
			RespwaningAction();
			if(MenuManager.instance.currentView == MenuType.Facility && MenuManager.instance.group.activeSelf) {
				MenuManager.instance.RefreshScrollRect();
			}
		} else {
			PopupMessageHandler.instance.PopupNotEnoughItem();
		}
	}
	
    #endregion
    
    #region respwaning
    
    public void PlayerReloadingButton() {
    	player.ReloadingButton();
    }
    
    #endregion
    
    #region misc
    
    /// <summary>
    /// The result depends only on _deadCount, through Formula.getRespawningDiamondCount.
    /// </summary>
    public ObscuredInt getRespwaningDiamondCost() {
    	return Formula.getRespawningDiamondCount(_deadCount);
    }

    /// <summary>
    /// Labels every player slot with the user's display name and every enemy slot with the
    /// opponent's name. DisablePvpName clears them both.
    /// </summary>
    public void EnablePvpName() {
    	for(int i = 0; i < players.Count; i++) {
			players[i].hpBar.nameText.text = StaticHelper.GetUserProfile().getUserDisplayName();
		}
		for(int i = 0; i < enemys.Count; i++) {
			enemys[i].hpBar.nameText.text = GameData.capturePvpLocationData.playerName;
		}
    }
    
	public void DisablePvpName() {
		for(int i = 0; i < players.Count; i++) {
			players[i].hpBar.nameText.text = string.Empty;
		}
		for(int i = 0; i < enemys.Count; i++) {
			enemys[i].hpBar.nameText.text = string.Empty;
		}
	}
    
    /// <summary>
    /// Does nothing when no RespawningPointManager exists. Unlike RandomAutoRespwaning, it changes
    /// no battle or car state, and it also moves the camera's rotate point to the car.
    /// </summary>
    public void TeleportToSpawningPosition() {
    	if(RespawningPointManager.instance != null) {
			Transform randomSpawningPoint = RespawningPointManager.instance.RandomSpawningPosition();        
	    	instance.car.transform.eulerAngles = randomSpawningPoint.eulerAngles;
	    	instance.car.navMeshAgent.Warp(randomSpawningPoint.position);
	    	SmoothCamera.instance.rotatePoint.position = instance.car.transform.position;
	    }
    }

    #endregion
    
    /// <summary>
    /// Slots 0 and 1 take points 0 and 3 on the chosen side, and slots 2 and 3 take points 0 and 3
    /// on the other side. Example: isLeft true with index 2 gives rightPoints[0]. Any other index
    /// falls through to rightPoints[in_index].
    /// </summary>
    private Vector3 getPlayerIndexPosition(ObscuredInt in_index, ObscuredBool in_isLeft) {
    	if(in_isLeft == true) {
	    	switch(in_index) {
	    		case 0:
	    			return Formula.FixVector3YPosition(car.leftPoints[0].transform.position);
	    		case 1:
	    			return Formula.FixVector3YPosition(car.leftPoints[3].transform.position);
	    		case 2:
	    			return Formula.FixVector3YPosition(car.rightPoints[0].transform.position);
	    		case 3:
	    			return Formula.FixVector3YPosition(car.rightPoints[3].transform.position);
	    	}
	    } else {
	    	switch(in_index) {
	    		case 0:
	    			return Formula.FixVector3YPosition(car.rightPoints[0].transform.position);
	    		case 1:
	    			return Formula.FixVector3YPosition(car.rightPoints[3].transform.position);
	    		case 2:
	    			return Formula.FixVector3YPosition(car.leftPoints[0].transform.position);
	    		case 3:
	    			return Formula.FixVector3YPosition(car.leftPoints[3].transform.position);
	    	}
	    }
    	return Formula.FixVector3YPosition(car.rightPoints[in_index].transform.position);
    }
    
    /// <summary>
    /// For Player or Buddy it returns living enemies in normal or boss fights, living police in
    /// police fights, and an empty array otherwise. For Enemy or Boss it returns living players, or
    /// null when there are none. Any other role type gets null.
    /// </summary>
    public HumanController[] getTargets(RoleType in_type) {
    	List<HumanController> targetControllers = new List<HumanController>();
    	switch(in_type) {
    		case RoleType.Player:
    		case RoleType.Buddy: {
    			if(status == Status.StartBossBattle || status == Status.StartBattle) {
    				for(int i = 0; i < enemys.Count; i++) {
    					if(enemys[i].gameObject.activeSelf && enemys[i].currentHp > 0 && enemys[i].status == HumanController.Status.Normal) {
	    					targetControllers.Add(enemys[i]);
    					}
    				}
    			} else if(status == Status.StartPoliceBattle) {
    				for(int i = 0; i < polices.Count; i++) {
    					if(polices[i].gameObject.activeSelf && polices[i].currentHp > 0 && polices[i].status == HumanController.Status.Normal) {
	    					targetControllers.Add(polices[i]);
    					}
    				}
    			}
    			return targetControllers.ToArray();
    		}
    		case RoleType.Emeny:
    		case RoleType.Boss: {
    			for(int i = 0; i < players.Count; i++) {
    				if(players[i].gameObject.activeSelf && players[i].currentHp > 0 && players[i].status == HumanController.Status.Normal) {
    					targetControllers.Add(players[i]);
    				}
    			}
    			if(targetControllers.Count > 0) {
    				return targetControllers.ToArray();
    			}
    		} break;
    	}
    	return null;
    }
    
    /// <summary>
    /// Uses the same filters as getTargets but returns one pick at random. It returns null when
    /// there are no candidates or, for players and buddies, when the status is not a Start state.
    /// </summary>
    public HumanController getTarget(RoleType in_type) {
    	List<HumanController> targetControllers = new List<HumanController>();
    	switch(in_type) {
    		case RoleType.Player:
    		case RoleType.Buddy: {
    			if(status == Status.StartBossBattle || status == Status.StartBattle) {
    				for(int i = 0; i < enemys.Count; i++) {
    					if(enemys[i].gameObject.activeSelf && enemys[i].currentHp > 0 && enemys[i].status == HumanController.Status.Normal) {
	    					targetControllers.Add(enemys[i]);
    					}
    				}
    				if(targetControllers.Count > 0) {
    					return targetControllers[UnityEngine.Random.Range(0, targetControllers.Count)];
    				}
    			} else if(status == Status.StartPoliceBattle) {
    				for(int i = 0; i < polices.Count; i++) {
    					if(polices[i].gameObject.activeSelf && polices[i].currentHp > 0 && polices[i].status == HumanController.Status.Normal) {
	    					targetControllers.Add(polices[i]);
    					}
    				}
    				if(targetControllers.Count > 0) {
    					return targetControllers[UnityEngine.Random.Range(0, targetControllers.Count)];
    				}
    			}
    		} break;
    		case RoleType.Emeny:
    		case RoleType.Boss: {
    			for(int i = 0; i < players.Count; i++) {
    				if(players[i].gameObject.activeSelf && players[i].currentHp > 0 && players[i].status == HumanController.Status.Normal) {
    					targetControllers.Add(players[i]);
    				}
    			}
    			if(targetControllers.Count > 0) {
	    			return targetControllers[UnityEngine.Random.Range(0, targetControllers.Count)];
    			}
    		} break;
    	}
    	return null;
    }
    
    /// <summary>
    /// Counts with the same filters as getTargets, and returns 0 for other role types or statuses.
    /// </summary>
    public ObscuredInt getTargetCount(RoleType in_type) {
    	ObscuredInt value = 0;
    	switch(in_type) {
    		case RoleType.Player:
    		case RoleType.Buddy: {
    			if(status == Status.StartBossBattle || status == Status.StartBattle) {
    				for(int i = 0; i < enemys.Count; i++) {
    					if(enemys[i].gameObject.activeSelf && enemys[i].currentHp > 0 && enemys[i].status == HumanController.Status.Normal) {
	    											value++;
    					}
    				}
    			} else if(status == Status.StartPoliceBattle) {
    				for(int i = 0; i < polices.Count; i++) {
    					if(polices[i].gameObject.activeSelf && polices[i].currentHp > 0 && polices[i].status == HumanController.Status.Normal) {
	   											value++;
    					}
    				}
    			}
    		} break;
    		case RoleType.Emeny:
    		case RoleType.Boss: {
    			for(int i = 0; i < players.Count; i++) {
    				if(players[i].gameObject.activeSelf && players[i].currentHp > 0 && players[i].status == HumanController.Status.Normal) {
    					value++;
    				}
    			}
    		} break;
    	}
    	
    	return value;
    }
}
