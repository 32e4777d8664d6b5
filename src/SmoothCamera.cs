using UnityEngine;

/// <summary>
/// The main camera of the city. It sits under rotatePoint, the pivot that follows the player's car
/// (or a focus target) with smoothing; offset moves the followed point aside while a top menu is
/// open, and the zoom moves the camera along its line to the pivot. Shakes move the camera itself
/// and bring it back, so they add to the follow.
/// </summary>
public class SmoothCamera : MonoBehaviour {
	public static SmoothCamera instance;
	public static Camera mainCamera;

	public bool isFollow = true;
	public Vector3 offset = Vector3.zero;
	public Transform rotatePoint;

	public float speed = 5f;
	public float attackCameraSpeed = 10f;

	/// <summary>
	/// Where the followed point moves while a top menu covers the lower screen.
	/// </summary>
	public Vector3 menuOffset = new Vector3(0f, 0f, -6f);

	private Transform _focusTarget;
	private bool _focusSeen = false;
	private float _normalSpeed;
	private Vector3 _baseLocalPosition;
	private float _zoomValue = 1f;
	private float _currentZoom = 1f;

	private float _shakeTime = 0f;
	private float _shakePower = 0f;
	private Vector3 _shakeMoved = Vector3.zero;

	void Awake()
	{
		instance = this;
		mainCamera = GetComponent<Camera>();
		_normalSpeed = speed;
		_baseLocalPosition = transform.localPosition;
		AttachToRotatePoint();
	}

	/// <summary>
	/// The camera must hang under rotatePoint to move with it; if the scene has it elsewhere, it is
	/// put there keeping its place in the world.
	/// </summary>
	private void AttachToRotatePoint()
	{
		if(rotatePoint != null && !transform.IsChildOf(rotatePoint) && !rotatePoint.IsChildOf(transform))
		{
			transform.SetParent(rotatePoint, true);
			_baseLocalPosition = transform.localPosition;
		}
	}

	void LateUpdate()
	{
		AttachToRotatePoint();

		// A focus target that is gone (a dead fighter is switched off) hands the view back to the car;
		// one not yet switched on (the police, focused before they get out) is kept.
		if(_focusTarget != null && _focusTarget.gameObject.activeInHierarchy)
		{
			_focusSeen = true;
		}
		else if(_focusTarget != null && _focusSeen)
		{
			SetFocusTarget(null);
		}

		if(isFollow && rotatePoint != null)
		{
			Transform target = getFollowTarget();
			if(target != null)
			{
				rotatePoint.position = Vector3.Lerp(rotatePoint.position, target.position + offset, speed * Time.deltaTime);
			}
		}

		if(_currentZoom != _zoomValue)
		{
			float zoom = Mathf.Lerp(_currentZoom, _zoomValue, speed * Time.deltaTime);
			if(Mathf.Abs(zoom - _zoomValue) < 0.001f)
			{
				zoom = _zoomValue;
			}
			transform.localPosition += _baseLocalPosition * (zoom - _currentZoom);
			_currentZoom = zoom;
		}

		if(_shakeTime > 0f)
		{
			_shakeTime -= Time.deltaTime;
			Vector3 shake = Vector3.zero;
			if(_shakeTime > 0f)
			{
				shake = new Vector3(Random.Range(-_shakePower, _shakePower), Random.Range(-_shakePower, _shakePower), Random.Range(-_shakePower, _shakePower));
			}
			transform.position += shake - _shakeMoved;
			_shakeMoved = shake;
		}
	}

	private Transform getFollowTarget()
	{
		if(_focusTarget != null)
			return _focusTarget;
		if(BattleManager.instance != null && BattleManager.instance.car != null)
			return BattleManager.instance.car.transform;
		return null;
	}

	/// <summary>
	/// Follows in_target instead of the car; null goes back to the car at the normal speed and zoom.
	/// </summary>
	public void SetFocusTarget(Transform in_target)
	{
		_focusTarget = in_target;
		_focusSeen = false;
		if(in_target == null)
		{
			speed = _normalSpeed;
			SetZoomValue(1f);
		}
	}

	/// <summary>
	/// 1 is the normal distance to the pivot, 0.5 half of it.
	/// </summary>
	public void SetZoomValue(float in_value)
	{
		_zoomValue = in_value;
	}

	#region menu

	public void OpenMenu()
	{
		OpenMenu(0.5f);
	}

	public void OpenMenu(float in_time)
	{
		MoveOffset(menuOffset, in_time);
	}

	public void CloseMenu()
	{
		CloseMenu(0.5f);
	}

	public void CloseMenu(float in_time)
	{
		MoveOffset(Vector3.zero, in_time);
	}

	private void MoveOffset(Vector3 in_offset, float in_time)
	{
		LeanTween.cancel(gameObject);
		if(in_time <= 0f)
		{
			offset = in_offset;
			return;
		}
		Vector3 from = offset;
		LeanTween.value(gameObject, 0f, 1f, in_time).setEase(LeanTweenType.easeOutQuad).setOnUpdate((float in_float) => {
			offset = Vector3.Lerp(from, in_offset, in_float);
		}).setOnComplete(() => {
			offset = in_offset;
		});
	}

	#endregion

	#region camera

	/// <summary>
	/// The tower view draws with its own camera; these switch the city camera off and on.
	/// </summary>
	public void EnableCamera()
	{
		if(mainCamera != null)
		{
			mainCamera.enabled = true;
		}
	}

	public void DisableCamera()
	{
		if(mainCamera != null)
		{
			mainCamera.enabled = false;
		}
	}

	/// <summary>
	/// A short shake, when an enemy dies.
	/// </summary>
	public void ShakeCamera()
	{
		StartShake(0.2f, 0.15f);
	}

	/// <summary>
	/// A stronger shake with the broken-glass screen, for the boss intro.
	/// </summary>
	public void BrokenShakeCamera()
	{
		if(InterfaceManager.instance != null)
		{
			InterfaceManager.instance.BrokenGlassEffect();
		}
		StartShake(0.5f, 0.4f);
	}

	private void StartShake(float in_time, float in_power)
	{
		// A shake already running keeps the stronger power and the longer time.
		_shakePower = _shakeTime > 0f ? Mathf.Max(_shakePower, in_power) : in_power;
		_shakeTime = Mathf.Max(_shakeTime, in_time);
	}

	#endregion
}
