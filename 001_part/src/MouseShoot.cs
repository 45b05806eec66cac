/*
 * A right mouse click while shots remain spends one shot and sends KillObj to this object. A
 * coroutine then disables the muzzle renderer 0.05 seconds later. Nothing in this component turns
 * the renderer back on.
 */
using UnityEngine;
using System.Collections;

public class MouseShoot : MonoBehaviour
{

	public MeshRenderer muzzle;

	void Start ()
	{

	}
	
	void Update ()
	{
		// The right mouse button fires only while shots remain.
		if (Input.GetKeyDown (KeyCode.Mouse1) && (PlayerStats.Instance.shots > 0)) {

		StartCoroutine(Wait());
			PlayerStats.Instance.shots=PlayerStats.Instance.shots-1;
			SendMessage ("KillObj");	

		}
	}

	IEnumerator  Wait()
	{
		yield return new WaitForSeconds (0.05f);
		muzzle.enabled = false;
		
	}

}
