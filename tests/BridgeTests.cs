/*
 * Checks the links between game and page: the ranking scene's debug console, the TestWWW scene's
 * raw reply, WebMediator's calls in each direction, the JSON that callMethod hands to the portal,
 * and FadeEffect's swipe-in. Each test starts its own scene through Game and reads Game.Output,
 * the text log of shows, page calls and cursor changes.
 */
using UnityEngine;
using Xunit;

public class BridgeTests {
	[Fact]
	public void TheRankingsDebugConsoleShowsWhatTheGameAppendsUntilCleared() {
		Game.Start("Ranking");
		Game.Run("wait 1", "show");
		// The box holds everything appended since the scene started, ending in the ranking reply;
		// "wait 1" gives the request time to answer.
		Assert.Matches("show: gui box \\[10, 10, 2000, 2000\\] \"teste\n(.*\n)*loaded.\nresponse: \\{\"ranking\":\\[", Game.Output.ToString());

		DebugConsole.Clear();
		// One frame after Clear, the box is drawn again, empty.
		Game.Run("wait 0.02", "show");
		Assert.EndsWith("show: gui box [10, 10, 2000, 2000] \"\"\n", Game.Output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void TestWWWShowsTheRawRankingReply() {
		// A fresh name makes the saved entry this test's own on a server that all tests share, so
		// the reply must list it.
		string player = "www" + System.Guid.NewGuid().ToString("N").Substring(0, 6);
		RankingTests.Save(player, 5);
		Game.Start("TestWWW");
		Game.Run("wait 1", "show");
		string reply = WWWCaller.response;

		Assert.StartsWith("{\"ranking\":[", reply);
		Assert.Contains("\"player\":\"" + player + "\"", reply);
		Assert.Contains("show: gui label [0, 0, 100, 30] \"" + reply + "\"", Game.Output.ToString());
	}

	[Fact]
	public void WebMediatorCarriesThePagesCallsBothWays() {
		Game.Start("Ranking");
		WebMediator mediator = Game.Find<WebMediator>("WebMediator");
		// Each call to the page leaves the mediator waiting until the page calls back in through
		// JavaScriptToUnity.
		mediator.UnityToJavaScript("showAd");
		Assert.True(mediator.WaitingWebPageResponse);
		Game.Run("send WebMediator JavaScriptToUnity disable_cursor");
		Assert.False(mediator.WaitingWebPageResponse);
		mediator.UnityToJavaScript("share", "a b", "c");
		Assert.True(mediator.WaitingWebPageResponse);
		Game.Run("send WebMediator JavaScriptToUnity enable_cursor");
		Assert.False(mediator.WaitingWebPageResponse);

		Assert.Contains("page: showAd()\ncursor: hidden\npage: share(\"a b\",\"c\")\ncursor: shown\n", Game.Output.ToString().Replace("\r", ""));
	}

	[Theory]
	[InlineData("[\"a\",2]", "a", 2)]
	[InlineData("[-7,40]", -7, 40)]
	[InlineData("[\"a\",null]", "a", null)]
	[InlineData("[\"\\u0022a\\u0022 \\\\ b\",true,1.5]", "\"a\" \\ b", true, 1.5f)]
	public void CallMethodHandsItsArgumentsToThePortalAsJson(string json, params object[] args) {
		Game.Start();
		Game.InCulture("de-DE", () => AbstractPlayerDataReceiver.callMethod("f", args));
		Assert.Contains("log: portal callMethod: f " + json + "\n", Game.Output.ToString().Replace("\r", ""));
	}

	[Fact]
	public void SwipeInSlidesTheOverlayFromTheRightToTheCentreThenCallsTheHandlerOnce() {
		Game.Start();
		Game.Run("wait 1.1");
		GUITexture overlay = Game.Find<GUITexture>("FadeEffect");
		int calls = 0;
		FadeEffect.Instance.StartSwipeInAnimation(() => calls++);
		// The overlay starts at 1440 px and ends at 480; half a second in, it is somewhere between
		// the two.
		Assert.Equal(1440, overlay.pixelInset.x);
		Game.Run("wait 0.5");
		Assert.InRange(overlay.pixelInset.x, 481, 1439);
		Assert.Equal(0, calls);
		Game.Run("wait 1");
		Assert.Equal(480, overlay.pixelInset.x);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void ASecondSwipeInStartedBeforeTheFirstEndsCallsTheHandlerOnceOnly() {
		Game.Start();
		int calls = 0;
		FadeEffect.Instance.StartSwipeInAnimation(() => calls++);
		Game.Run("wait 0.5");
		// Across both starts and 2.5 s in all, the handler runs just once.
		FadeEffect.Instance.StartSwipeInAnimation(() => calls++);
		Game.Run("wait 2");
		Assert.Equal(1, calls);
	}
}
