/*
 * On Start, if performAnimation is set, records the object's position, jumps it to
 * offscreenPosition and lets MovementInterpolation bring it back over duration seconds.
 */
using UnityEngine;

public class FadeInHud : MonoBehaviour {
	public Transform offscreenPosition;

	public bool performAnimation = true;
	public float duration = 1;

	private Vector3 destPosition;

	void Start () {
		if(performAnimation){
			this.StartFadeIn();
		}
	}
	
	public void StartFadeIn() {
        this.destPosition = transform.position;
		transform.position = offscreenPosition.position;
		MovementInterpolation.Apply(gameObject, destPosition, duration);
	}
}
