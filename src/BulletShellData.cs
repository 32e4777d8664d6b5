/*
 * Throws a spent shell with physics and parks it on the ground. StartBulletShell pushes it
 * sideways along in_dir and up by a force of 800 to 899. Once the shell's height is 0.1 or lower,
 * Update freezes it there and hides it 1.5 seconds later.
 */
using UnityEngine;

public class BulletShellData : MonoBehaviour {
	public Rigidbody rBody;

	private bool _isDone;

	private void Update () {
		if (!_isDone) {
			if(transform.position.y <= 0.1f){
				rBody.isKinematic = true;
				_isDone = true;
				Vector3 newPos = transform.position;
				newPos.y = 0.1f;
				transform.position = newPos;

				LeanTween.delayedCall(1.5f, DisableShell);
			}
		}
	}

	public void StartBulletShell (Vector3 in_dir, Vector3 in_angle) {
		this.gameObject.SetActive(true);

		rBody.isKinematic = false;
		rBody.AddForce (in_dir.x * 100f, Random.Range(800, 900) , in_dir.z * 100f);

		transform.eulerAngles = in_angle;

		_isDone = false;
	}

	private void DisableShell () {
		this.gameObject.SetActive(false);
	}
}
