/*
 * Runs one traffic vehicle on a loop of trips between random spawn points. Update watches the
 * NavMeshAgent, and when a trip ends it disables the agent, hides the model and counts _waitTime
 * down. SetMove then warps the vehicle to a random spawn transform and sends it toward another
 * random one. SetMove refills _waitTime with 1 to 5 seconds, so every arrival is followed by a
 * fresh hidden pause.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TransportController : MonoBehaviour {

	public NavMeshAgent navMeshAgent;
	public Transform model;
	public GameObject explodePS;
	ObscuredFloat _waitTime;

	void Awake() {
		this._waitTime = UnityEngine.Random.Range(1.0f, 5.0f);
	}
	
	void Update () {

		// Counts as "still driving" while a path is being calculated, or while a path exists and more
		// than 5 units remain; within 5 units the trip is treated as finished.
		if((this.navMeshAgent.enabled && this.navMeshAgent.pathPending) || (this.navMeshAgent.hasPath && this.navMeshAgent.remainingDistance > 5.0f)) {}
		else{
			if(this._waitTime > 0.0f) {
				this.navMeshAgent.enabled = false;
				this.model.gameObject.SetActive(false);
				this._waitTime -= Time.deltaTime * 1.0f;
			}
			else {
				SetMove();
			}
		}
	}
	public void SetMove() {
		this.navMeshAgent.enabled = true;
		// A new trip starts only when no path remains and the spawn manager exists; otherwise the
		// agent is just re-enabled.
		if(!this.navMeshAgent.hasPath && RespawningPointManager.instance) {
			this._waitTime = UnityEngine.Random.Range(1.0f, 5.0f);
			Transform t = RespawningPointManager.instance.RandomTransportSpawningPosition();
			transform.eulerAngles = t.eulerAngles;
			this.gameObject.SetActive(true);
			this.model.gameObject.SetActive(true);
			this.navMeshAgent.Warp(t.position);
			// The destination is a second, independent random pick, so it can equal the start
			// point.
			this.navMeshAgent.SetDestination(RespawningPointManager.instance.RandomTransportSpawningPosition().position);
			this.navMeshAgent.Resume();
		}	
	}

	public void ActiveGameObject(){
		SetMove();
		this.explodePS.SetActive(false);
	}

	public void DisableGameObject(){
		this.gameObject.SetActive(false);
	}
}
