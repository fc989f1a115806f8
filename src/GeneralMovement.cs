/*
 * Moves the object left each frame by the shared game speed times the frame time.
 */
using UnityEngine;

public class GeneralMovement : MonoBehaviour {

	void Update () {
		this.transform.Translate(-Time.deltaTime*GameManager.instance.currentGameSpeed, 0, 0);
	}
}
