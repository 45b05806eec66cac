/*
 * Start and Update hold no code, so the component does nothing.
 */
using UnityEngine;

public class AddJournalEntry : MonoBehaviour {
	

	void Start () {
		
		
	}
	
	void Update () {
		
		
	}
}
