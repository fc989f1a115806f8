// Stand-in for the JSONObject library: the members PlayerData calls, handed on to System.Text.Json.
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject {
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	readonly JsonNode node;
	public Type type;

	public JSONObject(Type t) : this(t == Type.OBJECT ? new JsonObject() : t == Type.ARRAY ? (JsonNode)new JsonArray() : null) {}

	public JSONObject(string text) : this(JsonNode.Parse(text)) {}

	JSONObject(JsonNode node) {
		this.node = node;
		type = node is JsonObject ? Type.OBJECT : node is JsonArray ? Type.ARRAY : node == null ? Type.NULL
			: node.GetValueKind() == JsonValueKind.String ? Type.STRING
			: node.GetValueKind() == JsonValueKind.Number ? Type.NUMBER : Type.BOOL;
	}

	public void AddField(string name, int value) { ((JsonObject)node)[name] = value; }
	public void AddField(string name, string value) { ((JsonObject)node)[name] = value; }

	public bool HasField(string name) { return node is JsonObject o && o.ContainsKey(name); }

	/// <summary>A field that is there with null gives a NULL object; a missing one gives null.</summary>
	public JSONObject GetField(string name) { return HasField(name) ? new JSONObject(node[name]) : null; }

	public int Count { get { return node is JsonObject o ? o.Count : node is JsonArray a ? a.Count : 0; } }

	public JSONObject this[int index] {
		get { return new JSONObject(node is JsonArray a ? a[index] : ((JsonObject)node).ElementAt(index).Value); }
	}

	/// <summary>JSON text: a string field comes quoted.</summary>
	public override string ToString() { return node == null ? "null" : node.ToJsonString(plain); }
}
