/*
 * Keeps a static reference to the last awakened handler and its list of map reward boxes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapRewardBoxHandler : MonoBehaviour {
	public static MapRewardBoxHandler instance;

	public List<MapRewardBoxData> boxes = new List<MapRewardBoxData>();

	void Awake () {
		instance = this;
	}

	public void RefreshMapRewardBoxes(){
		
	}
}
