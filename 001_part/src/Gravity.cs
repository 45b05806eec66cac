/*
 * Calls SimpleMove with a zero vector on every physics step, so the CharacterController still
 * falls under gravity.
 */
using UnityEngine;

public class Gravity : MonoBehaviour
{
	CharacterController controller;
	
	void Start ()
	{
		controller = GetComponent<CharacterController> ();
		
	}
	
	void FixedUpdate ()
	{
		
		controller.SimpleMove(Vector3.forward*0);
	}
		
	
}
