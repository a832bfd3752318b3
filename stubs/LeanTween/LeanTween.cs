// Replacement of the LeanTween plug-in, written from the game's calls: tweens of positions, scale,
// rotation and values, advanced in scaled time by the Update of the "~LeanTween" object.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType {notUsed, linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine, easeOutBack, punch};

public class LeanTween : MonoBehaviour {

	private static LeanTween instance;
	private static List<LTDescr> tweens = new List<LTDescr>();
	private static int lastId;

	// A tween that ends is removed before its onComplete runs, so onComplete may start new tweens.
	void Update () {
		float deltaTime = Time.deltaTime;
		foreach (LTDescr tween in tweens.ToArray()) {
			if (!tweens.Contains(tween)) continue;		// cancelled meanwhile
			if (tween.gameObject == null) {
				tweens.Remove(tween);
			} else if (tween.update(deltaTime)) {
				tweens.Remove(tween);
				tween.complete();
			}
		}
	}

	public static LTDescr move (GameObject gameObject, Vector3 to, float time) {
		Transform trans = gameObject.transform;
		Vector3 from = Vector3.zero;
		return add(gameObject, time, () => from = trans.position, r => trans.position = from * (1f - r) + to * r);
	}

	// The localPosition stands in for the anchored position.
	public static LTDescr move (RectTransform rectTransform, Vector3 to, float time) {
		return moveLocal(rectTransform, to, time);
	}

	public static LTDescr moveLocal (GameObject gameObject, Vector3 to, float time) {
		return moveLocal(gameObject.transform, to, time);
	}

	private static LTDescr moveLocal (Transform trans, Vector3 to, float time) {
		Vector3 from = Vector3.zero;
		return add(trans.gameObject, time, () => from = trans.localPosition, r => trans.localPosition = from * (1f - r) + to * r);
	}

	public static LTDescr moveY (GameObject gameObject, float to, float time) {
		Transform trans = gameObject.transform;
		float from = 0f;
		return add(gameObject, time, () => from = trans.position.y, r => {
			Vector3 position = trans.position;
			position.y = from * (1f - r) + to * r;
			trans.position = position;
		});
	}

	public static LTDescr scaleX (GameObject gameObject, float to, float time) {
		Transform trans = gameObject.transform;
		float from = 0f;
		return add(gameObject, time, () => from = trans.localScale.x, r => {
			Vector3 scale = trans.localScale;
			scale.x = from * (1f - r) + to * r;
			trans.localScale = scale;
		});
	}

	public static LTDescr rotateLocal (GameObject gameObject, Vector3 to, float time) {
		Transform trans = gameObject.transform;
		Vector3 from = Vector3.zero;
		return add(gameObject, time, () => from = trans.localEulerAngles, r => trans.localEulerAngles = from * (1f - r) + to * r);
	}

	public static LTDescr value (GameObject gameObject, Action<float> onUpdate, float from, float to, float time) {
		return add(gameObject, time, null, r => onUpdate(from * (1f - r) + to * r));
	}

	public static LTDescr value (GameObject gameObject, Action<Color> onUpdate, Color from, Color to, float time) {
		return add(gameObject, time, null, r => onUpdate(r <= 0f ? from : r >= 1f ? to : Color.Lerp(from, to, r)));
	}

	// Travels a Catmull-Rom curve through every point of path, at a speed kept roughly constant
	// by giving each segment a share of the time by its length.
	public static LTDescr moveSpline (GameObject gameObject, Vector3[] path, float time) {
		Transform trans = gameObject.transform;
		Vector3[] p = path != null && path.Length > 0 ? (Vector3[])path.Clone() : new Vector3[] {trans.position};
		float[] at = new float[p.Length];		// distance along the path to each point
		for (int i = 1; i < p.Length; i++) {
			at[i] = at[i - 1] + (p[i] - p[i - 1]).magnitude;
		}
		LTDescr tween = null;
		tween = add(gameObject, time, null, r => {
			trans.position = pointOnSpline(p, at, r);
			if (tween.orientToPath2d) {
				Vector3 direction = pointOnSpline(p, at, r + 0.001f) - pointOnSpline(p, at, r - 0.001f);
				if (direction.x != 0f || direction.y != 0f) {
					Vector3 angles = trans.eulerAngles;
					angles.z = Mathf.Atan2(-direction.x, direction.y) * Mathf.Rad2Deg;	// local up along the travel
					trans.eulerAngles = angles;
				}
			}
		});
		return tween;
	}

	public static void cancel (GameObject gameObject) {
		tweens.RemoveAll(tween => ReferenceEquals(tween.gameObject, gameObject));
	}

	public static void cancel (GameObject gameObject, int id) {
		tweens.RemoveAll(tween => tween.id == id && ReferenceEquals(tween.gameObject, gameObject));
	}

	public static bool isTweening (GameObject gameObject) {
		return instance != null && tweens.Exists(tween => ReferenceEquals(tween.gameObject, gameObject));
	}

	// A destroyed "~LeanTween" object (an engine reset) is made again, without the old tweens.
	private static LTDescr add (GameObject gameObject, float time, Action start, Action<float> apply) {
		if (instance == null) {
			instance = new GameObject("~LeanTween").AddComponent<LeanTween>();
			tweens.Clear();
		}
		LTDescr tween = new LTDescr {id = ++lastId, gameObject = gameObject, time = time, start = start, apply = apply};
		tweens.Add(tween);
		return tween;
	}

	// The point at ratio r of the way along the curve; at holds each point's distance from the first.
	private static Vector3 pointOnSpline (Vector3[] p, float[] at, float r) {
		int last = p.Length - 1;
		if (last == 0) return p[0];
		float distance = Mathf.Clamp01(r) * at[last];
		int i = 0;
		while (i < last - 1 && at[i + 1] < distance) i++;
		float t = at[i + 1] > at[i] ? (distance - at[i]) / (at[i + 1] - at[i]) : 0f;
		Vector3 a = p[i > 0 ? i - 1 : 0], b = p[i], c = p[i + 1], d = p[i + 2 <= last ? i + 2 : last];
		return 0.5f * (2f * b + (c - a) * t + (2f * a - 5f * b + 4f * c - d) * (t * t) + (3f * b - a - 3f * c + d) * (t * t * t));
	}
}
