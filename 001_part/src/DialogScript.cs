/*
 * Turns a message panel and three dialog option objects on or off, and writes a phrase into the
 * message's text. DialogOn activates all four objects. DialogOff hides the three options but
 * leaves the message active.
 */
using UnityEngine;

public class DialogScript : MonoBehaviour {
	public GameObject message;
	public GameObject dialogOption1;
	public GameObject dialogOption2;
	public GameObject dialogOption3;
	public string[] dialogStrings;
	public void DialogOn () {
		message.gameObject.SetActive (true);
		dialogOption1.gameObject.SetActive (true);
		dialogOption2.gameObject.SetActive (true);
		dialogOption3.gameObject.SetActive (true);
	}

	public void DialogOff () {
		message.gameObject.SetActive (true);
		dialogOption1.gameObject.SetActive (false);
		dialogOption2.gameObject.SetActive (false);
		dialogOption3.gameObject.SetActive (false);
		Debug.Log ("Button");
	}
	public void SendPhrase(string s) {
		// Writes to the first Text component found on the message object or its children.
		message.gameObject.GetComponentInChildren<UnityEngine.UI.Text>().text = s;
	}
}
