/*
 * Stops every LeanTween tween on this game object whenever the component is disabled.
 */
using UnityEngine;

public class TalentResetHandler : MonoBehaviour
{
	private void OnDisable()
	{
		Debug.Log("TalentResetHandler cancel");
		LeanTween.cancel(gameObject);
	}
}
