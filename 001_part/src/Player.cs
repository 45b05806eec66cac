/*
 * Drives the player each frame: it pushes the character down, handles left-click shooting, Escape
 * and the E key.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	CharacterController _controller;
    private GameObject GUIObject;
    public void Start(){
	    _controller = this.GetComponent<CharacterController>();
        this.GUIObject = GameObject.Find("GUI");
    }



    public void DamageAnimation() {
        Debug.Log ("player damage");
    } 
 
	public void Update () {
		// Moves down at 10 units per second every frame, acting as constant gravity on the
		// CharacterController.
		_controller.Move (Vector3.down * 10 * Time.deltaTime);
        // Spends one shot, then sends KillObj to components on this object, which resolves the
        // shot.
        if (Input.GetKeyDown(KeyCode.Mouse0) == true && (PlayerStats.Instance.shots > 0)) {
		    PlayerStats.Instance.shots -= 1;
            base.SendMessage ("KillObj");
		}
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            // Escape asks the GUI object to run TextWindowSH.
            this.GUIObject.SendMessage("TextWindowSH");
        }
        //For PC-version
        if (Input.GetKeyDown(KeyCode.E) == true)
        {
            Debug.Log(PlayerStats.Instance.actionBtnPressed);

            // E sends doAction to the object whose name is stored in iteractionObject, found by
            // GameObject.Find, but only while the action flag is set.
            if (PlayerStats.Instance.actionBtnPressed == true)
            {
                GameObject.Find(PlayerStats.Instance.iteractionObject).SendMessage("doAction", SendMessageOptions.DontRequireReceiver);
            }
        }
	}
}
