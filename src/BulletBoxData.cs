/*
 * Carries a gun type number and a trail renderer for a bullet object.
 */
using UnityEngine;

public class BulletBoxData : MonoBehaviour {
	public int gunType;
	public TrailRenderer trail;
}
