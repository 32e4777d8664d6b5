using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's car (BattleManager.car). It drives on its NavMeshAgent from one shop of the city
/// (MapBuildingManager.mapShops) to the next and starts a street fight at each, goes to a police
/// station for the boss stage, holds still for the police stage, and pays and moves on when a fight
/// is won. The passengers get out at the leftPoints and rightPoints.
/// </summary>
public class CarController : MonoBehaviour {
	public AIStatus status = AIStatus.Idle;
	public Transform model;
	public ParticleSystem teleportPs;
	/// <summary>
	/// One model per car id under model; SwitchCar shows the one of the given id.
	/// </summary>
	public List<GameObject> carModels = new List<GameObject>();
	public List<Transform> rightPoints = new List<Transform>();
	public List<Transform> leftPoints = new List<Transform>();

	public MapShopInfo currentShop;

	/// <summary>
	/// Within this many units of the shop's location point the car counts as arrived.
	/// </summary>
	public float arriveDistance = 5f;
	/// <summary>
	/// Seconds the car stands (status Wait) after a won fight before the passengers get back in
	/// and it drives on. The police may strike during this stop.
	/// </summary>
	public float waitTime = 1.5f;
	/// <summary>
	/// Seconds between the boss's death and the reward, so its death animation can play.
	/// </summary>
	public float bossRewardDelay = 2f;

	UnityEngine.NavMeshAgent _navMeshAgent;

	public UnityEngine.NavMeshAgent navMeshAgent
	{
		get
		{
			if (_navMeshAgent == null)
			{
				_navMeshAgent = GetComponent<UnityEngine.NavMeshAgent>();
			}
			
			return _navMeshAgent;
		}
	}

	private MapShopInfo _targetShop;
	private float _waitTime = 0f;
	/// <summary>
	/// The car stands still until GameController.GameStart (or the capture map) starts the AI.
	/// </summary>
	private bool _isStarted = false;

	void Start()
	{
		SwitchCar(GameData.localCurrentCar);
	}

	void Update()
	{
		if(BattleManager.instance == null || !_isStarted)
			return;

		switch(status)
		{
		case AIStatus.Idle:
			{
				if(BattleManager.instance.status == BattleManager.Status.NonBattle)
				{
					NextTarget();
				}
				break;
			}
		case AIStatus.Move:
			{
				if(BattleManager.instance.status == BattleManager.Status.NonBattle && IsArrived())
				{
					Arrive(AIStatus.Attack);
				}
				break;
			}
		case AIStatus.IdleBoss:
			{
				// Set by BattleManager.EndBossBattleAnimation once the boss intro has played.
				if(BattleManager.instance.status == BattleManager.Status.NonBossBattle)
				{
					MoveToBoss();
				}
				break;
			}
		case AIStatus.MoveToBoss:
			{
				if(BattleManager.instance.status == BattleManager.Status.NonBossBattle && IsArrived())
				{
					Arrive(AIStatus.AttackBoss);
				}
				break;
			}
		case AIStatus.Attack:
			{
				if(BattleManager.instance.status == BattleManager.Status.EndBattle)
				{
					FinishShop();
				}
				break;
			}
		case AIStatus.AttackBoss:
			{
				if(BattleManager.instance.status == BattleManager.Status.EndBossBattle)
				{
					status = AIStatus.Waiting;
					StartCoroutine(FinishBoss());
				}
				break;
			}
		case AIStatus.AttackPolice:
			{
				if(BattleManager.instance.status == BattleManager.Status.EndPoliceBattle)
				{
					FinishPolice();
				}
				break;
			}
		case AIStatus.Wait:
			{
				// A stop after a won fight: the fighters stay out until the time is up.
				if(BattleManager.instance.status == BattleManager.Status.NonBattle)
				{
					_waitTime -= Time.deltaTime;
					if(_waitTime <= 0f)
					{
						BattleManager.instance.DisableBattle();
						status = AIStatus.Idle;
					}
				}
				break;
			}
		}
	}

	#region AI

