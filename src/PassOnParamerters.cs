/*
 * Static fields that carry run state, such as score, stage and game over, across scene loads,
 * since they live outside any scene object.
 */
using UnityEngine;

public static class PassOnParamerters{
	public static int score;
	public static string aircraft;
	public static float boost;
	public static float life;
	public static int currentStage;
	
	public static bool gameOver;
	public static bool startGame = true;
}
