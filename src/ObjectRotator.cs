/*
 * Spins this object about the z axis at rotateSpeed degrees per second.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour {
	
	public float rotateSpeed = 10f;
	
	void Update(){
		transform.Rotate(0,0,Time.deltaTime * rotateSpeed);
	}
}
