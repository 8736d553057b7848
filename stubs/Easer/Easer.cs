// Stand-in for the Easer asset: eases vectors and colours along the Penner curves the EaserEase enum documents.
using UnityEngine;

public static class Easer
{
	private const float BACK = 1.70158f;
	private const float BACK_SOFT = BACK * 0.5f;
	private const float TWO_PI = 2f * Mathf.PI;

	public static Vector3 EaseVector3(EaserEase ease, Vector3 from, Vector3 to, float t)
	{
		float e = curve(ease, t);
		return new Vector3(from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
	}

	public static Color EaseColor(EaserEase ease, Color from, Color to, float t)
	{
		float e = curve(ease, t);
		return new Color(from.r + (to.r - from.r) * e, from.g + (to.g - from.g) * e, from.b + (to.b - from.b) * e, from.a + (to.a - from.a) * e);
	}

	// The curve's value at t (0 to 1): 0 at the start, 1 at the end.
	private static float curve(EaserEase ease, float t)
	{
		switch (ease)
		{
			case EaserEase.InSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
			case EaserEase.OutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
			case EaserEase.InOutSine: return 0.5f * (1f - Mathf.Cos(t * Mathf.PI));
			case EaserEase.InBack: return inBack(t, BACK);
			case EaserEase.OutBack: return 1f - inBack(1f - t, BACK);
			case EaserEase.InOutBack: return inOut(t, x => inBack(x, BACK * 1.525f));
			case EaserEase.InBackSoft: return inBack(t, BACK_SOFT);
			case EaserEase.OutBackSoft: return 1f - inBack(1f - t, BACK_SOFT);
			case EaserEase.InCubic: return t * t * t;
			case EaserEase.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case EaserEase.InOutCubic: return inOut(t, x => x * x * x);
			case EaserEase.InElastic: return inElastic(t, 0.3f);
			case EaserEase.OutElastic: return 1f - inElastic(1f - t, 0.3f);
			case EaserEase.InOutElastic: return inOut(t, x => inElastic(x, 0.45f));
			case EaserEase.InBounce: return 1f - outBounce(1f - t);
			case EaserEase.OutBounce: return outBounce(t);
			case EaserEase.InOutBounce: return inOut(t, x => 1f - outBounce(1f - x));
		}
		return t;
	}

	// The first half runs the in-curve, the second half its mirror.
	private static float inOut(float t, System.Func<float, float> inCurve)
	{
		return t < 0.5f ? 0.5f * inCurve(2f * t) : 1f - 0.5f * inCurve(2f - 2f * t);
	}

	private static float inBack(float t, float s)
	{
		return t * t * ((s + 1f) * t - s);
	}

	private static float inElastic(float t, float period)
	{
		if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
		t -= 1f;
		return -Mathf.Pow(2f, 10f * t) * Mathf.Sin((t - period * 0.25f) * TWO_PI / period);
	}

	private static float outBounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
