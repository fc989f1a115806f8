/*
 * Wakes every Rigidbody on this object and its children each frame, so physics never lets them
 * sleep.
 */
using UnityEngine;

public class SleeplessRigidbody : MonoBehaviour {
	
	void Update(){
		foreach(Rigidbody child in GetComponentsInChildren<Rigidbody>()){
			child.WakeUp();
		}
	}
	
}
