/*
 * Lays out the play scene in a 2D world scaled in pixels: managers, a two-tile scrolling
 * background, pickup and popup prefabs, spawn rails, the ship and the HUD. Several objects share
 * references set here. StageController takes the same tk2dSprite components that
 * InfinityBackground holds, both pickup prefabs share one popup prefab, and every theme name is
 * loaded into each background sprite. The helpers below build the repeated pieces, giving each
 * prefab its named clips of fixed length.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes {
	static void MainScene() {
		Camera2d();
		// The scripts' speeds are in pixels (game speed 500 a second, the ship's entry 15 a
		// second): here one world unit is one screen pixel, x -480..480 and y -320..320.
		Camera.main.orthographicSize = 320;
		Persistent();

		GameManager game = Obj("GameManager", 0, 0).AddComponent<GameManager>();
		game.currentGameSpeed = 500;
		game.minMeteorSpeed = 300;
		game.maxMeteorSpeed = 200;

		// The last theme is kept for stage 4 reached with 300 points or more.
		string[] themes = { "faseFogo", "faseFogoPedra", "faseGelo", "faseGeloFogo", "fasePedra", "fasePedraGelo", "faseBuracoNegro" };
		InfinityBackground background = Obj("InfinityBackground", 0, 0).AddComponent<InfinityBackground>();
		// Both scenario prefabs and both live tiles carry every theme name, so any tile can show
		// any theme.
		background.availableScenarios = new List<GameObject> { Tile(Engine.Prefab("Scenario1"), themes), Tile(Engine.Prefab("Scenario2"), themes) };
		background.currentBg1 = Tile(Obj("Background1", 0, 0, null, 10), themes);
		// The second tile starts one screen width (960) right of the first, and EndScreenPos sits
		// one width to the left.
		background.currentBg2 = Tile(Obj("Background2", 960, 0, null, 10), themes);
		background.EndScreenPos = Obj("EndScreenPos", -960, 0).transform;

		StageController stage = Obj("StageController", 0, 0).AddComponent<StageController>();
		stage.stage = new List<string>(themes);
		// These are the same sprite components InfinityBackground holds, not copies.
		stage.currentBg1 = background.currentBg1.GetComponent<tk2dSprite>();
		stage.currentBg2 = background.currentBg2.GetComponent<tk2dSprite>();
		// The three chances add up to 100: 10 + 15 + 75.
		stage.antiMatterProb = 10;
		stage.energyProb = 15;
		stage.meteorProb = 75;

		// The damage popup: a rising, fading "-N" over a sprite for each EffectType, in its order.
		GameObject popup = Engine.Prefab("DamageHud");
		// At z -2 the popup draws in front of the ship at z 0 and the background at z 10.
		popup.transform.position = new Vector3(0, 0, -2);
		DamageHud hud = popup.AddComponent<DamageHud>();
		hud.up = 60;
		hud.zoom = 1.5f;
		hud.time = 1;
		GameObject effectObject = Obj("DamageEffect", 30, 0, popup.transform, -2);
		DamageEffect effect = effectObject.AddComponent<DamageEffect>();
		effect.myRenderer = effectObject.GetComponent<SpriteRenderer>();
		effect.mySprites = new List<Sprite> { Art("effect_weak"), Art("effect_strong"), Art("effect_energy") };

		// Flying clips end the object after 4 s (one that leaves by the top or bottom too);
		// Explode ends it at once; the PickUpWall takes what reaches the left edge.
		GameObject antiMatter = Pickup("AntiMatter", popup, "AntMat");
		// Pickup already gave this prefab an AntMat clip, and these lines make it the type and the
		// default clip.
		antiMatter.GetComponent<ObstacleBehaviour>().type = "AntMat";
		antiMatter.GetComponent<ObstacleBehaviour>().speed = 400;
		antiMatter.GetComponent<tk2dSpriteAnimator>().defaultClip = "AntMat";
		GameObject meteor = Pickup("Meteor", popup, "Stone1", "Stone2", "Stone3", "Fire1", "Fire2", "Fire3", "Ice1", "Ice2", "Ice3", "StoneEnergy", "FireEnergy", "IceEnergy");

		EventsManager events = Obj("EventsManager", 0, 0).AddComponent<EventsManager>();
		events.pickUps = new List<GameObject> { antiMatter, meteor };
		events.rails = new List<Transform>();
		// Ten rails stand at x 560, past the right edge at 480, from y 270 down to 270 - 60 * 9 =
		// -270, each pushing right within 15 degrees either way.
		for (int i = 0; i < 10; i++) {
			TrailDirection rail = Obj("Rail" + i, 560, 270 - 60 * i, events.transform).AddComponent<TrailDirection>();
			rail.forceDirection = Vector3.right;
			rail.minAngle = -15;
			rail.maxAngle = 15;
			events.rails.Add(rail.transform);
		}
		// The wall stands 80 units past the left edge, and its 2000-tall box spans the whole
		// height. It is not a trigger, but the engine still reports the overlap because each
		// pickup's box is one.
		GameObject wall = Obj("PickUpWall", -560, 0);
		wall.AddComponent<BoxCollider>().size = new Vector3(40, 2000, 1);
		wall.AddComponent<PickUpWall>();

		// At z 5 the station draws between the background and the ship, which starts at the same x
		// of -400.
		GameObject station = Obj("Station", -400, 0, null, 5);
		Sprite2d(station, "station").renderer.size = new Vector3(200, 200, 0);
		station.AddComponent<GeneralMovement>();

		GameObject ship = Obj("Player", -400, 0);
		ship.tag = "Player";
		Sprite2d(ship, "starship").renderer.size = new Vector3(80, 40, 0);
		ship.AddComponent<BoxCollider>().size = new Vector3(70, 30, 1);
		ship.AddComponent<Rigidbody>().drag = 3;
		ship.AddComponent<AudioSource>().clip = new AudioClip { name = "starship_burst" };
		tk2dSpriteAnimator shipClips = ship.AddComponent<tk2dSpriteAnimator>();
		// Each element gets three looping 1 s clips and a one-shot 0.5 s burst: 12 clips, 13 with
		// Transform.
		foreach (string element in new[] { "Stone", "Fire", "Ice" }) {
			AddClips(shipClips, 1, true, element + "Idle", element + "Up", element + "Down");
			AddClips(shipClips, 0.5f, false, element + "Burst");
		}
		AddClips(shipClips, 0.5f, false, "Transform");
		ship.AddComponent<SleeplessRigidbody>();
		PlayerBehaviour player = ship.AddComponent<PlayerBehaviour>();
		player.tk2dAnim = shipClips;
		player.force = 30000;
		// yMin is the top bound and yMax the bottom one.
		player.gameArea = new Rect(-440, 280, 700, -560);
		// Each particle system is a child placed on the ship, with no offset.
		player.burstStone = Particles("BurstStone", ship);
		player.burstFire = Particles("BurstFire", ship);
		player.burstIce = Particles("BurstIce", ship);
		player.stoneTrail = Particles("StoneTrail", ship);
		player.fireTrail = Particles("FireTrail", ship);
		player.iceTrail = Particles("IceTrail", ship);
		player.explosion = Particles("Explosion", ship);
		player.fadeWall = FadeWall();
		// FadeWall's default 20 x 12 fits a size-5 camera, so here it is widened to the 960 x 640
		// screen.
		player.fadeWall.renderer.size = new Vector3(960, 640, 0);
		GameObject destruction = Engine.Prefab("FinalDestruction");
		Sprite2d(destruction, "finalDestruction");
		AddClips(destruction.AddComponent<tk2dSpriteAnimator>(), 1.5f, false, "FinalDestruction");
		destruction.GetComponent<tk2dSpriteAnimator>().defaultClip = "FinalDestruction";
		player.finalDestructionAnimation = destruction;

		// The bars show what is missing: full life and boost give them no width.
		GameObject ui = Obj("InterfaceController", 0, 0, null, -1);
		InterfaceController controller = ui.AddComponent<InterfaceController>();
		// The score and stage texts sit near the top corners. The life and red degeneration bars
		// overlap at y 260, with boost just below at 235.
		controller.score = Text(Obj("ScoreText", -400, 290, ui.transform, -1), "");
		controller.stage = Text(Obj("StageText", 400, 290, ui.transform, -1), "");
		controller.life = Bar("LifeBar", 260, ui.transform);
		controller.lifeDegen = Bar("redDegen", 260, ui.transform);
		controller.boost = Bar("BoostBar", 235, ui.transform);
		controller.lifeBarInitialSize = 1;
		controller.boostBarInitialSize = 1;

		Obj("DebugConsole", 0, 0).AddComponent<DebugConsole>();
	}

	static GameObject Tile(GameObject tile, string[] themes) {
		// A tile keeps its x, goes to y 0 and z 10 behind everything else, and covers exactly one
		// screen.
		tile.transform.position = new Vector3(tile.transform.position.x, 0, 10);
		Sprite2d(tile, themes).renderer.size = new Vector3(960, 640, 0);
		return tile;
	}

	static void AddClips(tk2dSpriteAnimator animator, float length, bool loop, params string[] names) {
		foreach (string name in names) animator.clips.Add(new tk2dSpriteAnimationClip { name = name, length = length, loop = loop });
	}

	/// <summary>
	/// Each pickup gets a 40 x 40 sprite and trigger box, its flying clips at 4 s plus a 0.5 s
	/// Explode, and an ObstacleBehaviour that ObstacleCollider reaches through attributes.
	/// </summary>
	static GameObject Pickup(string name, GameObject popup, params string[] clips) {
		GameObject pickup = Engine.Prefab(name);
		pickup.tag = "PickUp";
		Sprite2d(pickup, name).renderer.size = new Vector3(40, 40, 0);
		BoxCollider box = pickup.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(40, 40, 1);
		tk2dSpriteAnimator animator = pickup.AddComponent<tk2dSpriteAnimator>();
		AddClips(animator, 4, false, clips);
		AddClips(animator, 0.5f, false, "Explode");
		ObstacleBehaviour obstacle = pickup.AddComponent<ObstacleBehaviour>();
		obstacle.meteorSprite = animator;
		obstacle.damagePrefab = popup;
		obstacle.healingColor = new Color(0.2f, 1, 0.2f);
		pickup.AddComponent<ObstacleCollider>().attributes = obstacle;
		return pickup;
	}

	static ParticleSystem Particles(string name, GameObject ship) {
		// Obj sets the parent before the world position, so the child lands exactly on the ship.
		return Obj(name, ship.transform.position.x, ship.transform.position.y, ship.transform).AddComponent<ParticleSystem>();
	}

	static GameObject Bar(string name, float y, Transform parent) {
		// At z -1 a bar draws in front of the play field, and it starts with zero width along x.
		GameObject bar = Obj(name, -300, y, parent, -1);
		bar.transform.localScale = new Vector3(0, 1, 1);
		Sprite2d(bar, name).renderer.size = new Vector3(200, 16, 0);
		return bar;
	}
}
