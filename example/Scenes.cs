using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part that a scene file holds: the objects, components and inspector values that the
/// scripts look up or need, with blank placeholder art (named sprites and clips).
/// </summary>
public static partial class Scenes {
	/// <summary>Scenes by index, as the scripts load them.</summary>
	public static void Register() {
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("MainScene", MainScene);
		Engine.AddScene("InterludeScene", Interlude);
		Engine.AddScene("Ranking", Ranking);
		Engine.AddScene("TestWWW", TestWWW);
	}

	/// <summary>An object at a world position, under parent when one is given.</summary>
	public static GameObject Obj(string name, float x, float y, Transform parent = null, float z = 0) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static List<AudioClip> Clips(params string[] names) { return names.Select(n => new AudioClip { name = n }).ToList(); }

	public static Sprite Art(string name) { return new Sprite { name = name }; }

	public static tk2dSprite Sprite2d(GameObject go, params string[] names) {
		tk2dSprite sprite = go.AddComponent<tk2dSprite>();
		sprite.collection.AddRange(names);
		return sprite;
	}

	public static tk2dTextMesh Text(GameObject go, string text) {
		tk2dTextMesh mesh = go.AddComponent<tk2dTextMesh>();
		mesh.text = text;
		mesh.Commit();
		return mesh;
	}

	/// <summary>A 3 x 0.8 tk2d button whose sprites are named name_up, name_down and name_hover.</summary>
	public static tk2dButton Button(string name, float x, float y, Transform parent, GameObject target, string message) {
		GameObject go = Obj(name, x, y, parent, parent == null ? 0 : parent.position.z);
		Vector3 size = new Vector3(3, 0.8f, 1);
		Sprite2d(go, name + "_up", name + "_down", name + "_hover").renderer.size = size;
		go.AddComponent<BoxCollider>().size = size;
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		button.buttonUpSprite = button.buttonPressedSprite = name + "_up";
		button.buttonDownSprite = name + "_down";
		return button;
	}

	/// <summary>A button that shows its hover sprite and sets the hand cursor under the pointer.</summary>
	public static tk2dButton MenuButton(string name, float x, float y, Transform parent, GameObject target, string message) {
		tk2dButton button = Button(name, x, y, parent, target, message);
		button.gameObject.AddComponent<HoverButton>().hoverSprite = name + "_hover";
		button.gameObject.AddComponent<ButtonCursor>().cursorTexture = new Texture2D { name = "cursor_hand" };
		return button;
	}

