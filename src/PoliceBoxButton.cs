/*
 * Clicking this object starts the police battle, then hides the button.
 */
using UnityEngine;

public class PoliceBoxButton : MonoBehaviour {

	void OnMouseUp()
	{
		BattleManager.instance.PoliceBattleButton();
		gameObject.SetActive(false);
	}
}
