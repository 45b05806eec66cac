using UnityEngine;

public class GarageGateTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only colliders tagged Player trigger the return to the start scene.
	/// </summary>
	void OnTriggerEnter(Collider myTrigger){
		if(myTrigger.tag == "Player"){	
			Debug.Log("Ворота гаража");
			Application.LoadLevel("StartScene");
		}
	}
}
