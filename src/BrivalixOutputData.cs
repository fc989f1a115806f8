/*
 * Carries the stage, score and time spent passed to updateData, which the communicator writes to
 * the log.
 */
using UnityEngine;

[NotRenamed, NotConverted]
public class BrivalixOutputData {
	[NotRenamed]
	public BrivalixOutputData() {}

	[NotRenamed]
	public void setField(string name, string value) {}

	[NotRenamed]
	public int stage { get; set; }

	[NotRenamed]
	public float score { get; set; }

	[NotRenamed]
	public float timeSpent { get; set; }
}
