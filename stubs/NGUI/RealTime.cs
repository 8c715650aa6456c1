// Stand-in for the NGUI UI kit: RealTime, frame time that ignores Time.timeScale.
using UnityEngine;

public static class RealTime {
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
