/*
 * Holds the city's shop and police-station entries, day-transition markers and a props group, and
 * manages lightmap components: SetupLightMap gathers them and reads their values, and Start
 * reapplies them and applies the saved props toggle.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class MapBuildingManager : MonoBehaviour {
	public static MapBuildingManager instance;

	public List<MapShopInfo> mapShops = new List<MapShopInfo>();
	public List<MapShopInfo> mapPoliceStation = new List<MapShopInfo>();

	public Transform nextDayStartPosition;
	public Transform nextDayEndPosition;

	public GameObject propsGroup;

	public List<SetLightmapsManually> lightMaps = new List<SetLightmapsManually>();
	/// <summary>
	/// Set as soon as any lightmap component is found; after that SetupLightMap does nothing, so
	/// the gathered list is kept.
	/// </summary>
	public bool lightMapLock = false;

	void Awake () {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		StartLightMap ();
		// Applies the saved props setting once at start.
		propsGroup.SetActive (GameData.localOnCityProps);
	}

	public void SetupLightMap(){
		if (!lightMapLock) {
			lightMaps = new List<SetLightmapsManually> ();

			Transform[] pChilds = gameObject.GetComponentsInChildren<Transform> (true);
			for (int i = 0; i < pChilds.Length; i++) {
				SetLightmapsManually pRenderer = pChilds [i].GetComponent<SetLightmapsManually> ();
				if (pRenderer != null) {
					lightMaps.Add (pRenderer);
					pRenderer.GetLightMapValues ();

					lightMapLock = true;
				}
			}
		}
	}

	public void StartLightMap(){
		for (int i = 0; i < lightMaps.Count; i++) {
			// Unity's null check skips entries whose component was destroyed.
			if (lightMaps [i]) {
				lightMaps [i].SetLightMapValues ();
			}
		}
	}

	public void RefreshMapShop(){
	}
}
