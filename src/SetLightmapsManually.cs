using UnityEngine;

/// <summary>
/// Keeps the baked lightmap data of one renderer of a city prefab: MapBuildingManager captures it
/// (GetLightMapValues) while the prefab is set up, and it is put back when the instance starts, so
/// an instantiated city keeps its baked lighting.
/// </summary>
public class SetLightmapsManually : MonoBehaviour {
	/// <summary>
	/// -1 until captured: nothing is written back then.
	/// </summary>
	public int lightmapIndex = -1;
	public Vector4 lightmapScaleOffset;

	void Start()
	{
		SetLightMapValues();
	}

	public void GetLightMapValues()
	{
		Renderer pRenderer = GetComponent<Renderer>();
		if (pRenderer != null) {
			lightmapIndex = pRenderer.lightmapIndex;
			lightmapScaleOffset = pRenderer.lightmapScaleOffset;
		}
	}

	public void SetLightMapValues()
	{
		Renderer pRenderer = GetComponent<Renderer>();
		if (pRenderer != null && lightmapIndex >= 0) {
			pRenderer.lightmapIndex = lightmapIndex;
			pRenderer.lightmapScaleOffset = lightmapScaleOffset;
		}
	}
}
