/*
 * Starts the game, advances it with text commands and checks that the menu panel settles at y 0,
 * menu music and a page view appear in the output, and the player's nick name is set.
 */
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void StartingTheGameShowsTheMainMenu() {
		Game.Start();
		Game.Run("wait 0.5");
		// Half a second in, the panel must still be between its start and its resting y of 0, not
		// at either end.
		Assert.InRange(GameObject.Find("MenuPanel").transform.position.y, -11.9f, -0.1f);
		Game.Run("wait 1.5", "show");
		string output = Game.Output.ToString();

		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("sound: SoundManager plays menu_theme at volume 1", output);
		Assert.Contains("page: _gaq.push([\"_trackPageview\", \"menu/inicio.html\"])", output);
		Assert.Equal(-480, Game.Find<GUITexture>("FadeEffect").pixelInset.x);
		Assert.Equal(0, GameObject.Find("MenuPanel").transform.position.y);
		Assert.Equal("[TEST] Nick Name", PlayerDataControl.data.nickName);
	}
}
