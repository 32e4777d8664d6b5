// Stand-in for Kirnu's camera post-effects (Kirnu.ScreenTextureBlend, Kirnu.MarvelousBloom). The game
// only switches them on and off through Behaviour.enabled; no image effect is rendered here.
using UnityEngine;

namespace Kirnu {

	public class ScreenTextureBlend : MonoBehaviour { }

	public class MarvelousBloom : MonoBehaviour { }
}
