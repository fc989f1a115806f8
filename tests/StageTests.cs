/*
 * Flies MainScene: the ship's entry and controls, score and speed, the scrolling background,
 * spawns on their rails, meteor hits, energy, dash, clearing and death with the hand-on to
 * InterludeScene, damage by element, spawn weights, clip ends and the bounds. Fly starts the scene
 * with a fixed random seed and, when quiet, spaces spawns so far apart that none come. Meteor then
 * places single objects ahead of the ship by hand, and UntilLoaded times scene changes frame by
 * frame.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StageTests {
	static PlayerBehaviour Ship { get { return PlayerBehaviour.instance; } }

	/// <summary>Starts MainScene with repeatable draws; quiet stops the spawns; ends past the 1 s entry.</summary>
	static void Fly(bool quiet = true) {
		Game.Start("MainScene");
		// Seed 2 makes the stage's draws the same on every run.
		UnityEngine.Random.seed = 2;
		Game.Run("wait 0.02");
		// Set after the first frame of the scene.
		if (quiet) StageController.instance.timeBetweenSpawns = 1e6f;
		Game.Run("wait 1.08");
	}

	/// <summary>A copy of the spawner's prefab, set as it sets it, ahead of the ship and flying at it.</summary>
	static ObstacleBehaviour Meteor(string type, int level, float ahead = 100) {
		// Index 0 of pickUps is the antimatter prefab, 1 the meteor one.
		GameObject copy = (GameObject)Object.Instantiate(EventsManager.instance.pickUps[type == "AntMat" ? 0 : 1]);
		copy.transform.position = Ship.transform.position + new Vector3(ahead, 0, 0);
		ObstacleBehaviour meteor = copy.GetComponent<ObstacleBehaviour>();
		meteor.direction = Vector3.right;
		// Antimatter keeps its prefab's setup; meteors and energies take their type and level.
		if (type != "AntMat") meteor.SetObject(type, level);
		return meteor;
	}

	/// <summary>Runs frames until the scene changes; the seconds it took.</summary>
	static float UntilLoaded() {
		float start = Time.time;
		// Capped at 10 s, so a load that never comes still ends the loop.
		for (int level = Application.loadedLevel; Application.loadedLevel == level && Time.time < start + 10;) Engine.Frame();
		return Time.time - start;
	}

	[Fact]
	public void PlayFromTheMenuFadesItOutAndLoadsTheStageWithAMainTheme() {
		Game.Start();
		Game.Run("wait 2", "click PlayButton", "wait 0.5");
		// The play click pushes one page view.
		Assert.Equal(1, Game.Count("page: _gaq.push([\"_trackPageview\", \"startriad/jogar.html\"])"));
		// Half a second in, both the music and the fade are halfway.
		Assert.InRange(Game.Find<AudioSource>("SoundManager").volume, 0.4f, 0.6f);
		Assert.InRange(Game.Find<SpriteRenderer>("FadeWall").color.a, 0.4f, 0.6f);
		Game.Run("wait 0.5");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Matches("sound: SoundManager plays main_theme_[12] at volume 1", Game.Output.ToString());
	}

	[Fact]
	public void TheStageStartsOnAThemeAndTheShipFliesInBeforeControlIsGiven() {
		Game.Start("MainScene");
		Game.Run("wait 0.5");
		StageController stage = StageController.instance;
		string theme = stage.stage[stage.stageType];
		Assert.NotEqual("faseBuracoNegro", theme);
		Assert.All(InfinityBackground.instance.availableScenarios.Append(GameObject.Find("Background1")).Append(GameObject.Find("Background2")),
			s => Assert.Equal(theme, s.GetComponent<tk2dSprite>().CurrentSpriteName));
		// The three meteor weights sum to 100, and the element named in the theme gets more than
		// 10.
		Assert.Equal(100, stage.fireMetProb + stage.iceMetProb + stage.stoneMetProb);
		Assert.Equal(theme.Contains("Fogo"), stage.fireMetProb > 10);
		Assert.Equal(theme.Contains("Gelo"), stage.iceMetProb > 10);
		Assert.Equal(theme.Contains("Pedra"), stage.stoneMetProb > 10);

		// During the entry the ship cannot be hit, the game runs at 120 and the ship is near x
		// −392.
		Assert.False(Ship.collider.enabled);
		Assert.InRange(GameManager.instance.currentGameSpeed, 120, 120.01f);
		Assert.InRange(Ship.transform.position.x, -393, -392);
		Game.Run("wait 0.6", "show");
		// After 1.1 s control is given: the collider is on, speed is 500 and the stage text reads
		// "1".
		Assert.True(Ship.collider.enabled);
		Assert.InRange(GameManager.instance.currentGameSpeed, 500, 500.2f);
		Assert.Contains("show: StageText (400, 290, -1) text=\"1\"", Game.Output.ToString());
	}

	[Fact]
	public void FlyingMovesTheShipRaisesTheScoreAndScrollsTheWorld() {
		Fly();
		float y = Ship.transform.position.y, speed = GameManager.instance.currentGameSpeed;
		int score = Ship.score;
		Game.Run("hold W", "wait 0.5");
		// Holding W plays the Up clip of the ship's type, Stone.
		Assert.Equal("StoneUp", Ship.tk2dAnim.CurrentClip.name);
		Game.Run("release W", "hold S", "wait 1.5", "release S", "show");
		Assert.Equal("StoneDown", Ship.tk2dAnim.CurrentClip.name);
		Assert.True(Ship.transform.position.y < y - 50);
		// 30 points over the 2 s flown, 15 a second.
		Assert.Equal(score + 30, Ship.score);
		// The shown score may lag the ship's by one.
		Assert.Matches("show: ScoreText \\(-400, 290, -1\\) text=\"(" + (Ship.score - 1) + "|" + Ship.score + ")\"", Game.Output.ToString());
		// Speed rises 0.5 over those 2 s.
		Assert.InRange(GameManager.instance.currentGameSpeed - speed, 0.49f, 0.51f);
		// The first tile has gone past the end: a scenario copy follows the other tile.
		Assert.Null(GameObject.Find("Background1"));
		Assert.Equal(959.99f, InfinityBackground.instance.currentBg1.transform.position.x - InfinityBackground.instance.currentBg2.transform.position.x, 2);
	}

	[Fact]
	public void SpawnsComeOnTheRailsMoveAlongThemAndGoAtTheWall() {
		Fly(false);
		Regex pickup = new Regex(@"show: (Meteor\(Clone\)|Energy|AntiMatter\(Clone\)) \((\S+), (\S+), 0\) .* clip=(\w+)");
		// 8 s in steps of 0.1 s, with a show after each.
		for (int i = 0; i < 80; i++) Game.Run("wait 0.1", "show");
		Match[] seen = pickup.Matches(Game.Output.ToString()).ToArray();
		string[] clips = seen.Select(m => m.Groups[4].Value).Distinct().ToArray();
		// Clips are meteors of level 1 to 3, energies, antimatter or the explosion.
		Assert.All(clips, c => Assert.Matches("^((Stone|Fire|Ice)[123]|(Stone|Fire|Ice)Energy|AntMat|Explode)$", c));
		Assert.Contains(clips, c => c.EndsWith("Energy"));
		Assert.Contains("AntMat", clips);
		Assert.Contains(clips, c => Regex.IsMatch(c, "[123]$"));
		foreach (Match m in seen) {
			// A rail at y 210 gives |210 + 300| % 60 = 30; the 10 to 50 range allows 20 either
			// way.
			float x = float.Parse(m.Groups[2].Value), y = float.Parse(m.Groups[3].Value);
			Assert.InRange(x, -580, 560);
			// Just out of the rails (y 270, 210 .. -270), a spawn is still on its rail's line.
			if (x > 500) Assert.InRange(Mathf.Abs(y + 300) % 60, 10, 50);
		}
		ObstacleBehaviour meteor = Game.Find<ObstacleBehaviour>("Meteor(Clone)");
		// Damage is ten times the level digit ending the clip's name: Fire3 does 30.
		Assert.Equal(10 * (meteor.meteorSprite.CurrentClip.name.Last() - '0'), meteor.damage);
		float from = meteor.transform.position.x;
		Game.Run("wait 0.1");
		// It covers over 20 units in 0.1 s towards the ship.
		Assert.True(meteor.transform.position.x < from - 20);
	}

	[Fact]
	public void AMeteorHitExplodesHurtsAndShowsItOnTheBars() {
		Fly();
		ObstacleBehaviour meteor = Meteor("Fire", 2);
		Game.Run("wait 0.2", "show");
		string output = Game.Output.ToString();
		// Fire 2 against the Stone ship does 20, taking life from 100 to 80.
		Assert.Equal(80, Ship.life);
		Assert.Equal("Explode", meteor.meteorSprite.CurrentClip.name);
		Assert.Equal(1, Game.Count("sound: SfxPlayer plays sfx_starship_collision"));
		// One at redDegen, one at the meteor, each risen a little.
		Assert.Matches("show: DamageHud\\(Clone\\) \\(-300, 26\\d.* text=\"-20\"", output);
		Assert.Matches("show: DamageHud\\(Clone\\) \\(-3\\d\\d[.\\d]*, [1-9][.\\d]*, 0\\) text=\"-20\"", output);
		// Growing from 1 towards the layout's zoom, 1.5.
		Assert.InRange(GameObject.Find("DamageHud(Clone)").transform.localScale.x, 1.01f, 1.49f);
		Assert.Equal(0.2f, GameObject.Find("LifeBar").transform.localScale.x, 3);
		// redDegen shows the lost part, shrinking until it is empty 1.5 s after the hit.
		Assert.InRange(GameObject.Find("redDegen").transform.localScale.x, 0.1f, 0.2f);
		Game.Run("wait 0.5");
		// 0.7 s after the hit the meteor is gone and the popup has faded out.
		Assert.False(meteor);
		Assert.Equal(0, Game.Find<TextMesh>("DamageHud(Clone)").color.a);
		Game.Run("wait 1");
		Assert.Equal(0, GameObject.Find("redDegen").transform.localScale.x);
		// At 80 life the ship does not malfunction.
		Assert.Equal(0, Game.Count("sfx_starship_malfunction"));

		Meteor("Ice", 3);
		Game.Run("wait 0.2");
		// Ice 3 is not of the ship's element, so it does the full 30, 80 to 50, and tints the
		// ship.
		Assert.Equal(50, Ship.life);
		Assert.True(Ship.renderer.color.g < 1);
		Game.Run("wait 3");
		// At 50 life the malfunction sound plays twice in 3 s.
		Assert.Equal(2, Game.Count("sound: SfxPlayer plays sfx_starship_malfunction"));
	}

	[Fact]
	public void EnergyOfTheShipsElementHealsAndAnotherChangesTheElement() {
		Fly();
		// Fire 3 leaves 70; the StoneEnergy below, of the ship's own element, heals the 30 back.
		Meteor("Fire", 3);
		Game.Run("wait 1.2");
		ObstacleBehaviour energy = Meteor("StoneEnergy", -1);
		Game.Run("wait 0.2");
		Assert.Equal(100, Ship.life);
		Assert.False(energy);
		TextMesh heal = Game.Find<TextMesh>("DamageHud(Clone)");
		Assert.Equal("+30", heal.text);
		// The popup takes the energy's healing colour.
		Assert.Equal(energy.healingColor.r, heal.color.r);

		Meteor("IceEnergy", -1);
		Game.Run("wait 0.2");
		// Energy of another element turns the ship to Ice and switches its trails; each energy so
		// far has played the change sound.
		Assert.Equal("Ice", Ship.type);
		Assert.Equal("Transform", Ship.tk2dAnim.CurrentClip.name);
		Assert.True(Ship.iceTrail.isPlaying && !Ship.stoneTrail.isPlaying);
		Assert.Equal(2, Game.Count("sound: SfxPlayer plays sfx_starship_change"));

		// Without the life bar's redDegen, energy still heals, with its popup at the orb only.
		Meteor("Fire", 2);
		Game.Run("wait 1.2");
		GameObject.Find("redDegen").SetActive(false);
		Meteor("IceEnergy", -1);
		Game.Run("wait 0.2");
		// The Ice ship takes the full 20 from Fire 2, and IceEnergy heals it back to 100.
		Assert.Equal(100, Ship.life);
		Assert.Equal("+20", Game.Find<TextMesh>("DamageHud(Clone)").text);
		Assert.Equal(3, Game.Count("sound: SfxPlayer plays sfx_starship_change"));
	}

	[Fact]
	public void DashPushesTheShipEmptiesTheBarAndShieldsItFromMeteors() {
		Fly();
		float x = Ship.transform.position.x;
		// The press frame's Update keeps the key for the next physics step.
		Game.Run("press LeftShift", "wait 0.02");
		// The dash starts and empties the boost.
		Assert.True(Ship.inBoost && Ship.burstStone.isPlaying);
		Assert.Equal(0, Ship.boost);
		// The dash sound is counted from two sources.
		Assert.Equal(2, Game.Count("plays sfx_starship_dash"));
		Assert.Equal(1, Game.Count("sound: Player plays starship_burst"));
		ObstacleBehaviour meteor = Meteor("Fire", 3, 150);
		Game.Run("wait 0.2");
		// A meteor met during the dash explodes without harm to the ship.
		Assert.Equal("Explode", meteor.meteorSprite.CurrentClip.name);
		Assert.Equal(100, Ship.life);
		Game.Run("wait 1.34");
		Assert.False(Ship.inBoost);
		// 1.54 s after the press the dash is over and has carried the ship more than 400 forward.
		Assert.True(Ship.transform.position.x > x + 400);
		Game.Run("wait 1", "press LeftShift");
		Assert.False(Ship.inBoost);
		// A second later boost is only back near 5, and the press starts no dash.
		Assert.InRange(Ship.boost, 4.9f, 5.2f);
		Assert.Equal(0.95f, GameObject.Find("BoostBar").transform.localScale.x, 1);
	}

	[Fact]
	public void ClearingStretchesTheShipFadesInTheWallAndLoadsTheInterludeWithTheRun() {
		Fly();
		Ship.type = "Fire";
		// Space, 2 s after control is given, starts the clearing.
		Game.Run("wait 2", "press Space", "wait 0.02");
		Assert.True(Ship.inClearingStage);
		Game.Run("wait 1");
		Assert.True(Ship.transform.localScale.x > 10 && Ship.transform.localScale.y < 1);
		Assert.InRange(Game.Find<SpriteRenderer>("FadeWall").color.a, 0.5f, 0.7f);
		Assert.True(Game.Find<AudioSource>("SoundManager").volume < 1);
		int score = Ship.score;
		// The load comes 1.1 to 1.2 s after the checks above.
		Assert.InRange(UntilLoaded(), 1.1f, 1.2f);
		Assert.Equal("InterludeScene", Application.loadedLevelName);
		Assert.Equal(1, PassOnParamerters.currentStage);
		// The score keeps rising at about 15 a second through that wait: 16 to 18 more.
		Assert.InRange(PassOnParamerters.score, score + 16, score + 18);
		Assert.Equal(100, PassOnParamerters.boost);
		Assert.Equal("Fire", PassOnParamerters.aircraft);
		// A cleared stage sets neither flag, unlike a death.
		Assert.False(PassOnParamerters.startGame || PassOnParamerters.gameOver);
	}

	[Fact]
	public void DeathExplodesTheShipAndLoadsTheInterludeAsGameOverWithStone() {
		Fly();
		// Ice at 20 life, so Fire 2's full 20 ends it.
		Ship.type = "Ice";
		Ship.life = 20;
		Meteor("Fire", 2);
		while (Ship.life > 0) Engine.Frame();
		Assert.True(Ship.explosion.isPlaying);
		Game.Run("wait 2.56");
		GameObject destruction = GameObject.Find("FinalDestruction(Clone)");
		// 2.56 s on, the final destruction stands at the ship's z minus 3.
		Assert.Equal(Ship.transform.position.z - 3, destruction.transform.position.z);
		Assert.True(!Ship.collider.enabled && Ship.renderer.enabled);
		Game.Run("wait 0.46");
		// The ship is hidden 3.02 s after the killing hit.
		Assert.False(Ship.renderer.enabled);
		Assert.True(Game.Find<AudioSource>("SoundManager").volume < 1);
		// The load takes about 2 s more.
		Assert.InRange(UntilLoaded(), 1.9f, 2.1f);
		Assert.Equal("InterludeScene", Application.loadedLevelName);
		Assert.True(PassOnParamerters.gameOver && PassOnParamerters.startGame);
		// The next run starts as Stone, whatever the ship was.
		Assert.Equal("Stone", PassOnParamerters.aircraft);
	}

	/// <summary>A meteor of the ship's element does half its damage; antimatter is never of it.</summary>
	[Theory]
	[InlineData("Stone", 3, 85, "-15")]
	[InlineData("Ice", 3, 70, "-30")]
	[InlineData("AntMat", -1, 90, "-10")]
	public void SameElementHalvesTheDamage(string type, int level, float life, string popup) {
		Fly();
		// On the Stone ship, Stone 3 does half of 30, leaving 85; Ice 3 does the full 30;
		// antimatter does 10.
		Meteor(type, level);
		Game.Run("wait 0.2");
		Assert.Equal(life, Ship.life);
		Assert.Equal(popup, Game.Find<TextMesh>("DamageHud(Clone)").text);
	}

	/// <summary>Weights are relative: zero weights leave one kind only.</summary>
	[Theory]
	[InlineData(100, 0, 0, 0, 0, 0, "^AntMat$")]
	[InlineData(0, 0, 1, 0, 1, 0, "^Fire[123]$")]
	[InlineData(0, 0, 50, 0, 0, 50, "^Ice[123]$")]
	[InlineData(0, 5, 0, 5, 0, 0, "^StoneEnergy$")]
	public void SpawnWeightsCanLeaveOneKindOnly(float am, float e, float m, float ms, float mf, float mi, string clip) {
		Fly();
		// Thirty draws with the row's weights; every object shown must carry the row's clip.
		for (int i = 0; i < 30; i++) EventsManager.instance.GenerateObject(am, e, m, ms, mf, mi);
		Game.Run("show");
		string[] clips = Regex.Matches(Game.Output.ToString(), @"show: (Meteor|Energy|AntiMatter).* clip=(\w+)").Select(x => x.Groups[2].Value).ToArray();
		Assert.Equal(30, clips.Length);
		Assert.All(clips, c => Assert.Matches(clip, c));
	}

	[Theory]
	[InlineData("Stone1", 4)]
	[InlineData("Explode", 0.5f)]
	public void AnObjectGoesWhenItsClipEnds(string clip, float length) {
		Fly();
		ObstacleBehaviour meteor = Meteor("Stone", 1);
		// Far out of the play area and standing still, so only the clip's end can remove it.
		meteor.transform.position = new Vector3(0, 2000, 0);
		meteor.direction = Vector3.zero;
		meteor.meteorSprite.Play(clip);
		// 0.04 s short of the clip's length it is still there, and 0.04 s later it is gone.
		Engine.Run(length - 0.04f);
		Assert.True(meteor);
		Engine.Run(0.04f);
		Assert.False(meteor);
	}

	[Theory]
	[InlineData("W", 0, 280)]
	[InlineData("DownArrow", 0, -280)]
	[InlineData("A", -440, 0)]
	[InlineData("RightArrow", 260, 0)]
	public void TheGameAreaKeepsTheShipIn(string key, float x, float y) {
		Fly();
		// After 5 s of holding, the ship rests against the edge; on the other axis it stays where
		// the entry left it, at −385 or 0.
		Game.Run("hold " + key, "wait 5");
		Vector3 at = Ship.transform.position;
		Assert.Equal(x == 0 ? -385 : x, at.x, 0);
		Assert.Equal(y, at.y, 0);
	}
}
