/*
 * Marks a map reward box that logs a message when clicked.
 */
using UnityEngine;

public class MapRewardBoxData : MonoBehaviour {
	public int index;

	void OnMouseUp(){
		Debug.Log ("Map RewardBox");
	}
}
