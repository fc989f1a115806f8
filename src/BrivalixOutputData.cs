using UnityEngine;

[NotRenamed, NotConverted]
public class BrivalixOutputData {
	[NotRenamed]
	public BrivalixOutputData() {}

	[NotRenamed]
	public void setField(string name, string value) {}

	[NotRenamed]
	public int stage { set {} }

	[NotRenamed]
	public float score { set {} }

	[NotRenamed]
	public float timeSpent { set {} }
}
