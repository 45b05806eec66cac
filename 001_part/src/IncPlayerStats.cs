/*
 * When incPlayerStats is received, adds the configured amounts to the player's health, shots and
 * experience. It also builds a localized summary of the gains and sends it to the GameMsg object
 * as a Critical message.
 */
using UnityEngine;

public class IncPlayerStats : MonoBehaviour {
	public float addHealth;
	public float addShots;
	public float addExp;
    private GameObject gameMsg;
    private static GameObject GameMessages;
	string infoString = string.Empty;
	/// <summary>
	/// Start assigns this, so the last instance to run Start is the one that instance holds.
	/// </summary>
	public static IncPlayerStats instance { get; private set; }
	void Start(){
		infoString = string.Empty;
		instance = this;
	    gameMsg = GameObject.Find("GameMsg");
	}
	
	void incPlayerStats()
	{
		infoString = string.Empty;
		// Only amounts above zero are applied and reported. For example, addHealth 5 with addShots
		// and addExp 0 gives the summary "<JHealth text>: +5 ".
		if(addHealth > 0f)
		{
			PlayerStats.Instance.health += addHealth;
			infoString += LanguageManager.Instance.Get("Journal/JHealth") + ": +" + addHealth + " ";
		}
		if(addShots > 0f)
		{
			PlayerStats.Instance.shots += addShots;
			infoString += LanguageManager.Instance.Get("Journal/JShots") + ": +" + addShots + " ";
		}
		if(addExp > 0f)
		{
			PlayerStats.Instance.exp += addExp;
			infoString += LanguageManager.Instance.Get("Journal/JExp") + ": +" + addExp + " ";
		}

        // infoString is cleared at the start of each call, so it reports only this call's gains.
        gameMsg.SendMessage("Critical", infoString);
	}
}
