/*
 * Keeps one instance and, on Start, constructs a PlayerDataReceiver, whose base constructor
 * requests the player data.
 */
using UnityEngine;

internal class UnityDataRequester : MonoBehaviour {
	static UnityDataRequester instance;
	
	void Awake() {
		if (instance) {
			Destroy(gameObject);
			return;
		}
		instance = this;
	}

	void Start() {
		new PlayerDataReceiver();
	}
}
