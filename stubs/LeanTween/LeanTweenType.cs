// Stand-in for LeanTween's LeanTweenType (the ease names the game picks) and the easing curves
// behind them: Robert Penner's equations on a 0..1 ratio, and a punch curve (a damped shake that
// starts and ends at 0, peaking at 1 early on) for LeanTweenType.punch.
using System;

public enum LeanTweenType
{
	linear,
	easeInQuad,
	easeOutQuad,
	easeInOutQuad,
	easeInQuart,
	easeInExpo,
	easeOutExpo,
	easeOutBack,
	easeOutElastic,
	easeInOutElastic,
	punch
}

internal static class LeanTweenEase
{
	const float TwoPi = (float)(Math.PI * 2.0);

	// sin(4*pi*t) * e^(-5t) has its largest value near t = 0.095; dividing by it makes the peak 1.
	static readonly float punchScale = 1f / PunchRaw(PunchPeak());

	static float PunchRaw(float t) { return (float)(Math.Sin(4.0 * Math.PI * t) * Math.Exp(-5.0 * t)); }
	static float PunchPeak() { return (float)(Math.Atan(4.0 * Math.PI / 5.0) / (4.0 * Math.PI)); }

	/// <summary>The eased progress for a ratio t in 0..1. Punch gives an offset (0 at both ends)
	/// that the tween multiplies by its amount instead of a progress from start to end.</summary>
	internal static float Evaluate(LeanTweenType type, float t)
	{
		switch (type)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return -t * (t - 2f);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case LeanTweenType.easeInQuart: return t * t * t * t;
			case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1.0));
			case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
			case LeanTweenType.easeOutBack:
			{
				const float s = 1.70158f;
				float u = t - 1f;
				return u * u * ((s + 1f) * u + s) + 1f;
			}
			case LeanTweenType.easeOutElastic:
			{
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				const float p = 0.3f;
				return (float)(Math.Pow(2.0, -10.0 * t) * Math.Sin((t - p / 4f) * TwoPi / p)) + 1f;
			}
			case LeanTweenType.easeInOutElastic:
			{
				if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
				const float p = 0.45f;
				float s = p / 4f;
				float u = t * 2f - 1f;
				if (u < 0f) return (float)(-0.5 * Math.Pow(2.0, 10.0 * u) * Math.Sin((u - s) * TwoPi / p));
				return (float)(0.5 * Math.Pow(2.0, -10.0 * u) * Math.Sin((u - s) * TwoPi / p)) + 1f;
			}
			case LeanTweenType.punch:
				if (t <= 0f || t >= 1f) return 0f;
				return PunchRaw(t) * punchScale;
			default: return t;
		}
	}
}
