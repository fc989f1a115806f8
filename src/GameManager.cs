/*
 * Holds the global game speed, which grows each frame at a rate that halves at 1200 and again at
 * 1400. ResetGameSpeed restores the value read in Awake.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public static GameManager instance;

	public float currentGameSpeed = 500f;
	private float startGameSpeed;

	public float minMeteorSpeed = 500f;
	public float maxMeteorSpeed = 500f;

	public float money;

	void Awake(){
		instance = this;
		startGameSpeed = currentGameSpeed;
	}

	public void ResetGameSpeed(){
		currentGameSpeed = startGameSpeed;
	}

	void Update(){
		if(currentGameSpeed < 1200){
			currentGameSpeed += Time.deltaTime/4;
		}else if (currentGameSpeed < 1400) {
			currentGameSpeed+= Time.deltaTime/8;
		}else {
			currentGameSpeed+= Time.deltaTime/16;
		}
		
	}
}
