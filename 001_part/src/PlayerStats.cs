using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's stats, inventory, notes and the object the action button works on.
/// </summary>
public class PlayerStats : MonoBehaviour {
	public float health = 100f;
	public float shots;
	public float exp;
	public int killed;
	public List<string> items = new List<string>();
	public List<string> journal = new List<string>();
	public List<string> notes = new List<string>();
	public string iteractionObject = string.Empty;
	public bool actionBtnPressed;
	public bool returnTempPosition;
	public Vector3 tempTransform;
	public float hitDistance = 20f;
	public float accuracyMax = 10f;
	public float currentaC;
	public float hitSpeed = 1f;
	public static PlayerStats Instance { get; private set; }

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// The accuracy roll of one shot, from 0 to accuracyMax.
	/// </summary>
	public float aCvalue () {
		return Random.Range(0f, accuracyMax);
	}

	void OnTriggerEnter (Collider other) {
		iteractionObject = other.name;
	}

	void OnTriggerExit (Collider other) {
		if (iteractionObject == other.name)
			iteractionObject = string.Empty;
	}
}
