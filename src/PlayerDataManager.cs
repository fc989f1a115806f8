/*
 * Runs score saving and ranking loading as a small state machine over WebMediator. SavePlayerData
 * and LoadPlayerData send a request and set SAVING or LOADING. Update then polls
 * WaitingServerResponse each frame, parses ServerResponse into playerData or ranking, and switches
 * to READY, which readers such as Ranking wait for.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
 
public class PlayerDataManager : MonoBehaviour{
	public enum State{
		  IDLE
		, SAVING
        , LOADING
		, PUBLISHING_ACHIEVEMENT
		, READY
	}
	public Dictionary<string, bool> achievements;
	public State          state;
	private PlayerData          playerData;
	
	public List<PlayerData> ranking;

    public PlayerData PlayerData
    {
        get { return playerData; }
        set { playerData = value; }
    }

	public int            lastScore;
	public int            lastRank;
	public int            registered = 0;
	public bool           loadData;


	private static PlayerDataManager instance;
	
	public static PlayerDataManager Instance{
		get{ return instance; }
	}

	void Awake(){
		instance = this;
	}
	
	/// <summary>
	/// With loadData set in the Inspector, a ranking request goes out as soon as this object
	/// starts.
	/// </summary>
	void Start(){
		if(loadData){
			LoadPlayerData();
		}
	}
	
	void Update(){
		switch(state){
		
			case State.IDLE:{
			}break;
			case State.SAVING:{
                if (!WebMediator.Instance.WaitingServerResponse)
                {
                    playerData = PlayerData.Deserialize(WebMediator.Instance.ServerResponse);
                    DebugConsole.Append("saved.\nresponse: " + WebMediator.Instance.ServerResponse);
                    DebugConsole.Append("results: " + playerData.ToString());
                    DebugConsole.Append("last rank/score: " + Instance.lastRank + " / " + Instance.lastScore);
					state = State.READY;
				}
			}break;

            case State.LOADING:{
                if (!WebMediator.Instance.WaitingServerResponse)
                {
                    
                    // READY is set before parsing, but both finish within this call, so other
                    // scripts see the list together with the state.
                    state = State.READY;
                    DebugConsole.Append("loaded.\nresponse: " + WebMediator.Instance.ServerResponse);

                    ranking = PlayerData.DeserializeRanking(WebMediator.Instance.ServerResponse);
                    DebugConsole.Append("Finished " + state.ToString());
                }
            }break;
		}
    }

    public bool isReady()
    {
        return state == PlayerDataManager.State.READY;
    }
	
	/// <summary>
	/// Sends the record and switches to SAVING; Update later replaces playerData with the server's
	/// reply. It also reports score, Time.time and stage to AbstractPlayerDataReceiver.
	/// </summary>
	public void SavePlayerData(int score, string name, int stage){
		playerData       = new PlayerData();
		playerData.score = score;
        playerData.id_player = PlayerDataControl.data.id;
        playerData.player = PlayerDataControl.data.nickName; 
        playerData.stage = stage;
        playerData.game = "star_triad";

        DebugConsole.Append("save data: " + playerData.ToString());

        WebMediator.Instance.sendData(PlayerData.Serialize(playerData));

        state = State.SAVING;


        AbstractPlayerDataReceiver.updateData(new BrivalixOutputData{ score=score, timeSpent=Time.time, stage=stage});
        
	}

    /// <summary>
    /// The parsed list appears in ranking once state becomes READY.
    /// </summary>
    public void LoadPlayerData()
    {
        WebMediator.Instance.getData();


        state = State.LOADING;
    }
}
