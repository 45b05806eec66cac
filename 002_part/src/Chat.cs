/*
 * Connects a chat input field and send button to the Car component on the object tagged "Player":
 * each text change goes to WriteChatText and each click to ChatReply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 [System.Serializable]
 public class Chat : MonoBehaviour
	{
		public GameObject Car;
		
		
		public InputField input;
		public Button send;
		
		public virtual IEnumerator Start ()
		{
			yield return new WaitForSeconds (.01f);
			// Listeners are added only if a Player-tagged object exists after the short wait.
			if (GameObject.FindGameObjectWithTag ("Player") != null)
				{
					Car = GameObject.FindGameObjectWithTag ("Player");

input.onValueChange.AddListener(delegate{
	      

    this.Car.GetComponent< Car > ().WriteChatText(input.text);
});


        
        send.onClick.AddListener(delegate(){  
              this.Car.GetComponent< Car > ().ChatReply ();
        });

				}
			}
		
		
		public virtual void FixedUpdate (){
			}
		/// <summary>
		/// Requires Car to be assigned, by Start or in the Inspector.
		/// </summary>
		public virtual void SetDrift ()
		{
			( this.Car.GetComponent< Car > () ).Drift = true;
		}
		
		public virtual void SetRace ()
		{
			( this.Car.GetComponent< Car > () ).Drift = false;
		}
		
		
		public virtual void Main (){
		}
	}
