using UnityEngine;

/// <summary>
/// Data object for ScrollSnapRect
/// </summary>
public class ScrollSnapBoxData :  MonoBehaviour{
	public SkinnedMeshRenderer skinMesh;
	public MeshRenderer mesh;
	/// <summary>
	/// rectTransform places the box in the carousel; rotatePoint is scaled up when the box is
	/// centred.
	/// </summary>
	public RectTransform rectTransform;
	public Transform rotatePoint;
}
