using UnityEngine;

public abstract class AbstractPlayerDataReceiver {
	[NotRenamed]
	public abstract void onPlayerDataReceived(BrivalixInputData data);

	/// <summary>
	/// Building any receiver asks for the initial data. With the communicator shown,
	/// onPlayerDataReceived runs inside this base constructor, before the derived constructor body.
	/// </summary>
	public AbstractPlayerDataReceiver() {
		ExternalDataCommunicator.instance.requestInitialData(this);
	}

	public static void updateData(BrivalixOutputData data) {
		ExternalDataCommunicator.instance.updateData(data);
	}

	/// <summary>
	/// Builds a JSON array by hand. Strings are wrapped in quotes with their contents inserted as
	/// they are, and null becomes empty text. callMethod("f", "a", 2) sends ["a",2].
	/// </summary>
	public static void callMethod(string name, params object[] args) {
		string json = "[";
		if (args != null) for (int i = 0; i < args.Length; ++i) {
			bool isString = (args[i] != null && args[i] is string);
			if (isString) json += "\"";
			json += args[i];
			if (isString) json += "\"";
			if (i < args.Length-1) json += ",";
		}
		json += "]";
		ExternalDataCommunicator.instance.callMethod(name, json);
	}
}
