/*
 * Wraps the GameObject's Animator with play and cross-fade helpers that respect a look flag. While
 * setIsLook(true) is in force, every Play and CrossFade call does nothing. Otherwise each call
 * sets the speed, enables the Animator and starts the state only if the controller has an
 * animation clip with exactly that name. HasAnimationClip, Length and IsPlaying query the
 * controller and the layer 0 state.
 */
using UnityEngine;

public class AnimatorHandler : MonoBehaviour {
	private bool _isLook = false;
	private Animator _ani;
	private Animator _animator {
		get {
			if (_ani == null) {
				_ani = this.GetComponent<Animator>();
			}
			return _ani;
		}
	}

	public void Enable(bool in_bool) {
		_animator.enabled = in_bool;
	}

	public void setIsLook(bool in_isLook) {
		_isLook = in_isLook;
	}

	public void Play(string in_name) {
		if (_isLook == false) {
			_animator.speed = 1;
			_animator.enabled = true;
			// The check matches clip names, not state names, so a state must be named after its
			// clip to play. With no match, the Animator is still enabled at the new speed.
			if (this.HasAnimationClip(in_name) == true) {
				_animator.Play(in_name, 0, 0);
			}
		}
	}

	public void Play(string in_name, int in_layer, float in_speed) {
		if (_isLook == false) {
			_animator.speed = in_speed;
			_animator.enabled = true;	
			if (this.HasAnimationClip(in_name) == true) {
				_animator.Play(in_name, in_layer, 0);
			}
		}
	}

	public void CrossFade(string in_name) {
		if (_isLook == false) {
			_animator.speed = 1;
			_animator.enabled = true;
			if (this.HasAnimationClip(in_name) == true) {
				// A zero fade time makes the switch immediate.
				_animator.CrossFade(in_name, 0.0f);
			}
		}
	}

	public void CrossFade(string in_name, int in_layer, float in_speed) {
		if (_isLook == false) {
			_animator.speed = in_speed;
			_animator.enabled = true;
			if (this.HasAnimationClip(in_name) == true) {
				// Fades over 0.2 of the state's length on the given layer and starts the target
				// state at normalized time 0.
				_animator.CrossFade(in_name, 0.2f, in_layer, 0);
			}
		}
	}

	/// <summary>
	/// This is the same as Play(name, 0, speed).
	/// </summary>
	public void Play(string in_name, float in_speed) {
		if (_isLook == false) {
			_animator.speed = in_speed;
			_animator.enabled = true;	
			if (this.HasAnimationClip(in_name) == true) {
				_animator.Play(in_name,0,0);
			}
		}
	}

	public void CrossFade(string in_name, float in_speed) {
		if (_isLook == false) {
			_animator.speed = in_speed;
			_animator.enabled = true;
			if (this.HasAnimationClip(in_name) == true) {
				_animator.CrossFade(in_name,0.0f);
			}
		}
	}

	public void Stop() {
		_animator.enabled = false;
	}

	public bool HasAnimationClip(string in_name) {
		RuntimeAnimatorController ac = _animator.runtimeAnimatorController;	
		for (int i = 0; i < ac.animationClips.Length; i++) {
			if (ac.animationClips[i].name == in_name) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns 0 when no clip has that name.
	/// </summary>
	public float Length(string in_name) {
		float time = 0;
		RuntimeAnimatorController ac = _animator.runtimeAnimatorController;	
		for (int i = 0; i < ac.animationClips.Length; i++) {
			if (ac.animationClips[i].name == in_name) {
				time = ac.animationClips[i].length;
				break;
			}
		}
		return time;
	}

	public float Speed() {
		return _animator.speed;
	}

	/// <summary>
	/// Only layer 0 is checked, and the name must match the current state rather than a state being
	/// faded to.
	/// </summary>
	public bool IsPlaying(string in_name) {
		if (_animator.GetCurrentAnimatorStateInfo(0).IsName(in_name)) {
			return true;
		}
		return false;
	}
}
