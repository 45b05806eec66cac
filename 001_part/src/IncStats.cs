/*
 * Adds the configured integer amounts to the player's health, shots and experience each time
 * doAction is received. Negative values subtract.
 */
using UnityEngine;

public class IncStats : MonoBehaviour {
	public int addHealth;
	public int addShots;
	public int addExp;
	public static IncStats instance {get; private set;}
	void Start(){
		instance = this;
	}
	void doAction(){
		PlayerStats.Instance.health += addHealth;
		PlayerStats.Instance.shots += addShots;
		PlayerStats.Instance.exp += addExp;
	}
}
