/*
 * Slides this object's x from 55 toward 19 each frame with a lerp, then waits two seconds, snaps
 * back to 55, pauses one more second and repeats. The _hasWait flag keeps Update from moving the
 * object or starting a second coroutine while a wait is running.
 */
using UnityEngine;
using System.Collections;

public class TestAnimation : MonoBehaviour {

	/* ********************************************
	 * Private variables
	 * ******************************************** */
	private bool _hasWait = false;
	private float startX = 55f;
	private float endX = 19f;

	/* ********************************************
	 * Unity functions
	 * ******************************************** */
	private void Start () {
		Reset();
	}

	private void Update () {
		// Lerp at 0.05 per frame only approaches endX, never reaching it, so the loop stops once x
		// is within 1 of it (x ≤ 20).
		if(this.transform.position.x > (endX + 1)) {
			if(!_hasWait) {
				Vector3 v = this.transform.position;
				v.x = endX;
				this.transform.position = Vector3.Lerp(this.transform.position, v, 0.05f);}
		} else {
			if(!_hasWait) {
				StartCoroutine(WaitForReset());
			}
		}
	}



	/* ********************************************
	 * Private functions
	 * ******************************************** */
	void Reset() {
		Vector3 v = this.transform.position;
		v.x = startX;
		this.transform.position = v;
	}

	IEnumerator WaitForReset() {
		_hasWait = true;
		yield return new WaitForSeconds(2f);
		Reset();

		// After the snap back x is 55 again, and keeping _hasWait true for one more second holds
		// the object still before the next slide.
		yield return new WaitForSeconds(1f);
		_hasWait = false;
	}

}
