/*
 * Holds one score record and converts it to and from JSON for the score server. ToString and
 * Serialize both produce the same object with id_player, player, game, score and stage.
 * Deserialize reads a single record, and DeserializeRanking reads the ranking array into a list
 * while logging each step to DebugConsole. date is never sent; only ranking entries fill it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.NetworkInformation;

public class PlayerData
{
	public int id_player = -1;
	public string player = "Anonymous";
	public string game = "cores";
	public int score;
    public int stage;
	public string date = "0/0/0";
	
	override public string ToString(){
        JSONObject jsonData = new JSONObject(JSONObject.Type.OBJECT);
        jsonData.AddField("id_player", id_player);
        jsonData.AddField("player", player);
        jsonData.AddField("game", game);
        jsonData.AddField("score", score);
        jsonData.AddField("stage", stage);
        return jsonData.ToString();
			
	}
	
	
	public static string Serialize(PlayerData deserializedClass)
    {
        JSONObject jsonData = new JSONObject(JSONObject.Type.OBJECT);
        jsonData.AddField("id_player", deserializedClass.id_player);
        jsonData.AddField("player", deserializedClass.player);
        jsonData.AddField("game", deserializedClass.game);
        jsonData.AddField("score", deserializedClass.score);
        jsonData.AddField("stage", deserializedClass.stage);
        return jsonData.ToString();
    }
	
	/// <summary>
	/// Any parse failure returns a default record instead of throwing. id_player and date are not
	/// read back, so they keep -1 and "0/0/0".
	/// </summary>
	public static PlayerData Deserialize(string serializedData)
	{
		try{

            JSONObject jsonData = new JSONObject(serializedData);
			PlayerData data = new PlayerData();
            // Unlike DeserializeRanking, no double quotes are stripped from these values.
            data.player = jsonData.GetField("player").ToString();
            data.game = jsonData.GetField("game").ToString();
            data.score = int.Parse(jsonData.GetField("score").ToString());
            data.stage = int.Parse(jsonData.GetField("stage").ToString());
			return data;

		
		}catch(System.Exception){
			return new PlayerData();
		}
	
	}

	/// <summary>
	/// Returns whatever entries were parsed before an exception, so a failure partway through gives
	/// a partial list, and an early failure gives an empty one.
	/// </summary>
	public static List<PlayerData> DeserializeRanking(string serializedData)
	{
		List<PlayerData> rankingList = new List<PlayerData>();
		try{
            DebugConsole.Append("The Serialized Data: " + serializedData);
            JSONObject jsonData = new JSONObject(serializedData);
            DebugConsole.Append("Deserializando...");
            DebugConsole.Append(jsonData.ToString());
            DebugConsole.Append("Counting...");
            DebugConsole.Append("Count: " + jsonData.Count);
            // The records are the elements of the top-level "ranking" field.
            jsonData = jsonData.GetField("ranking");

            string fieldValue;
            for (int i = 0; i < jsonData.Count; ++i)
            {
                JSONObject entry = jsonData[i];
                // Entries with no score, or a null score, are skipped rather than added with zero.
                if (!entry.HasField("score") || entry.GetField("score").type == JSONObject.Type.NULL)
                {
                    continue;
                }

                DebugConsole.Append("Creating Player Data...");
                PlayerData data = new PlayerData();

                // The shown name prefers "alias" over "player" when an entry has one.
                string nameKey = entry.HasField("alias") ? "alias" : "player";
                fieldValue = entry.GetField(nameKey).ToString().Replace("\"", string.Empty);
                data.player = fieldValue;
                DebugConsole.Append("player: " + fieldValue);

                fieldValue = entry.GetField("score").ToString().Replace("\"", string.Empty);
                // Parsed as a float in the invariant culture and then truncated, so "1234.7" gives
                // 1234 whatever the device's decimal separator is.
                data.score = (int)float.Parse(fieldValue, System.Globalization.CultureInfo.InvariantCulture);
                DebugConsole.Append("score: " + fieldValue);

                // Reset for each entry, so an entry without a date shows blank instead of the
                // "0/0/0" default.
                fieldValue = string.Empty;
                if (entry.HasField("date"))
                {
                    fieldValue = entry.GetField("date").ToString().Replace("\"", string.Empty);
                    fieldValue = FormatDate(fieldValue);
                }
                data.date = fieldValue;

                rankingList.Add(data);
                DebugConsole.Append("Adicionado.");
            }
            return rankingList;

		}catch(System.Exception e){
            DebugConsole.Append(e.StackTrace);
            DebugConsole.Append("Exeption");
            return rankingList;
		}
	}

	/// <summary>
	/// Reorders "Y-M-D h:m:s.fraction" into "D-M-Y h:m:s", dropping the fraction. Text with no dot
	/// is returned unchanged.
	/// </summary>
	private static string FormatDate(string originalDate)
	{
        int dotIndex = originalDate.IndexOf('.');
        if (dotIndex == -1)
        {
            return originalDate;
        }

        string[] dateAndTime = originalDate.Substring(0, dotIndex).Split(' ');
        string[] dateParts = dateAndTime[0].Split('-');
        string formattedDate = dateParts[2] + "-" + dateParts[1] + "-" + dateParts[0];
        return formattedDate + " " + dateAndTime[1];
	}
}
