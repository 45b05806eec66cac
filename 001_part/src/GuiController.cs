/*
 * Handles the mobile UI buttons and toggles groups of on-screen controls found by name in Awake.
 * Fire spends one shot from PlayerStats and sends KillObj to the Player. Action sends doAction and
 * then endAction, on alternate presses, to the object named in PlayerStats.iteractionObject, using
 * actionBtnPressed to remember which comes next. The settings and journal buttons forward messages
 * to the GUI and journal objects. The Activate and Deactivate pairs show and hide controls for
 * other scripts, which reach them via SendMessage.
 */
using UnityEngine;
using System.Collections;

public class GuiController : MonoBehaviour
{
	GameObject player;
	GameObject GUIObject;
	GameObject iteractionObject;
	GameObject journal; 
	GameObject muzzle;

	GameObject RCNJoystick, LCNJoystick;
	GameObject CNBtnSettings, CNBtnJournal, CNBtnFire, CNBtnAction;
	public bool actionTrigger;
	
	protected virtual void Awake ()
	{
		player=GameObject.Find("Player");
		GUIObject=GameObject.Find("GUI");
		journal=GameObject.Find("JournalHolder");
		RCNJoystick = GameObject.Find ("RightStickControl").gameObject;
		LCNJoystick = GameObject.Find ("LeftStickControl").gameObject;
		CNBtnSettings = GameObject.Find ("SettingsBtn").gameObject;
		CNBtnJournal = GameObject.Find ("JournalBtn").gameObject;
		CNBtnFire = GameObject.Find ("FireBtn").gameObject;
		CNBtnAction = GameObject.Find ("ActionBtn").gameObject;
	
	}

	public void isFireButton() {

		// At zero shots the press does nothing, so the count never goes below zero.
		if (PlayerStats.Instance.shots > 0 ) {
			PlayerStats.Instance.shots=PlayerStats.Instance.shots-1;
			player.SendMessage("KillObj");
		}

	}

	public void isActionButton() {
		
		// An empty name means nothing is in reach, so the press is ignored and the pressed flag
		// keeps its value.
		if (PlayerStats.Instance.iteractionObject!= string.Empty) {
			if (!PlayerStats.Instance.actionBtnPressed) {
				iteractionObject = GameObject.Find (PlayerStats.Instance.iteractionObject); 
				// SendMessage to this same object reaches Deactivate1 below and hides the settings
				// and journal buttons while the action runs.
				SendMessage ("Deactivate1");
				if (iteractionObject != null)
				{
					// DontRequireReceiver lets objects without a doAction method be named without
					// raising an error.
					iteractionObject.SendMessage ("doAction", SendMessageOptions.DontRequireReceiver);
				}
				// Flipping the flag makes the next press take the endAction branch. Other scripts
				// reset it to false when they end an action themselves.
				PlayerStats.Instance.actionBtnPressed=true;
			} else {
				iteractionObject = GameObject.Find (PlayerStats.Instance.iteractionObject);
				SendMessage ("Activate1");
				if (iteractionObject != null)
				{
					iteractionObject.SendMessage ("endAction", SendMessageOptions.DontRequireReceiver);
				}
				PlayerStats.Instance.actionBtnPressed=false;
			}
		} 
	}
	public void isSettingsButton() {
		GUIObject.SendMessage("SettingsWindowSH");
		
		
	}
	public void isJournalButton() {
		journal.SendMessage("OpenJournal");
		// The journal gets OpenJournal at once, and the GUI gets TextWindowSH one second later
		// through the coroutine below.
		StartCoroutine (waitfortime (1));
		
	}
	
	
	IEnumerator waitfortime(float sec)
	{
		yield return new WaitForSeconds(sec);
		GUIObject.SendMessage("TextWindowSH");
		
	}
	
	public void ActionTriggerFalse ()
	{
	
		actionTrigger = false;
	}
	
	public void Activate1 ()
	{
		
		CNBtnSettings.SetActive (true);
		CNBtnJournal.SetActive (true);
		
		
	}
	
	public void Deactivate1 ()
	{
		
		CNBtnSettings.SetActive (false);
		CNBtnJournal.SetActive (false);
		
	}
	
	public void Activate2 ()
	{	
		
		CNBtnSettings.SetActive (true);
		CNBtnJournal.SetActive (true);
		
	}
	
	public void Deactivate2 ()
	{
		
		RCNJoystick.SetActive (false);
		LCNJoystick.SetActive (false);
		CNBtnSettings.SetActive (false);
		CNBtnJournal.SetActive (false);
		
		
	}	
	
	/// <summary>
	/// Joysticks are shown again whether Deactivate2 hid the object or Deactivate3 its Canvas.
	/// </summary>
	public void Activate3 ()
	{
		
		
		RCNJoystick.SetActive (true);
		LCNJoystick.SetActive (true);
		RCNJoystick.GetComponent<Canvas>().enabled = true;
		LCNJoystick.GetComponent<Canvas>().enabled = true;
		CNBtnSettings.SetActive (true);
		CNBtnJournal.SetActive (true);
		CNBtnFire.SetActive (true);
		CNBtnAction.SetActive (true);
		
	}
	
	public void Deactivate3 ()
	{

		// Deactivate3 only disables the joysticks' Canvas components and leaves the objects
		// active, so they are hidden but their scripts keep running.
		RCNJoystick.GetComponent<Canvas> ().enabled = false;
		LCNJoystick.GetComponent<Canvas> ().enabled = false;
		
		CNBtnSettings.SetActive (false);
		CNBtnJournal.SetActive (false);
		CNBtnFire.SetActive (false);
		CNBtnAction.SetActive (false);
		
		
	}
	
	
}
