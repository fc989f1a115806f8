using System;

/// <summary>
/// One scores server stand-in for the whole test process, reached as the http_proxy: the first use
/// starts it and sets http_proxy, which must come before any WWW (HttpClient reads it once).
/// </summary>
public static class Scores {
	static ScoresServer server;

	public static ScoresServer Server {
		get {
			if (server == null) {
				server = new ScoresServer(0);
				Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
			}
			return server;
		}
	}
}
