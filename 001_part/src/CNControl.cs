/*
 * Shows and hides groups of on-screen controls, which Awake looks up by name once. Each group has
 * an Activate and Deactivate pair. Pair 1 covers the settings and journal buttons. Deactivate2
 * hides those two and both joysticks. Pair 3 covers all six controls. GameObject.Find only returns
 * active objects, so every control must be active when Awake runs, or later calls will hit null.
 */
using UnityEngine;

public class CNControl : MonoBehaviour
{
	GameObject RCNJoystick, LCNJoystick;
	GameObject CNBtnSettings, CNBtnJournal, CNBtnFire, CNBtnAction;
	Camera CN;
	GameObject player;

	void Awake ()
	{
		player = GameObject.Find ("Player");
		RCNJoystick = GameObject.Find ("RCNJoystick");
		LCNJoystick = GameObject.Find ("LCNJoystick");
	
		CNBtnSettings = GameObject.Find ("CNBtnSettings");
		CNBtnJournal = GameObject.Find ("CNBtnJournal");
		CNBtnFire = GameObject.Find ("CNBtnFire");
		CNBtnAction = GameObject.Find ("CNBtnAction");
	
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
	
	
	/// <summary>
	/// Activate2 shows only the settings and journal buttons. Joysticks hidden by Deactivate2 stay
	/// hidden until Activate3 runs.
	/// </summary>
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
	
	public void Activate3 ()
	{
		
		RCNJoystick.SetActive (true);
		LCNJoystick.SetActive (true);
		CNBtnSettings.SetActive (true);
		CNBtnJournal.SetActive (true);
		CNBtnFire.SetActive (true);
		CNBtnAction.SetActive (true);
	}
	
	public void Deactivate3 ()
	{

		RCNJoystick.SetActive (false);
		LCNJoystick.SetActive (false);
		CNBtnSettings.SetActive (false);
		CNBtnJournal.SetActive (false);
		CNBtnFire.SetActive (false);
		CNBtnAction.SetActive (false);
		

	}
}
