/// <summary>
/// Holds the portal's player data once PlayerDataReceiver has it.
/// </summary>
public static class PlayerDataControl {
	public static BrivalixInputData data;
}
