// Stand-in for the scores server: a small HTTP server bound to loopback on a given port, reached
// as the http_proxy, so it takes any host name in the request. Scores live in memory while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

public sealed class ScoresServer : IDisposable {
	sealed class Entry { public string game, player, date; public int score, stage; }

	readonly TcpListener listener;
	readonly List<Entry> entries = new List<Entry>();

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	/// <summary>Port 0 takes a free one.</summary>
	public ScoresServer(int port) {
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Serve);
	}

	public void Dispose() { listener.Stop(); }

	async Task Serve() {
		while (true) {
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); } catch (Exception) { return; }
			_ = Task.Run(() => Handle(client));
		}
	}

	void Handle(TcpClient client) {
		using (client) {
			NetworkStream stream = client.GetStream();
			StreamReader reader = new StreamReader(stream);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) {}
			string body = null;
			try { if (request.Length > 1) body = Answer(request[1]); } catch (Exception) {}
			byte[] content = Encoding.UTF8.GetBytes(body ?? "not found");
			string head = "HTTP/1.1 " + (body == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: application/json\r\nContent-Length: "
				+ content.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			stream.Write(content);
		}
	}

	/// <summary>The reply to a request target (a whole URL, as a proxy gets it, or a path), or null.</summary>
	public string Answer(string target) {
		Uri uri = new Uri(new Uri("http://localhost/"), target);
		string[] parts = uri.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
		int at = Array.IndexOf(parts, "generic");
		if (at < 0 || at + 2 >= parts.Length) return null;
		string game = parts[at + 2];
		lock (entries) {
			if (parts[at + 1] == "set_score") return Save(game, HttpUtility.ParseQueryString(uri.Query)["q"]);
			if (parts[at + 1] != "get_ranking") return null;
			JsonArray ranking = new JsonArray();
			foreach (Entry e in entries.Where(e => e.game == game).OrderByDescending(e => e.score))
				ranking.Add(new JsonObject { ["player"] = e.player, ["score"] = e.score, ["date"] = e.date });
			return new JsonObject { ["ranking"] = ranking }.ToJsonString();
		}
	}

	string Save(string game, string json) {
		JsonNode data = JsonNode.Parse(json ?? "null");
		if (data == null) return null;
		Entry e = new Entry {
			game = game, player = (string)data["player"], score = (int)data["score"],
			stage = (int?)data["stage"] ?? 0, date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")
		};
		entries.Add(e);
		return new JsonObject {
			["id_player"] = (int?)data["id_player"] ?? 0, ["player"] = e.player, ["game"] = game,
			["score"] = e.score, ["stage"] = e.stage, ["date"] = e.date
		}.ToJsonString();
	}
}