	/// <summary>
	/// Starts roaming from where the car stands: the next Update picks a target shop.
	/// </summary>
	public void StartAI()
	{
		StopAllCoroutines();
		_isStarted = true;
		_targetShop = null;
		_waitTime = 0f;
		navMeshAgent.enabled = true;
		navMeshAgent.Resume();
		if(model != null)
		{
			model.gameObject.SetActive(true);
		}
		SwitchCar(GameData.localCurrentCar);
		status = AIStatus.Idle;
	}

	/// <summary>
	/// Holds the car (tower view, capture view, tutorials) until ContinueGame or StartAI.
	/// </summary>
	public void StopGame()
	{
		StopAllCoroutines();
		_targetShop = null;
		navMeshAgent.Stop();
		status = AIStatus.Waiting;
	}

	/// <summary>
	/// Resumes roaming after StopGame; BattleManager.ContinueBattleButton has set NonBattle.
	/// </summary>
	public void ContinueGame()
	{
		_targetShop = null;
		navMeshAgent.Resume();
		status = AIStatus.Idle;
	}

	/// <summary>
	/// The floor is reset (back to the first city): the car is held until GameStart starts it.
	/// </summary>
	public void InitResetFloor()
	{
		StopAllCoroutines();
		_targetShop = null;
		_waitTime = 0f;
		navMeshAgent.Stop();
		if(model != null)
		{
			model.gameObject.SetActive(true);
		}
		SmoothCamera.instance.SetFocusTarget(null);
		status = AIStatus.Waiting;
	}

	/// <summary>
	/// Boss button: the car holds while the boss intro plays, then (IdleBoss) drives to the boss.
	/// </summary>
	public void InitBossStage()
	{
		StopAllCoroutines();
		navMeshAgent.Stop();
		_targetShop = RandomBossShop();
		SmoothCamera.instance.SetFocusTarget(null);
		status = AIStatus.Waiting;
	}

	/// <summary>
	/// The police car is coming: the car holds where it is until InitPoliceBattle. The fight lines
	/// the passengers up against the current shop, so one is taken when there is none yet.
	/// </summary>
	public void InitPoliceStage()
	{
		StopAllCoroutines();
		navMeshAgent.Stop();
		_targetShop = null;
		if(currentShop == null)
		{
			currentShop = NearestShop();
		}
		status = AIStatus.Waiting;
	}

	private void NextTarget()
	{
		if(MapBuildingManager.instance == null)
			return;

		// The floor's targets are done: the boss (when due), or the next day.
		if(!Formula.IsMaxFloor() && GameData.targetShopCount <= 0)
		{
			if(BattleManager.instance.gameMode == GameModeStatus.CaptureMap_PvpEmemy)
			{
				BattleManager.instance.BossBattleButton();
			}
			else if(!Formula.getIsBossStage(GameData.currentFloor))
			{
				NextDay();
			}
			else if(GameData.isAutoCallBoss)
			{
				BattleManager.instance.BossBattleButton();
			}
			// A refused boss call leaves the car Idle; it then keeps robbing shops.
			if(status != AIStatus.Idle)
				return;
		}

		MapShopInfo shop = RandomTargetShop();
		if(shop != null)
		{
			status = AIStatus.Move;
			DriveTo(shop);
		}
	}

	private void MoveToBoss()
	{
		if(_targetShop == null)
		{
			_targetShop = RandomBossShop();
		}
		if(_targetShop != null)
		{
			status = AIStatus.MoveToBoss;
			DriveTo(_targetShop);
		}
	}

	private void DriveTo(MapShopInfo in_shop)
	{
		_targetShop = in_shop;
		navMeshAgent.enabled = true;
		navMeshAgent.SetDestination(getShopPosition(in_shop));
		navMeshAgent.Resume();
		SoundHandler.CarStartSound();
	}

	private bool IsArrived()
	{
		if(_targetShop == null)
			return false;

		if(navMeshAgent.hasPath)
		{
			return navMeshAgent.remainingDistance <= arriveDistance;
		}
		Vector3 distance = getShopPosition(_targetShop) - transform.position;
		distance.y = 0f;
		return distance.magnitude <= arriveDistance;
	}

