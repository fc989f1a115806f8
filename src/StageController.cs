/*
 * Runs a stage. In Start it picks a background name from the stage list, applies its sprite to
 * both backgrounds and to each InfinityBackground scenario, and sets the meteor type weights for
 * that name. Each frame after the player's entry animation, it counts time. When the random spawn
 * interval elapses, it asks EventsManager for an object with the current weights and draws a new
 * interval. The spawn ceiling shrinks over time toward the floor.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageController : MonoBehaviour {
	public static StageController instance;

	public float timeBetweenSpawns;

	public float currentTime;

	public float stageTimeElapsed;

	public int currentStage;
	public int stageType;

	public float minTimeBetweenSpawn = 0.1f;
	public float maxTimeBetweenSpawn = 1.4f;

	public float energyProb;
	public float antiMatterProb;
	public float meteorProb;
	public float fireMetProb;
	public float iceMetProb;
	public float stoneMetProb;
	public List<string> stage;

	public tk2dSprite currentBg1;
	public tk2dSprite currentBg2;
	
	void Awake(){
		instance = this;
	}
	
	void Start(){	
		timeBetweenSpawns = Random.Range(minTimeBetweenSpawn, maxTimeBetweenSpawn);

		// The last entry of stage is used for stage 4 with a score of at least 300. Other stages
		// draw from the remaining entries, because the integer Random.Range excludes
		// stage.Count-1.
		if(PassOnParamerters.currentStage == 4 && PassOnParamerters.score >= 300){
			stageType = stage.Count - 1;
		} else if(PassOnParamerters.currentStage == 4 && PassOnParamerters.score < 300){
			Debug.Break();
		} else {
			stageType = Random.Range(0,stage.Count-1);
		}

		currentBg1.spriteId = currentBg1.GetSpriteIdByName(stage[stageType]);
		currentBg2.spriteId = currentBg1.GetSpriteIdByName(stage[stageType]);

		foreach(GameObject availableScenario in InfinityBackground.instance.availableScenarios){
			availableScenario.GetComponent<tk2dSprite>().spriteId = currentBg1.GetSpriteIdByName(stage[stageType]);
		}

		// The weights for stone, fire and ice are set by background name, for example fire 80, ice
		// 10 and stone 10 for faseFogo. Only faseBuracoNegro also sets energy, antimatter and
		// meteor weights, to 5, 90 and 5. Other names keep the Inspector values.
		if(stage[stageType] == "faseFogo"){
			fireMetProb = 80f;
			iceMetProb = 10f;
			stoneMetProb = 10f;
		} else if(stage[stageType] == "faseFogoPedra"){
			fireMetProb = 45f;
			iceMetProb = 10f;
			stoneMetProb = 45f;
		} else if(stage[stageType] == "faseGelo"){
			fireMetProb = 10f;
			iceMetProb = 80f;
			stoneMetProb = 10f;
		} else if(stage[stageType] == "faseGeloFogo"){
			fireMetProb = 45f;
			iceMetProb = 45f;
			stoneMetProb = 10f;
		} else if(stage[stageType] == "fasePedra"){
			fireMetProb = 10f;
			iceMetProb = 10f;
			stoneMetProb = 80f;
		} else if(stage[stageType] == "fasePedraGelo"){
			fireMetProb = 10f;
			iceMetProb = 45f;
			stoneMetProb = 45f;
		} else if(stage[stageType] == "faseBuracoNegro"){
			energyProb = 5f;
			antiMatterProb = 90f;
			meteorProb = 5f;
			fireMetProb = 10f;
			iceMetProb = 45f;
			stoneMetProb = 45f;
		}
	}

	void Update(){
		if(!PlayerBehaviour.instance.playEnterAnimation){
			currentTime += Time.deltaTime;
			stageTimeElapsed += Time.deltaTime;

			// After more than 5 seconds of clearing, the ceiling is set by game speed: 0.05 s
			// above 40, 0.2 s above 30 and 0.8 s above 10.
			if(PlayerBehaviour.instance.inClearingStage && stageTimeElapsed > 5f){
				if(GameManager.instance.currentGameSpeed > 40f){
					maxTimeBetweenSpawn = 0.05f;
				}else if(GameManager.instance.currentGameSpeed > 30f){
					maxTimeBetweenSpawn = 0.2f;
				}else if(GameManager.instance.currentGameSpeed > 10f){
					maxTimeBetweenSpawn = 0.8f;
				}
			}

			// The ceiling drops by 1/70 per second while it is above the floor, for example from
			// 1.4 to 0.1 in about 91 seconds.
			if(maxTimeBetweenSpawn > minTimeBetweenSpawn){
				maxTimeBetweenSpawn -= Time.deltaTime/70f;
			}

			if(currentTime >= timeBetweenSpawns){
				// The argument order matches GenerateObject: antimatter, energy and meteor, then
				// stone, fire and ice.
				EventsManager.instance.GenerateObject(antiMatterProb, energyProb, meteorProb, stoneMetProb, fireMetProb, iceMetProb);
				timeBetweenSpawns = Random.Range(minTimeBetweenSpawn, maxTimeBetweenSpawn);
				currentTime = 0;
			}
		}

		// The HUD shows a one-based stage number, for example currentStage 0 as 1, and this runs
		// even during the entry animation.
		InterfaceController.instance.stage.text = string.Empty+(currentStage+1);
	}
}
