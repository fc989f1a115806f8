using UnityEngine;

public static partial class Scenes {
	static void Ranking() {
		Camera2d();
		Persistent();

		// The rows' prefab: Ranking fills and commits its four texts.
		GameObject row = Engine.Prefab("RankText");
		RankText rankText = row.AddComponent<RankText>();
		rankText.pos = Text(Obj("pos", 0, 0, row.transform), "");
		rankText.name = Text(Obj("name", 0.8f, 0, row.transform), "");
		rankText.score = Text(Obj("score", 6, 0, row.transform), "");
		rankText.date = Text(Obj("date", 8.5f, 0, row.transform), "");

		// The first row sits here, the others 0.8 below each other.
		GameObject rank = Obj("Ranking", -6, 3);
		rank.AddComponent<Ranking>().rankTextPrefab = row;

		// The knob starts at the top of its slide range (maxSlide), where the rows stand as laid out.
		GameObject knob = Obj("ScrollBar", 6.5f, 3);
		SpriteRenderer knobRenderer = knob.AddComponent<SpriteRenderer>();
		knobRenderer.sprite = Art("scroll_knob");
		knobRenderer.size = new Vector3(0.4f, 1, 0);
		knob.AddComponent<ScrollBarController>().rank = rank;

		Obj("PlayerDataManager", 0, 0).AddComponent<PlayerDataManager>().loadData = true;
		Obj("WebMediator", 0, 0).AddComponent<WebMediator>();
		// On here, the scene where the game appends what it loads.
		Obj("DebugConsole", 0, 0).AddComponent<DebugConsole>().on = true;

		GameObject menu = Obj("MainMenuNavigation", 0, 0);
		menu.AddComponent<MainMenuNavigation>();
		Button("BackButton", -5.5f, -4.2f, null, menu, "BackToMenu");
	}
}
