/*
 * Loops a pulse on a button: the effect image grows from scale 1 to scaleSize while the canvas
 * group fades out, each repeating every scaleSpeed seconds. With callByCode false, the pulse
 * follows the component's enable and disable. Otherwise the caller starts and stops it with
 * EnableEffect and DisableEffect.
 */
using UnityEngine;
using UnityEngine .UI;

public class ButtonEffect : MonoBehaviour {

	public bool callByCode;

	public Image 		effectImage;
	public CanvasGroup	effectCanvasGroup;

	public float			scaleSize = 1.4f;
	public float			scaleSpeed = 1.3f;

	private void OnEnable () {
		if(!callByCode) {
			EnableEffect ();
		}
	}

	private void OnDisable () {
		if(!callByCode) {
			DisableEffect ();
		}
	}

	public void EnableEffect () {
		if (Check ()) {
			effectImage.gameObject.SetActive (true);
			effectImage.gameObject.SetActive (true);
			// Cancelling and resetting scale and alpha first makes a repeat call restart the pulse
			// instead of stacking tweens.
			LeanTween.cancel (effectImage.gameObject);
			LeanTween.cancel (effectCanvasGroup.gameObject);

			effectCanvasGroup.alpha = 1f;
			effectImage.transform.localScale = Vector3.one;
			LeanTween.scale (effectImage.gameObject, Vector3.one * scaleSize, scaleSpeed).setLoopClamp ();
			LeanTween.alphaCanvas (effectCanvasGroup, 0f, scaleSpeed).setDelay (1f).setLoopClamp ();
		}
	}

	public void DisableEffect () {
		if (Check ()) {
			LeanTween.cancel (effectImage.gameObject);
			LeanTween.cancel (effectCanvasGroup.gameObject);

			effectImage.gameObject.SetActive (false);
			effectImage.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Both references must be assigned; otherwise enabling and disabling do nothing.
	/// </summary>
	private bool Check () {
		if (effectImage == null) {
			return false;
		}

		if (effectCanvasGroup == null) {
			return false;
		}

		return true;
	}
}
