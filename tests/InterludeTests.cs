/*
 * Drives InterludeScene from the state a stage leaves in PassOnParamerters: the next stage with
 * its number and score, game over with the score saved through PlayerDataManager and WebMediator,
 * the two endings chosen by stage and score, and the way on to MainScene or the menu. Each test
 * goes through Interlude, which loads the scene from a started menu, and then presses Space and
 * waits.
 */
using UnityEngine;
using Xunit;

public class InterludeTests {
	/// <summary>
	/// Reaches the interlude as the stage scene hands on: the menu first (it takes the portal's
	/// player data), then the carried state and the load.
	/// </summary>
	static void Interlude(bool gameOver, int stage, int score) {
		Game.Start();
		Game.Run("wait 0.02");
		PassOnParamerters.gameOver = gameOver;
		PassOnParamerters.currentStage = stage;
		PassOnParamerters.score = score;
		// Game over sets startGame too, as a death on the stage does; a cleared stage leaves both
		// flags false.
		PassOnParamerters.startGame = gameOver;
		PassOnParamerters.aircraft = "Stone";
		LevelLoader.LoadLevel("InterludeScene");
		// One frame lets the interlude's scripts start.
		Game.Run("wait 0.02");
	}

	[Fact]
	public void NextStageShowsTheStageThenTheShipGoesOnWithTheRun() {
		Interlude(false, 3, 420);
		// This is set after the load, yet the ship that enters MainScene is Fire, so the type is
		// read on the way on and not when the interlude starts.
		PassOnParamerters.aircraft = "Fire";
		Game.Run("wait 0.02", "show");
		// The stage number is padded to two digits.
		Assert.Contains("show: Stage (0, 1, -1) text=\"03\"", Game.Output.ToString());
		Assert.Contains("show: ValueScore (0, -1, -1) text=\"420\"", Game.Output.ToString());

		// Space starts a fade that is half done at 0.5 s and loads MainScene at 1 s.
		Game.Run("press Space", "wait 0.5");
		Assert.InRange(Game.Find<SpriteRenderer>("FadeWall").color.a, 0.45f, 0.55f);
		Game.Run("wait 0.5");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Game.Run("wait 0.1");
		PlayerBehaviour ship = Game.Find<PlayerBehaviour>("Player");
		StageController stage = StageController.instance;
		// Up to 2 points more than 420, because the ship scores while flying the 0.1 s.
		Assert.InRange(ship.score, 420, 422);
		Assert.Equal("Fire", ship.type);
		Assert.Equal(3, stage.currentStage);
		// The stage text shows currentStage plus one: 3 shows "4".
		Assert.Equal("4", Game.Find<tk2dTextMesh>("StageText").text);
		// 300 points or more on another stage keep the drawn themes.
		Assert.NotEqual("faseBuracoNegro", stage.stage[stage.stageType]);
	}

	[Fact]
	public void GameOverSavesTheRunsScoreAndLeadsBackToTheMenu() {
		Interlude(true, 3, 417);

		// WebMediator's Awake has sent the save: this run's score as PlayerData's JSON.
		Assert.Equal(PlayerDataManager.State.SAVING, PlayerDataManager.Instance.state);
		// The saved data carries the test's player name, the game and this run's score of 417.
		string json = "{\"id_player\":0,\"player\":\"[TEST] Nick Name\",\"game\":\"star_triad\",\"score\":417,\"stage\":0}";
		Assert.Equal(json, PlayerData.Serialize(PlayerDataManager.Instance.PlayerData));
		Game.Run("wait 0.06", "show");
		string output = Game.Output.ToString();

		Assert.Contains("show: ValueScore (0, -1, -1) text=\"417\"", output);
		Assert.NotNull(GameObject.Find("GameOver(Clone)"));
		// 0.06 s later the save has come back: the state is READY and the reply is the same JSON
		// with a date added.
		Assert.Equal(PlayerDataManager.State.READY, PlayerDataManager.Instance.state);
		Assert.StartsWith(json.TrimEnd('}') + ",\"date\":", WebMediator.Instance.ServerResponse);
		Assert.Equal(417, PlayerDataManager.Instance.PlayerData.score);
		Assert.Contains("{\"player\":\"[TEST] Nick Name\",\"score\":417,", Scores.Server.Answer("/generic/get_ranking/star_triad"));
		Assert.Matches("log: portal updateData: score=417 timeSpent=[0-9.]+ stage=0", output);
		// The portal may hand on the base URL only after Start's Reset: game over still saves.
		Game.Run("send WebMediator baseURLReceived " + WebMediator.Instance.url);
		Assert.Equal(PlayerDataManager.State.SAVING, PlayerDataManager.Instance.state);

		// Space after game over leads back to level 0 with the flags set for a new run.
		Game.Run("press Space", "wait 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(PassOnParamerters.startGame);
		Assert.False(PassOnParamerters.gameOver);
	}

	[Theory]
	[InlineData(4, 299, "HalfEnding")]
	[InlineData(5, 300, "Ending")]
	public void EndingsShowTheirScreenAndLeadBackToTheMenuWithTheRunReset(int stage, int score, string screen) {
		// Stage 4 with 299 points gives HalfEnding; stage 5 with 300 gives Ending.
		Interlude(false, stage, score);
		Game.Run("wait 0.02");

		Assert.NotNull(GameObject.Find(screen + "(Clone)"));
		Assert.Null(GameObject.Find("Stage"));
		Assert.Equal(score.ToString(), Game.Find<tk2dTextMesh>("ValueScore").text);
		// The carried score and stage are already reset while the screen still shows the score.
		Assert.Equal(0, PassOnParamerters.score);
		Assert.Equal(0, PassOnParamerters.currentStage);
		Game.Run("press Space", "wait 0.98");
		// At 0.98 s the game is on level 2, and 0.04 s later on the menu, with no save begun.
		Assert.Equal(2, Application.loadedLevel);
		Game.Run("wait 0.04");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(PlayerDataManager.State.IDLE, PlayerDataManager.Instance.state);
	}

	[Fact]
	public void Stage4With300PointsGoesOnToTheBlackHole() {
		Interlude(false, 4, 300);
		Game.Run("wait 0.02");
		Assert.Equal("04", Game.Find<tk2dTextMesh>("Stage").text);

		// 1.02 s after Space, MainScene runs on faseBuracoNegro, with antiMatterProb at 90 against
		// 5 for each of the others.
		Game.Run("press Space", "wait 1.02");
		Assert.Equal("MainScene", Application.loadedLevelName);
		StageController stage = StageController.instance;
		Assert.Equal("faseBuracoNegro", stage.stage[stage.stageType]);
		Assert.Equal("faseBuracoNegro", stage.currentBg1.CurrentSpriteName);
		Assert.Equal(new[] { 5f, 90f, 5f }, new[] { stage.energyProb, stage.antiMatterProb, stage.meteorProb });
	}

	/// <summary>Game over comes first: it shows even where an ending would.</summary>
	[Theory]
	[InlineData(4, 120)]
	[InlineData(5, 420)]
	public void GameOverOutranksTheEndings(int stage, int score) {
		Interlude(true, stage, score);
		Game.Run("wait 0.02");

		Assert.NotNull(GameObject.Find("GameOver(Clone)"));
		Assert.Null(GameObject.Find("HalfEnding(Clone)"));
		Assert.Null(GameObject.Find("Ending(Clone)"));
	}
}
