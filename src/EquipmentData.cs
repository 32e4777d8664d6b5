/*
 * Holds one weapon index in an anti-cheat obscured integer.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class EquipmentData : MonoBehaviour {
	public ObscuredInt weaponIndex = 0;
}
