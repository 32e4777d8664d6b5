/*
 * Drives a police car across the navigation mesh toward the player's car and hands off to the
 * battle once it is close. StartCar warps the agent to a random spawn point and sets status to
 * FindPlayer. Update then re-targets the player every frame until the car is within 15 units. At
 * that point it switches to StartBattle and runs InitPolice, which focuses the camera on the first
 * police, turns off the siren object, stops the agent and starts the battle. Setting status to
 * None deactivates the car on its next Update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoliceCarController : MonoBehaviour {
	public enum PoliceCarStatus
	{
		None = 0,
		FindPlayer= 1,
		StartBattle= 2,
	}
	public GameObject policeComingSound;
	public Transform model;
	public List<Transform> rightPoints = new List<Transform>();
	public List<Transform> leftPoints = new List<Transform>();

	UnityEngine.NavMeshAgent _navMeshAgent;

	public UnityEngine.NavMeshAgent navMeshAgent
	{
		get
		{
			// Looked up lazily, so GetComponent runs only on the first access.
			if (_navMeshAgent == null)
			{
				_navMeshAgent = GetComponent<UnityEngine.NavMeshAgent>();
			}
			
			return _navMeshAgent;
		}
	}
	public PoliceCarStatus status;

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool hasPolice = false;
	void Update()
	{
		switch(status)
		{
		case PoliceCarStatus.None:
			{
				hasPolice = false;
				gameObject.SetActive(false);
				break;
			}
		case PoliceCarStatus.FindPlayer:
			{
				if(Vector3.Distance(BattleManager.instance.car.transform.position, transform.position) <=15)
				{
					PoliceEventHandler.instance.buttonGroup.SetActive(false);
					// Status changes before the coroutine starts, so later frames skip this case
					// and the battle is not started twice.
					status = PoliceCarStatus.StartBattle;

					StartCoroutine(InitPolice());
				}
				else
				{
					navMeshAgent.SetDestination(BattleManager.instance.car.transform.position);
				}
				break;
			}
		}
	}

	public void OpenDoor()
	{
	}

	public void CloseDoor()
	{
	}

	IEnumerator InitPolice()
	{
		SmoothCamera.instance.SetFocusTarget(BattleManager.instance.polices[0].transform);
		SmoothCamera.instance.speed = SmoothCamera.instance.attackCameraSpeed;
		SmoothCamera.instance.SetZoomValue(0.5f);

		policeComingSound.SetActive(false);
		navMeshAgent.Stop();

		yield return new WaitForSeconds(0.1f);

		BattleManager.instance.InitPoliceBattle();
	}
	
	public void StartCar()
	{
		hasPolice = true;

		CloseDoor();
		PoliceEventHandler.instance.Play();

		gameObject.SetActive(true);
		status = PoliceCarStatus.FindPlayer;
		Transform res = RespawningPointManager.instance.RandomTransportSpawningPosition();

		transform.eulerAngles = res.eulerAngles;
		navMeshAgent.Warp(res.position);
		navMeshAgent.SetDestination(BattleManager.instance.car.transform.position);

		navMeshAgent.Resume();

		if(GameData.localSound)
		{
			policeComingSound.SetActive(true);
		}
	}
}
