/*
 * Fetches a URL read from an XML file and stores the reply text in the static WWWCaller.response,
 * which OnGUI displays and WebMediator's Update consumes. WWWCaller only holds that shared string,
 * which starts as "No Response".
 */
using UnityEngine;
using System.Collections;

public class TestWWW : MonoBehaviour
{
    public TestWWW()
    {
        
    }

    void OnGUI()
    {
        GUI.Label (new Rect (0f, 0f, 100f, 30f), WWWCaller.response);
    }

    void Start()
    {
        XMLRetriever.RetrieveGetRankURL(getRankURLReceived, "cores.xml");
    }

    void getRankURLReceived(string url)
    {
        StartCoroutine(CallRunner(url));
    }

    IEnumerator CallRunner(string getRankURL)
    {
        WWW www = new WWW(getRankURL);
        yield return www;

        WWWCaller.response = www.text;
    }
}

[UnityEngine.NotRenamedAttribute]
[UnityEngine.NotConvertedAttribute]
public class WWWCaller
{

    public WWWCaller ()
    {
    }

    [UnityEngine.NotRenamedAttribute]
    public static string response = "No Response";

    [UnityEngine.NotRenamedAttribute]
    public void DoWebRequest ()
    {

    }
}
