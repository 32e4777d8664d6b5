// Stand-in for the LeanTween tween library (LeanTween, global namespace): value, move, moveY,
// moveLocal, moveLocalX/Y, scale, scaleY, rotateY, rotateLocal, alphaCanvas, delayedCall, cancel,
// isTweening and init. The running tweens are kept in a list; a hidden object (made on first use,
// kept across scene loads, made again after Engine.Reset destroyed it) moves them on by
// Time.deltaTime in its Update. A tween starts moving on the frame after the one that made it,
// is dropped without its onComplete when its GameObject is destroyed, and calls its onComplete
// once it has reached its end (never, for the looping ones).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTweenUpdater updater;

	/// <summary>Makes the runner; the stand-in has no limit on the number of tweens.</summary>
	public static void init(int maxSimultaneousTweens)
	{
		EnsureUpdater();
	}

	static void EnsureUpdater()
	{
		if (updater != null) return;
		tweens.Clear();
		GameObject go = new GameObject("~LeanTween");
		UnityEngine.Object.DontDestroyOnLoad(go);
		updater = go.AddComponent<LeanTweenUpdater>();
	}

	internal static void UpdaterDestroyed(LeanTweenUpdater destroyed)
	{
		if (!ReferenceEquals(destroyed, updater)) return;
		updater = null;
		tweens.Clear();
	}

	static LTDescr Push(LTDescr tween)
	{
		EnsureUpdater();
		tween.createdFrame = Time.frameCount;
		tweens.Add(tween);
		return tween;
	}

	static LTDescr Push(LTDescr.Kind kind, GameObject gameObject, Vector3 to, float time)
	{
		if (gameObject == null) return null;
		return Push(new LTDescr(kind, gameObject, time).SetTo(to));
	}

	/// <summary>Moves every tween on by one frame; the hidden object calls it each Update.</summary>
	public static void update()
	{
		float dt = Time.deltaTime;
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (!tween.active || tween.createdFrame == Time.frameCount) continue;
			if (tween.TargetGone) { Remove(tween); continue; }
			bool done;
			try { done = tween.Advance(dt); }
			catch (Exception e) { Debug.LogException(e); continue; }
			if (!done || !tween.active) continue;
			Remove(tween);
			if (tween.OnComplete == null) continue;
			try { tween.OnComplete(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	static void Remove(LTDescr tween)
	{
		tween.active = false;
		tweens.Remove(tween);
	}

	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		if (gameObject == null) return null;
		return Push(new LTDescr(LTDescr.Kind.Value, gameObject, time).SetFrom(new Vector3(from, 0f, 0f)).SetTo(new Vector3(to, 0f, 0f)));
	}

	public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
	{
		if (gameObject == null) return null;
		return Push(new LTDescr(LTDescr.Kind.ValueColor, gameObject, time).SetColors(from, to));
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Push(LTDescr.Kind.Move, gameObject, to, time); }
	public static LTDescr moveY(GameObject gameObject, float to, float time) { return Push(LTDescr.Kind.MoveY, gameObject, new Vector3(to, 0f, 0f), time); }
	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Push(LTDescr.Kind.MoveLocal, gameObject, to, time); }
	public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Push(LTDescr.Kind.MoveLocalX, gameObject, new Vector3(to, 0f, 0f), time); }
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Push(LTDescr.Kind.MoveLocalY, gameObject, new Vector3(to, 0f, 0f), time); }
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Push(LTDescr.Kind.Scale, gameObject, to, time); }
	public static LTDescr scaleY(GameObject gameObject, float to, float time) { return Push(LTDescr.Kind.ScaleY, gameObject, new Vector3(to, 0f, 0f), time); }
	/// <summary>Turns the object's world y angle to the given one, the short way round.</summary>
	public static LTDescr rotateY(GameObject gameObject, float to, float time) { return Push(LTDescr.Kind.RotateY, gameObject, new Vector3(to, 0f, 0f), time); }
	/// <summary>Turns the object's local Euler angles to the given ones, the short way round.</summary>
	public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) { return Push(LTDescr.Kind.RotateLocal, gameObject, to, time); }

	/// <summary>Fades the group's alpha; the tween belongs to the group's GameObject.</summary>
	public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
	{
		if (canvasGroup == null) return null;
		LTDescr tween = new LTDescr(LTDescr.Kind.AlphaCanvas, canvasGroup.gameObject, time).SetTo(new Vector3(to, 0f, 0f));
		tween.canvasGroup = canvasGroup;
		return Push(tween);
	}

	/// <summary>Calls the action after the given seconds of game time.</summary>
	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Push(new LTDescr(LTDescr.Kind.DelayedCall, null, delayTime).SetComplete(callback));
	}

	/// <summary>Calls the action after the given seconds; cancel(gameObject) stops it.</summary>
	public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
	{
		if (gameObject == null) return null;
		return Push(new LTDescr(LTDescr.Kind.DelayedCall, gameObject, delayTime).SetComplete(callback));
	}

	/// <summary>Stops every tween of the object, without calling their onComplete.</summary>
	public static void cancel(GameObject gameObject)
	{
		if (gameObject == null) throw new NullReferenceException("LeanTween.cancel: the GameObject is null or destroyed");
		foreach (LTDescr tween in tweens.ToArray())
			if (ReferenceEquals(tween.target, gameObject)) Remove(tween);
	}

	/// <summary>True while the object has a tween, waiting out its delay or running (with no object: while any tween runs).</summary>
	public static bool isTweening(GameObject gameObject)
	{
		bool any = gameObject == null;
		foreach (LTDescr tween in tweens)
			if (tween.active && (any || ReferenceEquals(tween.target, gameObject))) return true;
		return false;
	}
}

/// <summary>The hidden component that runs the tweens every frame.</summary>
internal sealed class LeanTweenUpdater : MonoBehaviour
{
	void Update() { LeanTween.update(); }
	void OnDestroy() { LeanTween.UpdaterDestroyed(this); }
}
