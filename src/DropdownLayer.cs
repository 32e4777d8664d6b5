/*
 * Applies the configured sorting layer name and order to this object's Canvas once, on Awake; an
 * object without a Canvas is left unchanged.
 */
using UnityEngine;

public class DropdownLayer : MonoBehaviour {
	
	public string layerName = "UI";
    public int sortingOrder;

    #region ### Unity Event ###

    private void Awake() {
        // Set the sorting layer name and order
        Canvas c = GetComponent<Canvas>();
        if (c != null) {
            c.sortingLayerName = layerName;
            c.sortingOrder = sortingOrder;
        }
    }

    #endregion
}
