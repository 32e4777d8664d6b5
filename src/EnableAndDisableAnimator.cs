/*
 * Plays the named animation each time the object is enabled, fetching the Animator lazily and
 * skipping playback when none is attached.
 */
using UnityEngine;

public class EnableAndDisableAnimator : MonoBehaviour {

	public string animationName;
	private Animator _animator;
    #region ### Unity Event ###

    private void OnEnable() {
		Init();
		if (_animator) {
			_animator.Play(animationName);
		}
	}

    private void Disable()
    {
		Init();
		if (_animator) {
			_animator.Stop();
		}
    }

    private void Init(){
		if (_animator == null) {
			_animator = GetComponent<Animator> ();
		}
	}
    #endregion
}
