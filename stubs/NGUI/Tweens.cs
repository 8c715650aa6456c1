// Stand-in for the NGUI UI kit: TweenPosition and TweenColor (UITweener-like), on scaled time.
using System;
using UnityEngine;

// Moves localPosition from -> to over duration, after delay, from the time it starts. Disables itself at the end.
public class TweenPosition : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	public float delay;
	float elapsed;

	void Start () {
		transform.localPosition = from;
	}

	void Update () {
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float t = duration <= 0 ? 1f : Math.Min (1f, (elapsed - delay) / duration);
		transform.localPosition = Vector3.Lerp (from, to, t);
		if (t >= 1f)
			enabled = false;
	}
}

// While enabled, ping-pongs the colour of the UIWidget on this object (else its SpriteRenderer) between from and to.
public class TweenColor : MonoBehaviour {
	public Color from = Color.white;
	public Color to = Color.white;
	public float duration = 1f;
	float elapsed;

	void Update () {
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1f : (elapsed / duration) % 2f;
		float t = p <= 1f ? p : 2f - p;
		Color c = Color.Lerp (from, to, t);
		UIWidget w = GetComponent<UIWidget> ();
		if (w != null) {
			w.color = c;
			return;
		}
		SpriteRenderer sr = GetComponent<SpriteRenderer> ();
		if (sr != null)
			sr.color = c;
	}
}
