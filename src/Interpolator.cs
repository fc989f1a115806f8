using UnityEngine;

/// <summary>
/// Runs a step each frame from start to end over duration, on a behaviour of its own that goes
/// when done. The last step reports pctg exactly 1.
/// </summary>
public class Interpolator : MonoBehaviour {
	public delegate void InterpolationStep(Vector3 value, float pctg);

	private Vector3 start;
	private Vector3 end;
	private float duration;
	private float elapsed;
	private InterpolationStep step;

	public static void Interpolate(Vector3 start, Vector3 end, float duration, InterpolationStep step) {
		Interpolator interpolator = new GameObject("Interpolator").AddComponent<Interpolator>();
		interpolator.start = start;
		interpolator.end = end;
		interpolator.duration = duration;
		interpolator.step = step;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float pctg = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		step(Vector3.Lerp(start, end, pctg), pctg);
		if (pctg == 1) {
			Destroy(gameObject);
		}
	}
}
