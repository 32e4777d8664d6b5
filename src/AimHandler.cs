/*
 * Keeps an aim marker over a chosen HumanController. Each frame, Update moves the marker to the
 * target body's bounds center converted to UI space. Once the target is inactive, dead or at zero
 * HP or less, Update clears the target and hides the marker. EnableAim and DiableAim animate the
 * marker in and out.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimHandler : MonoBehaviour {
	public HumanController target;
	public Image aimImage;
	public CanvasGroup aimCanvasGroup;

	void Update() {
		if (target != null) {
			if (target.gameObject.activeSelf && target.status != HumanController.Status.Dead && target.currentHp > 0) {
				this.transform.position = InterfaceManager.WorldPositionToUIPosition(target.bodyNode.body.bounds.center);
			} else {
				target = null;
				this.DiableAim();
			}
		}
	}

	public void EnableAim(HumanController in_target) {
		target = in_target;
		// Cancelling first stops a running hide tween, whose completion would otherwise disable
		// the image after it has been shown.
		LeanTween.cancel(aimCanvasGroup.gameObject);
		aimCanvasGroup.alpha = 0;
		// The marker starts three times larger and fully transparent, then shrinks to normal size
		// and fades in over 0.1 seconds; the sound plays when the fade ends.
		aimCanvasGroup.transform.localScale = Vector3.one*3.0f;
		aimImage.enabled = true;
		LeanTween.scale(aimCanvasGroup.gameObject, Vector3.one, 0.1f);
		LeanTween.alphaCanvas(aimCanvasGroup, 1.0f, 0.1f).setOnComplete(() => { 
			SoundHandler.Play("SpinWheeling");
		}); 
	}

	public void DiableAim() {
		LeanTween.cancel(aimCanvasGroup.gameObject);
		LeanTween.scale(aimCanvasGroup.gameObject, Vector3.one*3.0f, 0.1f);
		LeanTween.alphaCanvas(aimCanvasGroup, 0.0f, 0.1f).setOnComplete(() => { 
			// The image is turned off only after the 0.1 second fade-out finishes.
			aimImage.enabled = false;
		});
	}
}
