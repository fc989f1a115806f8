using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, with its output kept for the test to read.</summary>
public static class Game {
	public static StringWriter Output;

	public static void Start(string scene = "MainMenu") {
		_ = Scores.Server;
		WWWCaller.response = "No Response";
		Engine.Reset();
		Engine.Out = Output = new StringWriter();
		PassOnParamerters.score = 0;
		PassOnParamerters.currentStage = 0;
		PassOnParamerters.gameOver = false;
		PassOnParamerters.startGame = true;
		Scenes.Register();
		Engine.Start(scene);
	}

	public static void Run(params string[] commands) {
		foreach (string command in commands) Commands.Execute(command);
	}

	/// <summary>Runs body with a player's machine set to the named culture, then sets it back.</summary>
	public static void InCulture(string name, System.Action body) {
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo(name);
		try { body(); } finally { CultureInfo.CurrentCulture = before; }
	}

	/// <summary>How many times the text stands in the output so far.</summary>
	public static int Count(string text) { return Regex.Matches(Output.ToString(), Regex.Escape(text)).Count; }

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
