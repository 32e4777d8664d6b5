/*
 * When the mouse is released over this object, the shared aim marker is pointed at self.
 */
using UnityEngine;

public class AimSenderHandler : MonoBehaviour {
	public HumanController self;

	void OnMouseUp() {
		if (self != null) {
			InterfaceManager.instance.aimHandler.EnableAim(self);
		}
	}
}
