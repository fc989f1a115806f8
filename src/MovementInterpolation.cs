using UnityEngine;

/// <summary>
/// Moves an object from where it is to destination over duration.
/// </summary>
public static class MovementInterpolation {
	public static void Apply(GameObject gameObject, Vector3 destination, float duration) {
		Interpolator.Interpolate(gameObject.transform.position, destination, duration, (position, pctg) => gameObject.transform.position = position);
	}
}
