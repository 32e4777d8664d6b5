// Stand-in for Unity's UnityEngine.Canvas and UnityEngine.CanvasGroup (the UI module's components
// in namespace UnityEngine): the values the game sets on them. Nothing is drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class CanvasGroup : Behaviour
	{
		float opacity = 1f;

		/// <summary>The group's opacity, kept between 0 and 1.</summary>
		public float alpha { get { return opacity; } set { opacity = Mathf.Clamp01(value); } }
		public bool interactable = true;
	}
}
