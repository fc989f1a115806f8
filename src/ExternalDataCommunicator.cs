/*
 * Routes the game's calls to an external portal through one instance created on first access. Here
 * outgoing method calls and data updates are only written to the Unity log, and requestInitialData
 * answers at once by calling the receiver's onPlayerDataReceived with a new BrivalixInputData.
 */
using UnityEngine;

[NotRenamed, NotConverted]
public class ExternalDataCommunicator {

	private static ExternalDataCommunicator inst;

	[NotRenamed]
	public static ExternalDataCommunicator instance {
		get {
			if (inst == null) inst = new ExternalDataCommunicator();
			return inst;
		}
	}

	[NotRenamed]
	public void callMethod(string name, string jsonArgs) {
		Debug.Log("portal callMethod: " + name + " " + jsonArgs);
	}

	[NotRenamed]
	public void requestInitialData(AbstractPlayerDataReceiver receiver) {
		receiver.onPlayerDataReceived(new BrivalixInputData());
	}

	[NotRenamed]
	public void updateData(BrivalixOutputData data) {
		Debug.Log("portal updateData: score=" + data.score + " timeSpent=" + data.timeSpent + " stage=" + data.stage);
	}
}
