/*
 * Runs the screen between stages. It reads the run state from PassOnParamerters, instantiates one
 * of four prefabs (half ending, ending, next stage or game over), fills in its score text and
 * chooses the scene to load. Any key then fades fadeWall and loads that scene. The ending and
 * game-over branches clear the shared state so the next run starts from zero.
 */
using UnityEngine;
using System.Collections;

public class InterludeScene : MonoBehaviour {
	
	public static InterludeScene instance;
	
	public GameObject nextStagePrefab;
	public GameObject gameOverPrefab;
	public GameObject halfEndingGamePrefab;
	public GameObject endingGamePrefab;
	public PhaseFade fadeWall;

	public float timeToFade;
	
	private GameObject currentInterface;
	private tk2dTextMesh score;
	private tk2dTextMesh stage;
	private string levelToLoad;
	private int currentScore;
	private bool gameOver;
	
	void Awake(){
		instance = this;
		// Copied before Start's Reset clears them, for callUpdate whenever the base URL arrives:
		// this run's score and whether it ended in game over.
		currentScore = PassOnParamerters.score;
		gameOver = PassOnParamerters.gameOver;
	}
		
	void Reset(){
		PassOnParamerters.gameOver = false;
		PassOnParamerters.score = 0;
		PassOnParamerters.currentStage = 0;
	}
	
	void Start(){
		// The order of checks matters. Stage 4 with under 300 points is caught before the generic
		// branch, and stage 5 is the full ending. The next-stage branch leaves the shared state
		// intact so MainScene continues the run.
		if(!PassOnParamerters.gameOver && PassOnParamerters.currentStage == 4 && PassOnParamerters.score < 300){
			currentInterface = (GameObject)Instantiate(halfEndingGamePrefab);
			currentInterface.transform.position = transform.position;
			
			levelToLoad = "MainMenu";
			Reset();
		}else if(!PassOnParamerters.gameOver && PassOnParamerters.currentStage == 5){
			currentInterface = (GameObject)Instantiate(endingGamePrefab);
			currentInterface.transform.position = transform.position;
			
			levelToLoad = "MainMenu";
			Reset();
		}else if(!PassOnParamerters.gameOver){
			currentInterface = (GameObject)Instantiate(nextStagePrefab);
			currentInterface.transform.position = transform.position;
			
			
			stage = currentInterface.transform.Find("Stage").GetComponent<tk2dTextMesh>();
			// The stage is shown with a leading zero, for example stage 3 as 03.
			stage.text = "0"+PassOnParamerters.currentStage;
			stage.Commit();
			
			levelToLoad = "MainScene";
		} else if(PassOnParamerters.gameOver){
			currentInterface = (GameObject)Instantiate(gameOverPrefab);
			currentInterface.transform.position = transform.position;
			
			// Only the game-over branch sets startGame.
			PassOnParamerters.startGame = true;
			
			levelToLoad = "MainMenu";
			Reset();
		}
		
		// Uses currentScore from Awake, because Reset may already have zeroed
		// PassOnParamerters.score.
		score = currentInterface.transform.Find("ValueScore").GetComponent<tk2dTextMesh>();
		score.text = string.Empty + currentScore;
		score.Commit();
	}

	public void callUpdate(){
		if(gameOver){
			// Saves only when the run ended in game over, passing the player's firstName and 0 as
			// the last argument.
			PlayerDataManager.Instance.SavePlayerData(currentScore, PlayerDataControl.data.firstName, 0);
		}
	}
	
	public IEnumerator LoadLevel(){
		
		fadeWall.Fade(timeToFade);
		
		yield return new WaitForSeconds(timeToFade);

		LevelLoader.LoadLevel(levelToLoad);
	}
	
	void Update(){	
		if (Input.anyKeyDown) {
			// Each key press starts another LoadLevel coroutine. The fade starts only once,
			// because PhaseFade ignores calls after its first.
			StartCoroutine("LoadLevel");
		}
	}
}
