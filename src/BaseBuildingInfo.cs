/*
 * Replaces the building's visible model with a randomly picked prefab, destroying any previous one
 * and parenting the new one at a zeroed local transform.
 */
using UnityEngine;

public class BaseBuildingInfo : MonoBehaviour {

	public Transform shopModel;

	public void ChangeModel () {
		if (shopModel != null) {
			Destroy (shopModel.gameObject);
		}

		// Integer Random.Range excludes its upper bound, so only Building_0 or Building_1 can
		// load.
		GameObject model = Instantiate (Resources.Load ("Prefabs/Building/City_1/Building_" + Random.Range (0, 2))) as GameObject;
		shopModel = model.transform;
		
		shopModel.SetParent (transform);
		shopModel.transform.localPosition = Vector3.zero;
		shopModel.localScale = Vector3.one;
		shopModel.localEulerAngles = Vector3.zero;
	}
}