	/// <summary>
	/// The car is at its target: the fight there starts. InitBattle reads the status while it is
	/// still Move (the shop's staff) or MoveToBoss (the boss), then it becomes in_attackStatus.
	/// </summary>
	private void Arrive(AIStatus in_attackStatus)
	{
		navMeshAgent.Stop();
		currentShop = _targetShop;
		_targetShop = null;
		if(currentShop.enemyPoints.Count == 0)
		{
			currentShop.Setup();
		}
		SoundHandler.CarEndSound();

		BattleManager.instance.InitBattle();
		status = in_attackStatus;
		BattleManager.instance.StartCoroutine(BattleManager.instance.StartBattle(true));
		OpenDoor();
	}

	#endregion

	#region end of fights

	/// <summary>
	/// A shop is robbed: the shop pays, the floor's target count goes down, and after a short stop
	/// the car drives on.
	/// </summary>
	private void FinishShop()
	{
		BattleManager.instance.status = BattleManager.Status.NonBattle;

		if(BattleManager.instance.gameMode == GameMode.Normal)
		{
			Vector3 uiPosition = InterfaceManager.WorldPositionToUIPosition(currentShop.transform.position + Vector3.up);
			SoundHandler.VictorySound();
			VisualEffectManager.instance.WinPSEffect();
			VisualEffectManager.instance.BigCoinShopReward(true, uiPosition, Formula.getFinishedShopTargetCoin());
			VisualEffectManager.instance.BigExpReward(uiPosition, Formula.getKilledShopExp());
			currentShop.CoinAnimation();
		}
		InterfaceManager.instance.FinishedTargetShop();

		StopAfterFight();
	}

	/// <summary>
	/// The fighters stay out for waitTime (status Wait) before the car drives on.
	/// </summary>
	private void StopAfterFight()
	{
		SmoothCamera.instance.SetFocusTarget(null);
		_waitTime = waitTime;
		status = AIStatus.Wait;
	}

	/// <summary>
	/// The boss is dead: after its death animation the fighters get in and the reward opens
	/// (PopupRewardHandler, which moves on to the next day), or the raid result in capture PvP.
	/// </summary>
	private IEnumerator FinishBoss()
	{
		SoundHandler.VictorySound();
		VisualEffectManager.instance.WinPSEffect();
		if(BattleManager.instance.gameMode == GameMode.Normal)
		{
			VisualEffectManager.instance.BigExpReward(InterfaceManager.WorldPositionToUIPosition(transform.position + Vector3.up), Formula.getKilledBossExp());
		}

		yield return new WaitForSeconds(bossRewardDelay);

		BattleManager.instance.DisableBattle();
		SmoothCamera.instance.SetFocusTarget(null);
		if(BattleManager.instance.gameMode == GameModeStatus.CaptureMap_PvpEmemy)
		{
			CapturePvpResultHandler.instance.StartAnimation(true);
		}
		else
		{
			PopupRewardHandler.instance.StartButton();
		}
	}

	/// <summary>
	/// The police are beaten: their car blows up, the exp reward shows, and the car drives on
	/// after a short stop.
	/// </summary>
	private void FinishPolice()
	{
		BattleManager.instance.status = BattleManager.Status.NonBattle;

		GameObject explode = BattleManager.instance.policeExplode;
		if(explode != null)
		{
			explode.transform.position = BattleManager.instance.policeCar.transform.position;
			explode.SetActive(false);
			explode.SetActive(true);
		}
		PoliceRewardHandler.instance.StartAnimation();

		StopAfterFight();
	}

	/// <summary>
	/// The last target of a floor without a boss is done: the car teleports away and the next day
	/// starts (NextDayAnimationHandler shows the car again and sets it Idle).
	/// </summary>
	private void NextDay()
	{
		navMeshAgent.Stop();
		status = AIStatus.Waiting;
		if(teleportPs != null)
		{
			teleportPs.gameObject.SetActive(false);
			teleportPs.gameObject.SetActive(true);
		}
		if(model != null)
		{
			model.gameObject.SetActive(false);
		}
		NextDayAnimationHandler.instance.StartAnimation();
	}

