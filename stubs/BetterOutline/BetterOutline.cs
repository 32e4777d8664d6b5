// Stand-in for Unity UI Extensions' UnityEngine.UI.Extensions.BetterOutline (an outline effect on UI
// text/graphics). The game only switches it on and off through Behaviour.enabled; the outline itself is
// not drawn here.
namespace UnityEngine.UI.Extensions {

	public class BetterOutline : MonoBehaviour { }
}
