// Stand-in for LeanTween's LTDescr: one running tween and its chained setters (setEase, setDelay,
// setLoopClamp, setLoopPingPong, setOnComplete, setOnUpdate). The tween waits out its delay, then
// takes its start value from the target, and each frame puts the eased value on the target
// (position, local position, scale, rotation, CanvasGroup alpha) or hands it to onUpdate.
// With LeanTweenType.punch the end value given is the size of the shake around the start value,
// and the tween comes back to the start value.
using System;
using UnityEngine;

public class LTDescr
{
	internal enum Kind { Value, ValueColor, Move, MoveY, MoveLocal, MoveLocalX, MoveLocalY, Scale, ScaleY, RotateY, RotateLocal, AlphaCanvas, DelayedCall }
	enum Loop { None, Clamp, PingPong }

	const float Epsilon = 1e-5f;

	internal readonly Kind kind;
	internal readonly GameObject target;
	internal readonly bool hasTarget;
	internal CanvasGroup canvasGroup;
	internal int createdFrame;
	internal bool active = true;

	readonly float time;
	float delayLeft;
	float passed;
	bool started;
	bool forward = true;
	Loop loop;
	LeanTweenType ease = LeanTweenType.linear;

	Vector3 from, to, diff;
	Color fromColor, toColor;

	Action onComplete;
	Action<float> onUpdateFloat;
	Action<Color> onUpdateColor;
	Action<Vector3> onUpdateVector3;

	internal LTDescr(Kind kind, GameObject target, float time)
	{
		this.kind = kind;
		this.target = target;
		hasTarget = !ReferenceEquals(target, null);
		this.time = time;
	}

	internal LTDescr SetFrom(Vector3 v) { from = v; return this; }
	internal LTDescr SetTo(Vector3 v) { to = v; return this; }
	internal LTDescr SetColors(Color a, Color b) { fromColor = a; toColor = b; return this; }
	internal LTDescr SetComplete(Action a) { onComplete = a; return this; }

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setDelay(float delay) { delayLeft = delay; return this; }
	/// <summary>Starts over from the beginning each time the end is reached, for ever.</summary>
	public LTDescr setLoopClamp() { loop = Loop.Clamp; return this; }
	/// <summary>Goes to the end and back again, for ever.</summary>
	public LTDescr setLoopPingPong() { loop = Loop.PingPong; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
	public LTDescr setOnUpdate(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
	public LTDescr setOnUpdate(Action<Vector3> onUpdate) { onUpdateVector3 = onUpdate; return this; }

	internal Action OnComplete { get { return onComplete; } }

	/// <summary>True when the object tweened is gone (destroyed), so the tween is dropped.</summary>
	internal bool TargetGone
	{
		get
		{
			if (hasTarget && target == null) return true;
			return kind == Kind.AlphaCanvas && canvasGroup == null;
		}
	}

	/// <summary>Moves the tween on by dt seconds; true when it has reached its end.</summary>
	internal bool Advance(float dt)
	{
		if (!started)
		{
			delayLeft -= dt;
			if (delayLeft > Epsilon) return false;
			dt = delayLeft < 0f ? -delayLeft : 0f;
			Begin();
		}
		if (time <= 0f)
		{
			Apply(1f);
			return loop == Loop.None;
		}
		passed += dt;
		if (passed >= time - Epsilon)
		{
			if (loop == Loop.None)
			{
				Apply(forward ? 1f : 0f);
				return true;
			}
			passed -= time;
			if (passed < 0f) passed = 0f;
			if (passed > time) passed %= time;
			if (loop == Loop.PingPong) forward = !forward;
		}
		float r = passed / time;
		Apply(forward ? r : 1f - r);
		return false;
	}

	void Begin()
	{
		started = true;
		Transform t = hasTarget ? target.transform : null;
		switch (kind)
		{
			case Kind.Move: from = t.position; break;
			case Kind.MoveY: from = new Vector3(t.position.y, 0f, 0f); break;
			case Kind.MoveLocal: from = t.localPosition; break;
			case Kind.MoveLocalX: from = new Vector3(t.localPosition.x, 0f, 0f); break;
			case Kind.MoveLocalY: from = new Vector3(t.localPosition.y, 0f, 0f); break;
			case Kind.Scale: from = t.localScale; break;
			case Kind.ScaleY: from = new Vector3(t.localScale.y, 0f, 0f); break;
			case Kind.RotateY:
				from = new Vector3(t.eulerAngles.y, 0f, 0f);
				to = new Vector3(ClosestAngle(from.x, to.x), 0f, 0f);
				break;
			case Kind.RotateLocal:
				from = t.localEulerAngles;
				to = new Vector3(ClosestAngle(from.x, to.x), ClosestAngle(from.y, to.y), ClosestAngle(from.z, to.z));
				break;
			case Kind.AlphaCanvas: from = new Vector3(canvasGroup.alpha, 0f, 0f); break;
		}
		// With punch the given end value is the size of the shake, not a place to arrive at.
		diff = ease == LeanTweenType.punch ? to : to - from;
	}

	/// <summary>The end angle turned by at most half a turn from the start angle.</summary>
	static float ClosestAngle(float fromAngle, float toAngle)
	{
		float d = (toAngle - fromAngle) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return fromAngle + d;
	}

	void Apply(float ratio)
	{
		if (kind == Kind.DelayedCall) return;
		float e = LeanTweenEase.Evaluate(ease, ratio);
		if (kind == Kind.ValueColor)
		{
			Color d = ease == LeanTweenType.punch ? toColor : new Color(toColor.r - fromColor.r, toColor.g - fromColor.g, toColor.b - fromColor.b, toColor.a - fromColor.a);
			Color c = new Color(fromColor.r + d.r * e, fromColor.g + d.g * e, fromColor.b + d.b * e, fromColor.a + d.a * e);
			if (onUpdateColor != null) onUpdateColor(c);
			return;
		}
		Vector3 v = from + diff * e;
		Transform t = hasTarget ? target.transform : null;
		switch (kind)
		{
			case Kind.Move: t.position = v; break;
			case Kind.MoveY: { Vector3 p = t.position; t.position = new Vector3(p.x, v.x, p.z); break; }
			case Kind.MoveLocal: t.localPosition = v; break;
			case Kind.MoveLocalX: { Vector3 p = t.localPosition; t.localPosition = new Vector3(v.x, p.y, p.z); break; }
			case Kind.MoveLocalY: { Vector3 p = t.localPosition; t.localPosition = new Vector3(p.x, v.x, p.z); break; }
			case Kind.Scale: t.localScale = v; break;
			case Kind.ScaleY: { Vector3 s = t.localScale; t.localScale = new Vector3(s.x, v.x, s.z); break; }
			case Kind.RotateY: { Vector3 a = t.eulerAngles; t.eulerAngles = new Vector3(a.x, v.x, a.z); break; }
			case Kind.RotateLocal: t.localEulerAngles = v; break;
			case Kind.AlphaCanvas: canvasGroup.alpha = v.x; break;
		}
		switch (kind)
		{
			case Kind.Move:
			case Kind.MoveLocal:
			case Kind.Scale:
			case Kind.RotateLocal:
				if (onUpdateVector3 != null) onUpdateVector3(v);
				break;
			default:
				if (onUpdateFloat != null) onUpdateFloat(v.x);
				break;
		}
	}
}
