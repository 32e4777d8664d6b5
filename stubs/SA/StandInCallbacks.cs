// Helper of the plug-in stand-ins (not a vendor type): some plug-in calls answer asynchronously, and the
// game may subscribe to the answer only after the call or open a loading view after it (Android product
// details, the achievement lists, Heyzap and AdColony video results). Those answers are queued here and
// delivered on the next frame's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginStandInCallbacks : MonoBehaviour {

	private static readonly Queue<Action> pending = new Queue<Action>();
	private static PluginStandInCallbacks runner;

	public static void NextFrame(Action action) {
		if (runner == null) {
			GameObject go = new GameObject("PluginStandInCallbacks");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<PluginStandInCallbacks>();
		}
		pending.Enqueue(action);
	}

	void Update() {
		// Answers queued while these run wait for the next frame.
		for (int n = pending.Count; n > 0; n--) {
			pending.Dequeue()();
		}
	}
}
