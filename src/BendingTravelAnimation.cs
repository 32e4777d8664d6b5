/*
 * Flies an object from a fixed start point toward a target Transform along a sideways arc,
 * shrinking it on the way, then hides it. StartAnimation sets the state and activates the object.
 * Update then moves it each frame until it is within 0.1 units of the target. After a further 0.2
 * seconds, Reset deactivates it.
 */
using UnityEngine;

public class BendingTravelAnimation : MonoBehaviour {
	/// <summary>
	/// Starts true, so an object enabled without StartAnimation deactivates itself after 0.2
	/// seconds.
	/// </summary>
	private bool _isDone = true;
	private Vector3 _startPoint;
	private Transform _endPoint;
	private float _timeToTravel =  0.5f;

	private Vector3 _bending = new Vector3(-1f, 0f, 0f);

	private int _value;
	private float _disableCount;

	private float _timeStamp;

	private void OnDisable ()
	{
		_isDone = true;
		Reset ();
	}

	private void Update ()
	{
		if (!_isDone) {	
			if (Vector3.Distance (transform.position, _endPoint.position) <= 0.1f) {
				_isDone = true;
			} else {
				// t runs from 0 to 1 over _timeToTravel seconds and the arc offset is sin(t·π): at
				// t = 0.5 the object sits at the lerp midpoint plus the full _bending, and at t =
				// 1 the offset is back to 0.
				float t = (Time.time - _timeStamp) / _timeToTravel;
				float offset = Mathf.Sin (Mathf.Clamp01 (t) * Mathf.PI);
				
				// The end position is read every frame, so a moving target is followed.
				Vector3 newPos = Vector3.Lerp (_startPoint, _endPoint.position, t);
				newPos.x += offset * _bending.x;
				newPos.y += offset * _bending.y;
				newPos.z += offset * _bending.z;
				
				transform.position = newPos;
				// Scale falls from 1 at the start to 0.5 when t reaches 1.
				transform.localScale = Vector3.one * (1.0f - t * 0.5f);
			}
		} else {
			_disableCount += Time.deltaTime;
			
			if(_disableCount >= 0.2f){
				Reset ();
			}
		}
	}
	
	public void StartAnimation (Vector3 in_startPoint, Transform in_transform){
		_timeToTravel = 0.5f;
		_disableCount = 0f;
		transform.position = in_startPoint;
		
		this.gameObject.SetActive (true);
		
		_isDone = false;

		_startPoint = in_startPoint;
		_endPoint = in_transform;
		
		_timeStamp = Time.time;
		// Each launch picks a sideways arc between -1 and 2 units on x.
		_bending = new Vector3 (Random.Range (-1f, 2f), 0f, 0f);
		
		this.enabled = true;
	}

	public void StartAnimation (Vector3 in_startPoint, Transform in_transform, float in_timeToTravel){
		_timeToTravel = in_timeToTravel;
		_disableCount = 0f;
		transform.position = in_startPoint;
		
		this.gameObject.SetActive (true);
		
		_isDone = false;
		
		_startPoint = in_startPoint;
		_endPoint = in_transform;
		
		_timeStamp = Time.time;
		_bending = new Vector3 (Random.Range (-1f, 2f), 0f, 0f);
		
		this.enabled = true;
	}
	
	public void Reset (){	
		_isDone = true;
		transform.localScale = Vector3.one;
		this.enabled = false;	
		this.gameObject.SetActive (false);
	}
}
