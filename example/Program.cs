using System;
using UnityEngine;

/// <summary>
/// Starts the game at MainMenu (or the scene named as the argument) and runs the commands read
/// from standard input. --scores-server PORT also starts the scores server stand-in on that port
/// and, unless http_proxy is set, points http_proxy at it.
/// </summary>
public static class Program {
	public static int Main(string[] args) {
		string scene = "MainMenu";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--scores-server" && i + 1 < args.Length) {
				ScoresServer server = new ScoresServer(int.Parse(args[++i]));
				if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("http_proxy")))
					Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
			} else {
				scene = args[i];
			}
		}
		Scenes.Register();
		if (Engine.SceneIndex(scene) < 0) {
			Console.Error.WriteLine("no scene named " + scene);
			return 1;
		}
		Engine.Start(scene);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Commands.Execute(line);
		return 0;
	}
}

/// <summary>The example's commands, one a line.</summary>
public static class Commands {
	public static void Execute(string line) {
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
		case "wait": Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
		case "press":
			Engine.SetKey(Key(w[1]), true);
			Engine.Frame();
			Engine.SetKey(Key(w[1]), false);
			break;
		case "hold": Engine.SetKey(Key(w[1]), true); break;
		case "release": Engine.SetKey(Key(w[1]), false); break;
		case "mouse": Engine.MoveMouse(float.Parse(w[1]), float.Parse(w[2])); break;
		case "click": Click(w[1]); break;
		case "send":
			GameObject target = GameObject.Find(w[1]);
			if (target) target.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
			else Engine.Print("no object named " + w[1]);
			break;
		case "show": Engine.Show(); break;
		default: Engine.Print("unknown command: " + line); break;
		}
	}

	static KeyCode Key(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name); }

	/// <summary>Points at the named object, then presses and releases the left button over it.</summary>
	static void Click(string name) {
		GameObject target = GameObject.Find(name);
		if (!target) { Engine.Print("no object named " + name); return; }
		Vector3 at = Camera.main.WorldToScreenPoint(target.collider ? target.collider.bounds.center : target.transform.position);
		Engine.MoveMouse(at.x, at.y);
		Engine.Frame();
		Engine.SetKey(KeyCode.Mouse0, true);
		Engine.Frame();
		Engine.SetKey(KeyCode.Mouse0, false);
		Engine.Frame();
	}
}
