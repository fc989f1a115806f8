using UnityEngine;

public static partial class Scenes {
	static void Interlude() {
		Camera2d();
		Persistent();

		// InterludeScene, DebugConsole and PlayerDataManager come before WebMediator: its base-URL
		// callback saves the score during its own Awake.
		InterludeScene interlude = Obj("InterludeScene", 0, 0).AddComponent<InterludeScene>();
		interlude.nextStagePrefab = InterludePrefab("NextStage", true);
		interlude.gameOverPrefab = InterludePrefab("GameOver", false);
		interlude.halfEndingGamePrefab = InterludePrefab("HalfEnding", false);
		interlude.endingGamePrefab = InterludePrefab("Ending", false);
		interlude.fadeWall = FadeWall();
		interlude.timeToFade = 1;

		Obj("DebugConsole", 0, 0).AddComponent<DebugConsole>();
		Obj("PlayerDataManager", 0, 0).AddComponent<PlayerDataManager>().loadData = false;
		Obj("WebMediator", 0, 0).AddComponent<WebMediator>();
	}

	/// <summary>A screen prefab with its art and its "ValueScore" label (and "Stage" when asked).</summary>
	static GameObject InterludePrefab(string name, bool stage) {
		GameObject prefab = Engine.Prefab(name);
		Sprite2d(prefab, name);
		Text(Obj("ValueScore", 0, -1, prefab.transform, -1), "0");
		if (stage) Text(Obj("Stage", 0, 1, prefab.transform, -1), "01");
		return prefab;
	}
}