	#endregion

	#region shops

	/// <summary>
	/// A random active shop of the city other than the current one (the current one only when it
	/// is the only shop); null when the city has none.
	/// </summary>
	private MapShopInfo RandomTargetShop()
	{
		List<MapShopInfo> shops = new List<MapShopInfo>();
		for(int i = 0; i < MapBuildingManager.instance.mapShops.Count; i++)
		{
			MapShopInfo shop = MapBuildingManager.instance.mapShops[i];
			if(shop != null && shop.gameObject.activeInHierarchy && shop != currentShop)
			{
				shops.Add(shop);
			}
		}
		if(shops.Count == 0 && currentShop != null && currentShop.gameObject.activeInHierarchy)
		{
			shops.Add(currentShop);
		}
		if(shops.Count == 0)
			return null;
		return shops[Random.Range(0, shops.Count)];
	}

	/// <summary>
	/// The boss waits at a police station of the city (its guards are police); a shop stands in
	/// when the city has none.
	/// </summary>
	private MapShopInfo RandomBossShop()
	{
		if(MapBuildingManager.instance == null)
			return null;

		List<MapShopInfo> stations = new List<MapShopInfo>();
		for(int i = 0; i < MapBuildingManager.instance.mapPoliceStation.Count; i++)
		{
			MapShopInfo station = MapBuildingManager.instance.mapPoliceStation[i];
			if(station != null && station.gameObject.activeInHierarchy)
			{
				stations.Add(station);
			}
		}
		if(stations.Count == 0)
			return RandomTargetShop();
		return stations[Random.Range(0, stations.Count)];
	}

	private MapShopInfo NearestShop()
	{
		if(MapBuildingManager.instance == null)
			return null;

		MapShopInfo nearest = null;
		float nearestDistance = float.MaxValue;
		for(int i = 0; i < MapBuildingManager.instance.mapShops.Count; i++)
		{
			MapShopInfo shop = MapBuildingManager.instance.mapShops[i];
			if(shop != null)
			{
				float distance = Vector3.Distance(shop.transform.position, transform.position);
				if(distance < nearestDistance)
				{
					nearestDistance = distance;
					nearest = shop;
				}
			}
		}
		return nearest;
	}

	private Vector3 getShopPosition(MapShopInfo in_shop)
	{
		if(in_shop.locationPoint != null)
			return in_shop.locationPoint.position;
		return in_shop.transform.position;
	}

	#endregion

	#region car

	/// <summary>
	/// The passengers get out: plays the "open" clip of the shown car model (AnimatorHandler skips a
	/// model without that clip).
	/// </summary>
	public void OpenDoor()
	{
		PlayDoorAnimation("open");
	}

	public void CloseDoor()
	{
		PlayDoorAnimation("close");
	}

	private void PlayDoorAnimation(string in_name)
	{
		if(model == null)
			return;
		AnimatorHandler handler = model.GetComponentInChildren<AnimatorHandler>();
		if(handler != null)
		{
			handler.Play(in_name);
		}
	}

	/// <summary>
	/// Shows the model of car in_index and hides the others, and the agent drives at that car's
	/// speed, acceleration and angular speed; an index without a model changes nothing.
	/// </summary>
	public void SwitchCar(int in_index)
	{
		if(in_index < 0 || in_index >= carModels.Count)
			return;
		for(int i = 0; i < carModels.Count; i++)
		{
			if(carModels[i] != null)
			{
				carModels[i].SetActive(i == in_index);
			}
		}
		DataObject.CarDatabase car = GameDatabase.carMap[in_index];
		navMeshAgent.speed = car.getSpeed();
		navMeshAgent.acceleration = car.getAcceleration();
		navMeshAgent.angularSpeed = car.getAngularSpeed();
	}

	#endregion
}
