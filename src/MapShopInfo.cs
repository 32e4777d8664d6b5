/*
 * Describes one map shop: a location point and enemy spawn points found by child name.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapShopInfo : MonoBehaviour {
	public Transform locationPoint;
	public List<Transform> enemyPoints = new List<Transform>();	

	public void CoinAnimation(){}

	public void ChangeModel(){
	}

	/// <summary>
	/// Scans the object and all descendants, inactive ones too; the last exact locationPoint match
	/// wins, and enemyPoints is rebuilt on each call.
	/// </summary>
	public void Setup(){
		Transform[] pChilds = gameObject.GetComponentsInChildren<Transform> (true);

		enemyPoints = new List<Transform> ();

		for (int i = 0; i < pChilds.Length; i++) {
			if(pChilds[i].name == "locationPoint"){
				locationPoint = pChilds [i].transform;
			}

			if (pChilds [i].name.Contains ("enemyPoint_")) {
				enemyPoints.Add (pChilds [i]);
			}
		}
	}
}
