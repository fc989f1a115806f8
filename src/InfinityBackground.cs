/*
 * Scrolls two background pieces left at the shared game speed. When either piece reaches
 * EndScreenPos, it is destroyed and a random prefab from availableScenarios takes its place, so
 * the two keep leapfrogging each other.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfinityBackground : MonoBehaviour {

	public List<GameObject> availableScenarios;
	public Transform EndScreenPos;
	public Transform StartScreenPos;

	public GameObject currentBg1;
	public GameObject currentBg2;

	public static InfinityBackground instance;

	void Awake(){
		InfinityBackground.instance = this;
	}

	void Update () {
		this.currentBg1.transform.Translate(-Time.deltaTime*GameManager.instance.currentGameSpeed,0,0);	
		this.currentBg2.transform.Translate(-Time.deltaTime*GameManager.instance.currentGameSpeed,0,0);	

		if(this.currentBg1.transform.position.x <= EndScreenPos.position.x){
			Destroy(this.currentBg1);
			this.currentBg1 = Instantiate(availableScenarios[Random.Range(0,availableScenarios.Count)]) as GameObject;
			// The new piece goes to the right of the other piece by its own renderer width, less
			// 0.01, so the two overlap slightly. With the other piece at x 10 and a width of 20,
			// the new piece lands at 29.99 and takes the other piece's y and z.
			this.currentBg1.transform.position = new Vector3(this.currentBg2.transform.position.x+(this.currentBg1.renderer.bounds.max.x-this.currentBg1.renderer.bounds.min.x)-0.01f,this.currentBg2.transform.position.y,this.currentBg2.transform.position.z);
		}

		if(this.currentBg2.transform.position.x <= EndScreenPos.position.x){
			Destroy(this.currentBg2);
			this.currentBg2 = Instantiate(availableScenarios[Random.Range(0,availableScenarios.Count)]) as GameObject;
			this.currentBg2.transform.position = new Vector3(this.currentBg1.transform.position.x+(this.currentBg2.renderer.bounds.max.x-this.currentBg2.renderer.bounds.min.x)-0.01f,this.currentBg1.transform.position.y,this.currentBg1.transform.position.z);
		}
	}
}
