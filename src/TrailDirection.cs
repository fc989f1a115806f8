/*
 * Holds per-rail data that EventsManager reads: the direction for a spawned object and the range
 * for its random z rotation.
 */
using UnityEngine;

public class TrailDirection : MonoBehaviour{
	public Vector3 forceDirection;
	public float minAngle;
	public float maxAngle;
}
