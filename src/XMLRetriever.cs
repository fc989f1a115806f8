/*
 * Static entry points that hand a URL to a callback. Only the ranking-read and base URL methods
 * call back, each synchronously with a fixed address. None of them uses xmlPath, and the other
 * three return without calling back.
 */
using UnityEngine;

[NotRenamed, NotConverted]
internal class XMLRetriever {
	public delegate void XMLRetrievedCallback(string url);

	[NotRenamed]
	public static void RetrieveGetTextURL(XMLRetrievedCallback callBack, string xmlPath){}

	[NotRenamed]
	public static void RetrieveSetTextURL(XMLRetrievedCallback callBack, string xmlPath){}

	[NotRenamed]
	public static void RetrieveGetRankURL(XMLRetrievedCallback callBack, string xmlPath) {
		callBack ("http://www.minigame-host.example/portal/brivalix/backend/index.php/generic/get_ranking/star_triad");
	}

	[NotRenamed]
	public static void RetrieveSetRankURL(XMLRetrievedCallback callBack, string xmlPath){}

	[NotRenamed]
	public static void RetrieveBaseURL(XMLRetrievedCallback callBack, string xmlPath) {
		callBack ("http://www.minigame-host.example/portal/brivalix/backend/index.php");
	}
}
