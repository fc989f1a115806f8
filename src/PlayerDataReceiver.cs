/// <summary>
/// Stores each received BrivalixInputData in the static PlayerDataControl.data.
/// </summary>
public class PlayerDataReceiver : AbstractPlayerDataReceiver {
	public override void onPlayerDataReceived(BrivalixInputData data) {
		PlayerDataControl.data = data;
	}
}
