/*
 * Holds the UI parts of a text effect box; Reset restores image visibility, unit scale and a
 * 24-point font so a used box can be shown again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextEffectBoxData : MonoBehaviour {

	/* ********************************************
	 * Public variables
	 * ******************************************** */
	public RectTransform rect;
	public Image image;
	public Text text;
	public BendingTravelAnimation travelAnimation;


	/* ********************************************
	 * Public functions
	 * ******************************************** */
	public void Reset() {
		image.enabled = true;
		this.transform.localScale = Vector3.one;
		text.fontSize = 24;
	}

}
