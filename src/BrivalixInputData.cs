/*
 * Player data handed to receivers, where every member returns a fixed value: id 0, an empty string
 * from getField for any name, and test-labelled names.
 */
using UnityEngine;

[NotRenamed, NotConverted]
public class BrivalixInputData {

	public BrivalixInputData() {}

	[NotRenamed]
	public string getField(string name) {
		return string.Empty;
	}

	[NotRenamed]
	public int id { get { return 0; } }

	[NotRenamed]
	public string firstName { get { return "[TEST] First Name"; } }

	[NotRenamed]
	public string lastName { get { return "[TEST] Last Name"; } }

	[NotRenamed]
	public string nickName { get { return "[TEST] Nick Name"; } }
}
