/*
 * Sends score and ranking requests to a server whose base URL is read from an XML file, and
 * exposes the trimmed reply through ServerResponse, with WaitingServerResponse as the pending
 * flag. Saving goes straight through the sendRequest coroutine. Loading fetches a rank URL from
 * XML, downloads it in CallRunner into WWWCaller.response, and Update then copies it over. It also
 * relays calls to and from the hosting web page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class WebMediator : MonoBehaviour{
    public string url;
    private string serverResponse;
    private bool waitingWebPageResponse;
    private static WebMediator instance;

    /// <summary>
    /// Set in the constructor, so Instance is available before Awake runs.
    /// </summary>
    public WebMediator()
    {
        instance = this;
    }

    /// <summary>
    /// Starts true, so pollers treat the response as pending until the first reply arrives.
    /// </summary>
    private bool waitingServerResponse = true; 
    public string ServerResponse
    {
        get { return serverResponse; }
    }

    public bool WaitingServerResponse
    {
        get { return waitingServerResponse; }
    }

    public bool WaitingWebPageResponse
    {
        get { return waitingWebPageResponse; }
    }

    public static WebMediator Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        XMLRetriever.RetrieveBaseURL(baseURLReceived, "star_triad.xml");
    }

    void baseURLReceived(string url)
    {
        this.url = url;
        // When the loaded scene index is 2, InterludeScene is told once the base URL is known.
        if (Application.loadedLevel == 2)
        {
            InterludeScene.instance.callUpdate();
        }
    }

    /// <summary>
    /// Marks a page reply as pending; JavaScriptToUnity clears the flag when the page calls back.
    /// </summary>
    public void UnityToJavaScript(string function, params string[] args)
    {
        if (args.Length == 0) Application.ExternalCall(function);
        else Application.ExternalCall(function, args);
        waitingWebPageResponse = true;
    }

    public void JavaScriptToUnity(string param)
    {
        if (param == "enable_cursor") Screen.showCursor = true;
        else if (param == "disable_cursor") Screen.showCursor = false;
        waitingWebPageResponse = false;
    }




    public IEnumerator sendRequest(string url)
    {

        DebugConsole.Append("Url: " + url);
        WWW result = new WWW(url);
        yield return result;
        if (result != null)
        {
            string response = result.text;
            string err = result.error;
            DebugConsole.Append("Sent The Content");
            DebugConsole.Append("Got Error: " + err);
            // Only a reply without an error clears the waiting flag and replaces serverResponse;
            // on an error both keep their previous values.
            if (err == null || err == string.Empty)
            {
                DebugConsole.Append("Before Trim ServerResponse: " + response);
                response = response.Trim();
                serverResponse = response;
               

                DebugConsole.Append("After Trim ServerResponse: " + serverResponse);
                waitingServerResponse = false;
            }
            else
            {
                DebugConsole.Append("serverResponse Error: " + err);
            }
        }
    }


    public void getRequest(string url)
    {
        DebugConsole.Append("Sending request: " + url + "...");
        XMLRetriever.RetrieveGetRankURL(RankURLReceived, "star_triad.xml");
    }

    void Update()
    {
        // "No Response" marks an empty slot, so any other text counts as a fresh reply. Writing
        // the sentinel back makes each reply be consumed once.
        if (WWWCaller.response != "No Response")
        {
            string response = WWWCaller.response;
            DebugConsole.Append("Got Result " + response);

            DebugConsole.Append("Before Trim ServerResponse: " + response);
            response = response.Trim();
            serverResponse = response;

            DebugConsole.Append("After Trim ServerResponse: " + serverResponse);

            waitingServerResponse = false;
            WWWCaller.response = "No Response";
        }
    }

    void RankURLReceived(string url)
    {
        StartCoroutine(CallRunner(url));
    }

    IEnumerator CallRunner(string getRankURL)
    {
        WWW www = new WWW(getRankURL);
        yield return www;

        Debug.Log(www.text);

        WWWCaller.response = www.text;
    }

    public void sendData(string data)
    {
        DebugConsole.Append("Sending Not in Editor...");
        // The serialized record is URL-escaped into the q query parameter of the set-score path.
        submitData("/generic/set_score/star_triad/?q=" + WWW.EscapeURL(data), false);
    }

    public void getData()
    {
        string path = "/generic/get_ranking/star_triad";
        submitData(path, true);
    }

    /// <summary>
    /// The flag is raised before the request starts, so pollers do not read an older reply. A GET
    /// goes through the rank-URL lookup, and anything else goes through sendRequest.
    /// </summary>
    private void submitData(string path, bool isGet)
    {
        waitingServerResponse = true;
        if (isGet)
            getRequest(url + path);
       
        else
        {
            DebugConsole.Append("Sending Url...");
                StartCoroutine(sendRequest(url + path));
        }
    }
}
