/*
 * Clicks through the main menu as a player does: the help panel's screens and close buttons, the
 * sound toggle and how it lasts across a reload, hover and pressed sprites with the cursor they
 * set, Exit, and the planet, star and hint animations. Buttons are reached by object name, and
 * each test waits 2 s (1 s in the last) before acting.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// The name of the sprite that the named object shows now.
	/// </summary>
	static string Shown(string name) { return Game.Find<tk2dSprite>(name).CurrentSpriteName; }

	[Fact]
	public void HelpStepsThroughItsScreensToTheEndAndCloses() {
		Game.Start();
		Game.Run("wait 2", "click HelpButton", "wait 0.1");
		Assert.Equal("help_1", Shown("HelpScreen"));
		Assert.Null(GameObject.Find("HelpPlayButton"));

		Game.Run("click HelpNextButton", "click HelpNextButton", "wait 0.1");
		Assert.Equal("help_3", Shown("HelpScreen"));
		Assert.Null(GameObject.Find("HelpNextButton"));
		Assert.NotNull(GameObject.Find("HelpPlayButton"));
		// Only the two Next clicks count here; Close adds the third.
		Assert.Equal(2, Game.Count("sound: SfxPlayer plays sfx_button at volume 1"));

		Game.Run("click HelpCloseButton", "wait 0.1");
		Assert.Null(GameObject.Find("HelpScreen"));
		Assert.Equal(3, Game.Count("sound: SfxPlayer plays sfx_button at volume 1"));
	}

	[Theory]
	[InlineData(0, "HelpBackButton")]
	[InlineData(2, "HelpCloseButton")]
	public void ClosedHelpOpensAgainOnItsFirstScreen(int steps, string closer) {
		Game.Start();
		Game.Run("wait 2", "click HelpButton", "wait 0.1");
		// The panel is kept from before closing, to check that the closed panel leaves its Play
		// button active while the reopened one hides it.
		HelpScreenNavigation closed = Game.Find<HelpScreenNavigation>("HelpPanel(Clone)");
		for (int i = 0; i < steps; i++) Game.Run("click HelpNextButton");
		Game.Run("click " + closer, "wait 0.1");
		Assert.Null(GameObject.Find("HelpScreen"));
		Assert.True(closed.playButton.activeSelf);

		Game.Run("click HelpButton", "wait 0.1");
		Assert.Equal("help_1", Shown("HelpScreen"));
		Assert.NotNull(GameObject.Find("HelpNextButton"));
		Assert.Null(GameObject.Find("HelpPlayButton"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutes() {
		Game.Start();
		Game.Run("wait 2", "click SoundButton", "click HelpButton", "click HelpNextButton");
		tk2dButton button = Game.Find<tk2dButton>("SoundButton");
		// Muted, the next button sound plays at volume 0.
		Assert.Equal(1, Game.Count("sound: SfxPlayer plays sfx_button at volume 0"));
		Assert.Equal(("soundOff", "soundOffClicked"), (button.buttonUpSprite, button.buttonDownSprite));
		Assert.Equal("soundOff", Shown("SoundButton"));

		Game.Run("click SoundButton", "click HelpNextButton");
		Assert.Equal(1, Game.Count("sound: SfxPlayer plays sfx_button at volume 1"));
		// Unmuted, the music source and the listener together give full volume.
		Assert.Equal(1, Game.Find<AudioSource>("SoundManager").volume * AudioListener.volume);
		Assert.Equal(("soundOn", "soundOnClicked"), (button.buttonUpSprite, button.buttonDownSprite));
	}

	[Fact]
	public void MuteOutlivesAReloadOfTheMenu() {
		Game.Start();
		// BackToMenu reloads the menu; the mute is kept, so the reloaded button starts on
		// soundOff.
		Game.Run("wait 2", "click SoundButton", "send MainMenuNavigation BackToMenu", "wait 2");
		Assert.Equal("soundOff", Shown("SoundButton"));

		Game.Run("click SoundButton");
		// One click unmutes, and the listener is back at 1.
		Assert.Equal(1, AudioListener.volume);
	}

	[Fact]
	public void HoverShowsTheHoverSpriteAndHandCursor() {
		Game.Start();
		// Screen pixel (480, 448) lies over PlayButton.
		Game.Run("wait 2", "mouse 480 448", "wait 0.1");
		Assert.Equal("PlayButton_hover", Shown("PlayButton"));
		// The cursor line is the last thing written.
		Assert.EndsWith("cursor: cursor_hand\n", Game.Output.ToString().Replace("\r", ""));

		Game.Run("mouse 100 100", "wait 0.1");
		Assert.Equal("PlayButton_up", Shown("PlayButton"));
		Assert.EndsWith("cursor: system\n", Game.Output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void APressedButtonKeepsItsDownSpriteUnderThePointer() {
		Game.Start();
		// Held down over HelpButton at (480, 384), the button stays on its down sprite.
		Game.Run("wait 2", "mouse 480 384", "wait 0.1", "hold Mouse0", "wait 0.1");
		Assert.Equal("HelpButton_down", Shown("HelpButton"));
	}

	[Fact]
	public void ExitQuits() {
		Game.Start();
		Game.Run("wait 2", "click ExitButton");
		Assert.True(Engine.QuitRequested);
		Assert.EndsWith("quit\n", Game.Output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void PlanetTurnsWhileStarAndHintFadeInAndOut() {
		Game.Start();
		Game.Run("wait 1", "show", "wait 1", "show");
		string[] Values(string pattern) { return Regex.Matches(Game.Output.ToString(), pattern).Select(m => m.Groups[1].Value).ToArray(); }
		// The planet turns 10 degrees a second, 10 at 1 s and 20 at 2 s, while star and hint go
		// from alpha 0.98 to 0.04 in the same second.
		Assert.Equal(new[] { "10", "20" }, Values(@"show: MenuPlanet .* angle=(\S+)"));
		Assert.Equal(new[] { "0.98", "0.04" }, Values(@"show: MenuStar .* alpha=(\S+)"));
		Assert.Equal(new[] { "0.98", "0.04" }, Values(@"show: MenuHint .* alpha=(\S+)"));
	}
}
