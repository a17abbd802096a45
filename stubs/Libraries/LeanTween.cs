// Stand-in for the LeanTween tweening library: a small working replacement. A hidden LeanTween
// object's Update moves every tween a frame, in scaled or unscaled time, along the named ease curve.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only eleven ease types exist here. The library has many more, such as easeInBack and
/// easeInOutElastic, so any other name does not compile against this stub.
/// </summary>
public enum LeanTweenType
{
	linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeOutQuart, easeOutExpo,
	easeOutBack, easeOutElastic, easeSpring
}

/// <summary>
/// Only five chainable setters exist here. The library's descriptor has many more, such as
/// setLoopPingPong and setRepeat.
/// </summary>
public class LTDescr
{
	internal GameObject target;
	internal float time, delay, passed;
	internal bool ignoreTimeScale;
	internal LeanTweenType ease = LeanTweenType.linear;
	/// <summary>Takes the start value when the tween begins, after its delay, and returns what sets each eased step.</summary>
	internal Func<Action<float>> begin;
	internal Action<float> apply;
	internal Action onComplete;
	internal Action<float> onUpdate;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
	public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }
}

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween runner;

	static LTDescr Add(GameObject target, float time, Func<LTDescr, Action<float>> begin)
	{
		if (runner == null)
		{
			tweens.Clear();
			var go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<LeanTween>();
		}
		var tween = new LTDescr { target = target, time = time };
		tween.begin = () => begin(tween);
		tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (LTDescr tween in tweens.ToArray())
		{
			if (!tweens.Contains(tween))
				continue;
			if (!tween.target)
			{
				tweens.Remove(tween);
				continue;
			}
			float dt = tween.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
			if (tween.delay > 0)
			{
				tween.delay -= dt;
				continue;
			}
			if (tween.apply == null)
				tween.apply = tween.begin();
			tween.passed += dt;
			float ratio = tween.time > 0 ? Mathf.Clamp01(tween.passed / tween.time) : 1f;
			tween.apply(Ease(tween.ease, ratio));
			if (ratio >= 1f)
			{
				tweens.Remove(tween);
				tween.onComplete?.Invoke();
			}
		}
	}

	/// <summary>The standard curves, from 0 at t = 0 to 1 at t = 1.</summary>
	internal static float Ease(LeanTweenType ease, float t)
	{
		switch (ease)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return 1 - (1 - t) * (1 - t);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
			case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
			case LeanTweenType.easeOutQuart: return 1 - Mathf.Pow(1 - t, 4);
			case LeanTweenType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case LeanTweenType.easeOutBack: return 1 + 2.70158f * Mathf.Pow(t - 1, 3) + 1.70158f * Mathf.Pow(t - 1, 2);
			case LeanTweenType.easeOutElastic:
				return t <= 0 ? 0 : t >= 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * 2 * Mathf.PI / 3) + 1;
			case LeanTweenType.easeSpring:
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1 - t, 2.2f) + t) * (1 + 1.2f * (1 - t));
			default: return t;
		}
	}

	/// <summary>Drops the object's tweens without completing them.</summary>
	public static void cancel(GameObject gameObject)
	{
		tweens.RemoveAll(t => t.target == gameObject);
	}

	public static LTDescr move(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, d => { Vector3 from = t.position; return e => t.position = Vector3.LerpUnclamped(from, to, e); });
	}

	public static LTDescr move(RectTransform rectTransform, Vector3 to, float time)
	{
		return Add(rectTransform.gameObject, time, d => { Vector2 from = rectTransform.anchoredPosition; return e => rectTransform.anchoredPosition = Vector2.LerpUnclamped(from, to, e); });
	}

	public static LTDescr moveZ(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, d => { float from = t.position.z; return e => t.position.z = from + (to - from) * e; });
	}

	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, d => { Vector3 from = t.localScale; return e => t.localScale = Vector3.LerpUnclamped(from, to, e); });
	}

	public static LTDescr scaleY(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, d => { float from = t.localScale.y; return e => t.localScale.y = from + (to - from) * e; });
	}

	public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, d => { Vector3 from = t.rotation.eulerAngles; return e => t.rotation = Quaternion.Euler(Vector3.LerpUnclamped(from, to, e)); });
	}

	public static LTDescr rotateZ(GameObject gameObject, float to, float time)
	{
		Transform t = gameObject.transform;
		return Add(gameObject, time, d =>
		{
			Vector3 from = t.rotation.eulerAngles;
			return e => t.rotation = Quaternion.Euler(from.x, from.y, from.z + (to - from.z) * e);
		});
	}

	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		return Add(gameObject, time, d => e => d.onUpdate?.Invoke(from + (to - from) * e));
	}

	/// <summary>The alpha of the object's SpriteRenderer.</summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		SpriteRenderer sr = gameObject.GetComponent<SpriteRenderer>();
		return Add(gameObject, time, d =>
		{
			float from = sr.color.a;
			return e => { Color c = sr.color; c.a = from + (to - from) * e; sr.color = c; };
		});
	}
}
