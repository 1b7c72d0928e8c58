// Stands in for NGUI 3's tweens: UITweener and TweenScale/Position/Color/Rotation, run on unscaled time.
using System;
using UnityEngine;

/// <summary>
/// This stub lacks NGUI's delay, onFinished delegates, Play, PlayForward and PlayReverse. A tween
/// starts over only through Begin or ResetToBeginning, and a finished Once tween just disables
/// itself.
/// </summary>
public abstract class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }
	public Method method;
	public Style style;
	public float duration = 1f;
	float mFactor, mLast = -1f, mDir = 1f;

	protected void Update() {
		float t = Time.realtimeSinceStartup;
		if (mLast < 0f) mLast = t;
		mFactor += duration > 0f ? mDir * (t - mLast) / duration : 2f;
		mLast = t;
		if (style == Style.Loop && mFactor > 1f) mFactor -= (int)mFactor;
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) { mDir = -mDir; mFactor = mFactor > 1f ? 2f - mFactor : -mFactor; }
		if (style == Style.Once && mFactor >= 1f) { Sample(1f); enabled = false; }
		else Sample(mFactor);
	}

	public void ResetToBeginning() {
		mFactor = 0f;
		mDir = 1f;
		mLast = Time.realtimeSinceStartup;
		Sample(0f);
	}

	void Sample(float f) {
		float v = f < 0f ? 0f : f > 1f ? 1f : f, h = (float)Math.PI / 2f;
		switch (method) {
			case Method.EaseIn: v = 1f - (float)Math.Sin(h * (1f - v)); break;
			case Method.EaseOut: v = (float)Math.Sin(h * v); break;
			case Method.EaseInOut: v -= (float)Math.Sin(v * 4f * h) / (4f * h); break;
			case Method.BounceIn: v = Bounce(v); break;
			case Method.BounceOut: v = 1f - Bounce(1f - v); break;
		}
		OnUpdate(v);
	}

	static float Bounce(float v) {
		if (v < 0.363636f) return 7.5685f * v * v;
		if (v < 0.727272f) { v -= 0.545454f; return 7.5625f * v * v + 0.75f; }
		if (v < 0.90909f) { v -= 0.818181f; return 7.5625f * v * v + 0.9375f; }
		v -= 0.9545454f;
		return 7.5625f * v * v + 0.984375f;
	}

	protected abstract void OnUpdate(float f);

	protected static float Lerp(float a, float b, float f) { return a + (b - a) * f; }

	// Adds or reuses the tween and restarts it once forward; a zero duration jumps to the end.
	protected static T Begin<T>(GameObject go, float duration, Action<T> set) where T : UITweener {
		T c = go.GetComponent<T>();
		if (c == null) c = go.AddComponent<T>();
		c.duration = duration;
		c.style = Style.Once;
		set(c);
		c.mFactor = 0f;
		c.mDir = 1f;
		c.mLast = Time.realtimeSinceStartup;
		c.enabled = duration > 0f;
		if (duration <= 0f) c.Sample(1f);
		return c;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		return Begin<TweenScale>(go, duration, c => { c.from = c.value; c.to = scale; });
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }
	protected override void OnUpdate(float f) { value = from * (1f - f) + to * f; }
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		return Begin<TweenPosition>(go, duration, c => { c.from = c.value; c.to = pos; });
	}
}

public class TweenRotation : UITweener {
	public Vector3 from, to;
	public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }
	protected override void OnUpdate(float f) { value = Quaternion.Euler(Lerp(from.x, to.x, f), Lerp(from.y, to.y, f), Lerp(from.z, to.z, f)); }
	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot) {
		return Begin<TweenRotation>(go, duration, c => { c.from = c.value.eulerAngles; c.to = rot.eulerAngles; });
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	/// <summary>
	/// Only a UIWidget's color is driven here; NGUI's TweenColor also tweens a Light or a
	/// renderer's material when there is no widget.
	/// </summary>
	public Color value { get { return GetComponent<UIWidget>().color; } set { GetComponent<UIWidget>().color = value; } }
	protected override void OnUpdate(float f) { value = new Color(Lerp(from.r, to.r, f), Lerp(from.g, to.g, f), Lerp(from.b, to.b, f), Lerp(from.a, to.a, f)); }
	public static TweenColor Begin(GameObject go, float duration, Color color) {
		return Begin<TweenColor>(go, duration, c => { c.from = c.value; c.to = color; });
	}
}
