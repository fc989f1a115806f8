/*
 * Checks the ranking scene against the scores server: rows in the server's order with number,
 * name, score and date, the scroll bar that drags the rows and shows only those in view, no bar
 * under seven rows, the Back button, and which entries DeserializeRanking keeps. Entries saved by
 * any test stay on the one server, so each test marks its own with a random tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RankingTests {
	/// <summary>Saves an entry on the scores server with an HTTP GET to its set_score address.</summary>
	public static void Save(string player, int score) {
		_ = Scores.Server;
		// The entry goes as JSON in the q parameter, escaped for the URL.
		new WWW("http://scores.example/generic/set_score/star_triad/?q=" + WWW.EscapeURL("{\"player\":\"" + player + "\",\"score\":" + score + ",\"stage\":1}"));
	}

	/// <summary>From the menu, as a player does; the rows in the ranking's order.</summary>
	static List<RankText> OpenRanking() {
		Game.Start();
		// 1 s on the menu, then 1 s for the ranking's request to answer.
		Game.Run("wait 1", "click HighScoreButton", "wait 1");
		return GameObject.Find("Ranking").GetComponentsInChildren<RankText>().ToList();
	}

	static string Tag() { return "t" + Guid.NewGuid().ToString("N").Substring(0, 6); }

	[Fact]
	public void TheHighScoreButtonShowsOneRowPerSavedScoreInTheServersOrder() {
		string tag = Tag();
		Save(tag + "Ann", 900);
		Save(tag + "Bob", 2500);
		Save(tag + "Cy", 1700);
		List<RankText> rows = OpenRanking();
		Game.Run("show");

		Assert.Equal("Ranking", Application.loadedLevelName);
		float top = rows[0].transform.position.y;
		for (int i = 0; i < rows.Count; i++) {
			Assert.Equal((i + 1) + ".", rows[i].pos.text);
			// Row i sits 0.8 below the first, so row 3 is 2.4 lower.
			Assert.Equal(top - 0.8f * i, rows[i].transform.position.y, 3);
		}
		// Names are shown with a leading space.
		List<RankText> mine = rows.Where(r => r.name.text.StartsWith(" " + tag)).ToList();
		Assert.Equal(new[] { " " + tag + "Bob", " " + tag + "Cy", " " + tag + "Ann" }, mine.Select(r => r.name.text));
		Assert.Equal(new[] { "2500", "1700", "900" }, mine.Select(r => r.score.text));
		// Dates show as two digits, two digits, the current year and the time.
		Assert.All(mine, r => Assert.Matches(@"^\d\d-\d\d-" + DateTime.Now.Year + @" \d\d:\d\d:\d\d$", r.date.text));
		Assert.Contains("text=\" " + tag + "Bob\"", Game.Output.ToString());
	}

	[Fact]
	public void DraggingTheKnobMovesItWithinItsRangeAndTheRowsWithIt() {
		string tag = Tag();
		for (int i = 0; i < 10; i++) Save(tag + i, 10 + i);
		List<RankText> rows = OpenRanking();
		Transform knob = GameObject.Find("ScrollBar").transform, rank = GameObject.Find("Ranking").transform;
		// With this test's 10 rows and no others, slide is 0.8 × 10 − 4 = 4; rows saved by other
		// tests make it larger.
		float top = rank.position.y, slide = 0.8f * rows.Count - 4;
		// A row's four texts are active exactly when its y lies within the view's bounds.
		Action inView = () => Assert.All(rows, r => Assert.Equal(r.transform.position.y <= 7.81629f && r.transform.position.y >= -7.381832f,
			r.name.gameObject.activeSelf && r.pos.gameObject.activeSelf && r.score.gameObject.activeSelf && r.date.gameObject.activeSelf));

		// The knob's centre is (6.5, 3): screen pixel (896, 512). Pulled past the bottom, it stops at -3.
		Game.Run("mouse 896 512", "hold Mouse0", "wait 0.02", "mouse 896 64", "wait 0.04");
		Assert.Equal(-3, knob.position.y);
		// At the bottom stop the rows have moved the whole slide, to top − slide.
		Assert.Equal(top - slide, rank.position.y, 3);
		inView();
		RankText hidden = rows.First(r => !r.name.gameObject.activeSelf);

		// Back past the top, it stops at 3 with the rows where they were laid out.
		Game.Run("mouse 896 600", "wait 0.04", "release Mouse0", "wait 0.02");
		Assert.Equal(3, knob.position.y);
		Assert.Equal(top, rank.position.y, 3);
		inView();
		// The row hidden at the bottom is shown again at the top.
		Assert.True(hidden.date.gameObject.activeSelf);
	}

	[Fact]
	public void WithFewerThanSevenRowsTheScrollBarGoes() {
		Game.Start();
		Game.Run("wait 1");
		// The portal's mailbox answers before the server does.
		WWWCaller.response = "{\"ranking\":[{\"player\":\"a\",\"score\":3},{\"player\":\"b\",\"score\":2},{\"player\":\"c\",\"score\":1}]}";
		Game.Run("click HighScoreButton", "wait 1");

		// All three rows of that reply are shown.
		Assert.Equal(3, GameObject.Find("Ranking").GetComponentsInChildren<RankText>().Length);
		Assert.Null(GameObject.Find("ScrollBar"));
	}

	[Fact]
	public void TheBackButtonReturnsToTheMenu() {
		OpenRanking();
		Game.Run("click BackButton", "wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("{'ranking':[{'player':'p','alias':'a','score':5,'date':'x'}]}", "a|5|x")]
	[InlineData("{'ranking':[{'player':'x'},{'player':'y','score':null},{'player':'z','score':1}]}", "z|1|")]
	[InlineData("{'ranking':[{'player':'p','score':'1234.9','date':'2020-01-02 03:04:05'}]}", "p|1234|2020-01-02 03:04:05")]
	[InlineData("{'ranking':[{'player':'p','score':1,'date':'2020-01-02 03:04:05.123'},{'player':'q','score':2,'date':'bad.date'},{'player':'r','score':3}]}", "p|1|02-01-2020 03:04:05")]
	public void DeserializeRankingReadsTheEntriesItCan(string reply, string rows) {
		// Expected rows: an alias shows in place of the player; entries with no score or a null
		// score are left out; the string "1234.9" is read as 1234; a date with fractions shows day
		// first; and of the last reply's three entries only p's is kept.
		Game.Start();
		// A comma-decimal culture with dot grouping reads "1234.9" as 12349 unless told otherwise.
		Game.InCulture("de-DE", () => {
			List<PlayerData> ranking = PlayerData.DeserializeRanking(reply.Replace('\'', '"'));
			Assert.Equal(rows, string.Join(";", ranking.Select(d => d.player + "|" + d.score + "|" + d.date)));
		});
	}
}
