/*
 * Holds an inspector-assigned list of waypoint node transforms for the map.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class MapWayPointNodeManager : MonoBehaviour  {
	public List<Transform> nodes = new List<Transform> ();
}
