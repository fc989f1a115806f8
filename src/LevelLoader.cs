/*
 * Static wrappers that load a scene by name or by build index through Application.LoadLevel.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {

	public static void LoadLevel(string levelName){
		Application.LoadLevel(levelName);
	}

	public static void LoadLevel(int levelID){
		Application.LoadLevel(levelID);
	}
}
