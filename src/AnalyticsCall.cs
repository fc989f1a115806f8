/*
 * Sends page-view tracking calls to the hosting web page by evaluating JavaScript, with the path
 * built as name/method.html, so Play with name "level1" tracks "level1/jogar.html". Start can fire
 * either call, and the instance methods skip an empty name.
 */
using UnityEngine;

public class AnalyticsCall : MonoBehaviour {

	public enum Action { NONE, PLAY, INICIO }

	public string name;
	public Action onStartAction;

	public void Start() {
		switch (onStartAction) {
		case Action.PLAY:
			Play();
			break;
		case Action.INICIO:
			Inicio();
			break;
		}
	}

	public void Play() {
		if (string.IsNullOrEmpty(name)) return;
		Play(name);
	}

	public static void Play(string name) {
		Call("jogar", name);
	}

	public void Inicio() {
		if (string.IsNullOrEmpty(name)) return;
		Inicio(name);
	}

	public static void Inicio(string name) {
		Call("inicio", name);
	}

	static void Call(string method, string name = "") {
		Application.ExternalEval("_gaq.push([\"_trackPageview\", \"" + Escape(name) + "/" + Escape(method) + ".html\"])");
	}

	static string Escape(string value) {
		// Backslashes are escaped first so the backslashes added for quotes and line breaks are
		// not escaped a second time.
		if (string.IsNullOrEmpty(value)) return value;
		return value.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r");
	}
}
