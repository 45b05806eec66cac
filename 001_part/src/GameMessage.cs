using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "GameMsg" object: shows shot results and stat gains in its text.
/// </summary>
public class GameMessage : MonoBehaviour {
	public void Critical (string s) {
		GetComponent<Text>().text = s;
	}
	public void Hitvalue (string s) {
		GetComponent<Text>().text = s;
	}
}
