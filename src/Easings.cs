/*
 * Turns elapsed time into an eased value: the float Apply maps time to progress 0..1, bends it by
 * the curve and interpolates, and the Vector3 Apply reuses it as a factor.
 */
using UnityEngine;

public enum EaseFunc
{
	Linear,
	CubicEaseIn,
	SineEaseOut,
	SineEaseInOut
}

public static class Easings
{
	/// <summary>
	/// The value from..to at time t of duration, t clamped to 0..duration.
	/// </summary>
	public static float Apply(float from, float to, float t, float duration, EaseFunc f = EaseFunc.Linear)
	{
		// Zero duration gives p 1, the end value; t 0.5 of 1 gives cubic 0.125.
		float p = (duration > 0) ? Mathf.Clamp(t, 0, duration) / duration : 1;
		switch (f)
		{
		case EaseFunc.CubicEaseIn:
			p = p * p * p;
			break;
		case EaseFunc.SineEaseOut:
			p = Mathf.Sin(p * Mathf.PI / 2);
			break;
		case EaseFunc.SineEaseInOut:
			p = (1 - Mathf.Cos(p * Mathf.PI)) / 2;
			break;
		}
		return from + (to - from) * p;
	}

	public static Vector3 Apply(Vector3 from, Vector3 to, float t, float duration, EaseFunc f = EaseFunc.Linear)
	{
		return from + (to - from) * Apply(0, 1, t, duration, f);
	}
}