	public static void Camera2d() {
		GameObject camera = Obj("Main Camera", 0, 0, null, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().orthographicSize = 5;
	}

	/// <summary>
	/// What every scene holds and only its first copy keeps across loads: the sound manager, the
	/// screen-covering fade, the portal's background and its data requester.
	/// </summary>
	public static void Persistent() {
		GameObject sound = Obj("SoundManager", 0, 0);
		SoundManager manager = sound.AddComponent<SoundManager>();
		sound.AddComponent<AudioSource>().loop = true;
		manager.sfxPlayer = Obj("SfxPlayer", 0, 0, sound.transform).AddComponent<AudioSource>();
		manager.menuThemes = Clips("menu_theme");
		manager.mainThemes = Clips("main_theme_1", "main_theme_2");
		manager.sfxs = Clips("sfx_button", "sfx_starship_collision", "sfx_starship_change", "sfx_starship_dash", "sfx_starship_malfunction");

		GameObject fade = Obj("FadeEffect", 0, 0);
		fade.AddComponent<GUITexture>().pixelInset = new Rect(480, 0, 960, 640);
		fade.AddComponent<FadeEffect>();

		Obj("BrivalixMinigameBG", 0, 0).AddComponent<BrivalixMinigameBG>();
		Obj("UnityDataRequester", 0, 0).AddComponent<UnityDataRequester>();
	}

	/// <summary>A full-screen wall that PhaseFade raises from transparent.</summary>
	public static PhaseFade FadeWall() {
		GameObject wall = Obj("FadeWall", 0, 0, null, -5);
		SpriteRenderer renderer = wall.AddComponent<SpriteRenderer>();
		renderer.size = new Vector3(20, 12, 0);
		renderer.color = new Color(0, 0, 0, 0);
		return wall.AddComponent<PhaseFade>();
	}

	static void MainMenu() {
		Camera2d();
		Persistent();

		AnalyticsCall analytics = Obj("AnalyticsCall", 0, 0).AddComponent<AnalyticsCall>();
		analytics.name = "menu";
		analytics.onStartAction = AnalyticsCall.Action.INICIO;

		GameObject menu = Obj("MainMenuNavigation", 0, 0);
		MainMenuNavigation navigation = menu.AddComponent<MainMenuNavigation>();
		navigation.fadeWall = FadeWall();

		GameObject panel = Obj("MenuPanel", 0, 0);
		panel.AddComponent<FadeInHud>().offscreenPosition = Obj("MenuOffscreen", 0, -12).transform;
		MenuButton("PlayButton", 0, 2, panel.transform, menu, "Play");
		MenuButton("HelpButton", 0, 1, panel.transform, menu, "Help");
		Button("SoundButton", 0, 0, panel.transform, menu, "SoundButton");
		MenuButton("HighScoreButton", 0, -1, panel.transform, menu, "HighScore");
		MenuButton("ExitButton", 0, -2, panel.transform, menu, "Exit");
		SoundButtonManager soundButton = GameObject.Find("SoundButton").AddComponent<SoundButtonManager>();
		soundButton.soundOn = Art("soundOn");
		soundButton.soundOnClicked = Art("soundOnClicked");
		soundButton.soundOff = Art("soundOff");
		soundButton.soundOffClicked = Art("soundOffClicked");
		tk2dSprite soundSprite = soundButton.GetComponent<tk2dSprite>();
		soundSprite.collection.AddRange(new[] { "soundOn", "soundOnClicked", "soundOff", "soundOffClicked" });
		soundSprite.SetSprite("soundOn");

		// The help panel is a prefab: each opening is a new copy on its first screen.
		GameObject help = Engine.Prefab("HelpPanel");
		help.transform.position = new Vector3(0, 0, -1);
		HelpScreenNavigation helpNavigation = help.AddComponent<HelpScreenNavigation>();
		helpNavigation.screenNames = new List<string> { "help_1", "help_2", "help_3" };
		helpNavigation.screen = Sprite2d(Obj("HelpScreen", 0, 0.5f, help.transform, -1), helpNavigation.screenNames.ToArray());
		helpNavigation.advanceButton = MenuButton("HelpNextButton", 5, -4, help.transform, help, "InstructionNext").gameObject;
		helpNavigation.playButton = MenuButton("HelpPlayButton", 5, -4, help.transform, menu, "Play").gameObject;
		MenuButton("HelpBackButton", -5, -4, help.transform, help, "InstructionBack");
		MenuButton("HelpCloseButton", 6, 4, help.transform, help, "Close");
		navigation.helpPrefab = help;

		// The menu's small animations: a turning planet, a twinkling star and a blinking hint.
		GameObject planet = Obj("MenuPlanet", -5, 2.5f);
		planet.AddComponent<SpriteRenderer>().sprite = Art("planet");
		planet.AddComponent<ObjectRotator>();
		GameObject star = Obj("MenuStar", 5, 3);
		star.AddComponent<SpriteRenderer>().sprite = Art("star");
		star.AddComponent<BlinkSprite>().fadeSpeed = 1;
		Text(Obj("MenuHint", 0, -3.5f), "choose an option").gameObject.AddComponent<Blink>().fadeSpeed = 1;

		Obj("DebugConsole", 0, 0).AddComponent<DebugConsole>();
	}
}
