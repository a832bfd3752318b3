// Replacement of the LeanTween plug-in, written from the game's calls: one tween and its chainable settings.
using System;
using UnityEngine;

public class LTDescr {

	public int id;
	internal GameObject gameObject;
	internal float time;
	internal Action start;			// takes the start value when the tween starts, after its delay
	internal Action<float> apply;	// sets the value at an eased ratio: 0 is the start value, 1 the end value
	internal bool orientToPath2d;
	private LeanTweenType ease;
	private float delay;
	private float passed;
	private int plays = 1;			// plays left; below 0 for ever
	private bool pingPong;
	private bool backwards;
	private bool started;
	private Action onComplete;
	private Action<object> onCompleteObject;
	private object onCompleteParam;

	public LTDescr setEase (LeanTweenType ease) {
		this.ease = ease;
		return this;
	}

	public LTDescr setDelay (float delay) {
		this.delay = delay;
		return this;
	}

	// The number of plays in all, -1 for ever; each play starts again from the start value.
	public LTDescr setRepeat (int repeat) {
		plays = repeat;
		return this;
	}

	public LTDescr setLoopPingPong () {
		pingPong = true;
		return this;
	}

	public LTDescr setOnComplete (Action onComplete) {
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setOnComplete (Action<object> onComplete) {
		onCompleteObject = onComplete;
		return this;
	}

	public LTDescr setOnCompleteParam (object param) {
		onCompleteParam = param;
		return this;
	}

	public LTDescr setOrientToPath2d (bool orient) {
		orientToPath2d = orient;
		return this;
	}

	// Advances the tween by deltaTime; true once its last play has ended, with the end value set.
	internal bool update (float deltaTime) {
		if (delay > 0f) {
			delay -= deltaTime;
			if (delay > 0f) return false;
			deltaTime = -delay;
		}
		if (!started) {
			started = true;
			if (start != null) start();
		}
		passed += deltaTime;
		if (passed >= time) {
			if (!pingPong && plays >= 0 && --plays <= 0) {
				apply(eased(1f));
				return true;
			}
			passed = time > 0f ? passed - time : 0f;
			if (pingPong) backwards = !backwards;
		}
		float ratio = time > 0f ? Mathf.Min(passed / time, 1f) : 1f;
		apply(eased(backwards ? 1f - ratio : ratio));
		return false;
	}

	internal void complete () {
		if (onComplete != null) onComplete();
		if (onCompleteObject != null) onCompleteObject(onCompleteParam);
	}

	private float eased (float t) {
		switch (ease) {
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return t * (2f - t);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case LeanTweenType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
			case LeanTweenType.easeOutBack: t -= 1f; return 1f + t * t * (2.70158f * t + 1.70158f);
			case LeanTweenType.punch: return t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI);	// out to the end value and back
			default: return t;
		}
	}
}
