using UnityEngine;

/// <summary>
/// The press effect of a button: it shrinks a little and springs back to its size.
/// </summary>
public class UIClickEffect : MonoBehaviour
{
	public float pressScale = 0.9f;
	public float time = 0.2f;

	public void PressEffect()
	{
		LeanTween.cancel(gameObject);
		transform.localScale = Vector3.one * pressScale;
		LeanTween.scale(gameObject, Vector3.one, time).setEase(LeanTweenType.easeOutBack);
	}
}
