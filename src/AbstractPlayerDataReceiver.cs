using UnityEngine;

public abstract class AbstractPlayerDataReceiver {
	[NotRenamed]
	public abstract void onPlayerDataReceived(BrivalixInputData data);

	/// <summary>
	/// Building any receiver asks for the initial data. With the placeholder communicator,
	/// onPlayerDataReceived runs inside this base constructor, before the derived constructor body.
	/// </summary>
	public AbstractPlayerDataReceiver() {
		ExternalDataCommunicator.instance.requestInitialData(this);
	}

	public static void updateData(BrivalixOutputData data) {
		ExternalDataCommunicator.instance.updateData(data);
	}

	/// <summary>
	/// Builds a JSON array of the arguments, each written as JSON: callMethod("f", "a", 2) sends
	/// ["a",2], and null sends null.
	/// </summary>
	public static void callMethod(string name, params object[] args) {
		string json = "[";
		if (args != null) for (int i = 0; i < args.Length; ++i) {
			json += System.Text.Json.JsonSerializer.Serialize(args[i]);
			if (i < args.Length-1) json += ",";
		}
		json += "]";
		ExternalDataCommunicator.instance.callMethod(name, json);
	}
}
