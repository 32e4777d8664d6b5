/*
 * Marks a gun model and references its gunNode transform.
 */
using UnityEngine;

public class GunBodyNode : MonoBehaviour {
    public Transform gunNode;
}
