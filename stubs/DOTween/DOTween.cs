// Stand-in for DOTween: shake and scale tweens on a Transform, run on scaled time by one hidden runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {

	// A running tween on one transform.
	public class Tween {
		internal Transform target;
		internal float duration;
		internal float elapsed;
		internal float delay;

		// Sets the value for progress t (0..1).
		internal virtual void Apply (float t) { }
	}

	public class Tweener : Tween { }

	// Random moves around the start value, fading out, ending on it. Position or scale, x and y only.
	class ShakeTweener : Tweener {
		internal bool scale;
		internal bool snapping;
		internal Vector3 start;
		internal Vector3[] points; // offsets; first and last are zero

		internal override void Apply (float t) {
			int n = points.Length - 1;
			float s = t * n;
			int k = Math.Min ((int)s, n - 1);
			Vector3 v = start + points [k] + (points [k + 1] - points [k]) * (s - k);
			if (t >= 1f)
				v = start;
			if (scale)
				target.localScale = v;
			else {
				if (snapping)
					v = new Vector3 ((float)Math.Round (v.x), (float)Math.Round (v.y), v.z);
				target.localPosition = v;
			}
		}
	}

	// Lerps localScale to its target, from the value it finds at its first update.
	class ScaleTweener : Tweener {
		internal Vector3 from, to;
		bool started;

		internal override void Apply (float t) {
			if (!started) {
				started = true;
				from = target.localScale;
			}
			target.localScale = t >= 1f ? to : Vector3.Lerp (from, to, t);
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOShakeScale (this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90) {
			return Shake (t, true, duration, strength, vibrato, randomness, false);
		}

		public static Tweener DOShakePosition (this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false) {
			return Shake (t, false, duration, strength, vibrato, randomness, snapping);
		}

		// The tween waits this long before it starts (and takes its start value).
		public static T SetDelay<T> (this T tw, float delay) where T : Tween {
			tw.delay = delay;
			return tw;
		}

		public static Tweener DOScale (this Transform t, Vector3 endValue, float duration) {
			ScaleTweener tw = new ScaleTweener { target = t, duration = duration, to = endValue };
			DOTween.Add (tw);
			return tw;
		}

		// About vibrato points per second; each turns roughly opposite the last, by up to randomness degrees.
		static Tweener Shake (Transform t, bool scale, float duration, float strength, int vibrato, float randomness, bool snapping) {
			int n = Math.Max (2, (int)Math.Round (Math.Max (1, vibrato) * duration) + 1);
			Vector3[] points = new Vector3[n + 1];
			float angle = UnityEngine.Random.Range (0f, 360f);
			for (int k = 1; k < n; k++) {
				float r = angle * (float)Math.PI / 180f;
				float amp = strength * (1f - (float)k / n);
				points [k] = new Vector3 ((float)Math.Cos (r) * amp, (float)Math.Sin (r) * amp, 0);
				angle += 180f + UnityEngine.Random.Range (-randomness, randomness);
			}
			ShakeTweener tw = new ShakeTweener {
				target = t, duration = duration, scale = scale, snapping = snapping,
				start = scale ? t.localScale : t.localPosition, points = points
			};
			DOTween.Add (tw);
			return tw;
		}
	}

	public static class DOTween {
		static readonly List<Tween> tweens = new List<Tween> ();
		static DOTweenRunner runner;

		// Host: drop every tween and forget the runner.
		public static void ResetStandIn () {
			tweens.Clear ();
			runner = null;
		}

		internal static void Add (Tween tw) {
			if (tw.target == null)
				return;
			tweens.Add (tw);
			if (runner == null)
				runner = new GameObject ("[DOTween]").AddComponent<DOTweenRunner> ();
		}

		// Advances every tween; a tween whose transform is gone is dropped.
		internal static void Step (float dt) {
			foreach (Tween tw in tweens.ToArray ()) {
				if (tw.target == null) {
					tweens.Remove (tw);
					continue;
				}
				tw.elapsed += dt;
				if (tw.elapsed < tw.delay)
					continue;
				float t = tw.duration <= 0 ? 1f : Math.Min (1f, (tw.elapsed - tw.delay) / tw.duration);
				tw.Apply (t);
				if (t >= 1f)
					tweens.Remove (tw);
			}
		}
	}

	// The hidden runner: its Update drives all tweens.
	class DOTweenRunner : MonoBehaviour {
		void Update () {
			DOTween.Step (Time.deltaTime);
		}
	}
}
