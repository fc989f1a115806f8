/*
 * Keeps the first instance alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;

class BrivalixMinigameBG : MonoBehaviour {
	static BrivalixMinigameBG instance;

	void Awake() {
		if (instance) {
			Destroy(gameObject);
			return;
		}
		
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
