/*
 * Keeps two lists of spawn transforms and hands out a random entry from one of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class RespawningPointManager : MonoBehaviour {

	public static RespawningPointManager instance;

	public List<Transform> respawningPoints = new List<Transform>();
	public List<Transform> transportRespawningPoints = new List<Transform>();

	void Awake () {
		instance = this;
	}

	public Transform RandomSpawningPosition(){
		// Integer Random.Range excludes its upper bound, so any index can be picked, and an empty
		// list fails.
		return respawningPoints[Random.Range(0, respawningPoints.Count)];
	}

	public Transform RandomTransportSpawningPosition(){
		return transportRespawningPoints[Random.Range(0, transportRespawningPoints.Count)];
	}
}
