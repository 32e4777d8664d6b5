// Stand-in for Unity's UnityEngine.Events (UnityAction, UnityEvent, UnityEvent<T>) and for the base
// class of the UI components, UnityEngine.EventSystems.UIBehaviour. An event keeps a real list of
// listeners: Invoke calls each of them in the order they were added, so a test can "press" a button
// with onClick.Invoke(). Only listeners added from code exist here (the scene's own wiring is not).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			foreach (UnityAction l in listeners.ToArray()) l();
		}
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		/// <summary>Removes the listeners equal to call (same method on the same target).</summary>
		public void RemoveListener(UnityAction<T0> call) { listeners.RemoveAll(l => l.Equals(call)); }
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> l in listeners.ToArray()) l(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	/// <summary>Base of the UI components (Graphic, Selectable, ScrollRect, CanvasScaler).</summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
