// Stand-in for Unity's animation components: UnityEngine.Animator (with RuntimeAnimatorController,
// AnimationClip and AnimatorStateInfo) and the legacy UnityEngine.Animation. Nothing is animated:
// the Animator keeps which state was last played, on which layer and at what speed, so the game's
// checks and the tests can read it. Controllers and clips are art: an Animator starts with an empty
// controller (no clips) unless a test gives it one.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		/// <summary>True for the state's name or its "Layer.State" path.</summary>
		public bool IsName(string name)
		{
			if (state == null || name == null) return false;
			return name == state || name.EndsWith("." + state);
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<int, string> states = new Dictionary<int, string>();

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
		/// <summary>Set by Stop(), cleared by the next Play or CrossFade.</summary>
		public bool stopped { get; private set; }
		/// <summary>Every state played or faded to, in order.</summary>
		public List<string> playedStates = new List<string>();

		void Enter(string stateName, int layer)
		{
			if (layer < 0) layer = 0;
			states[layer] = stateName;
			playedStates.Add(stateName);
			stopped = false;
		}

		public void Play(string stateName) { Enter(stateName, -1); }
		public void Play(string stateName, int layer, float normalizedTime) { Enter(stateName, layer); }
		public void CrossFade(string stateName, float transitionDuration) { Enter(stateName, -1); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Enter(stateName, layer); }
		public void Stop() { stopped = true; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string s;
			return new AnimatorStateInfo(states.TryGetValue(layerIndex, out s) ? s : null);
		}

		internal override Object ShallowCopy()
		{
			Animator copy = (Animator)base.ShallowCopy();
			copy.states = new Dictionary<int, string>(states);
			copy.playedStates = new List<string>();
			return copy;
		}
	}

	/// <summary>The legacy animation component: Play plays nothing.</summary>
	public class Animation : Behaviour
	{
		public bool Play(string animation) { return true; }
	}
}
