/*
 * Swaps the sprite on this object's Image: ActionOn shows the sprite passed in, and ActionOff puts
 * sprite0 back.
 */
using UnityEngine;
using UnityEngine.UI;


public class ActionSpriteChanger : MonoBehaviour {
	
	
	Sprite sR;
	public Sprite sprite0;
	
	
	void Start () {
		sR = GetComponent<Image>().sprite;
		sR = sprite0;
	}
	
		
		public void ActionOn (Sprite sprite)
	{  
			
		GetComponent<Image>().sprite = sprite;
		
	}
	public void ActionOff()
	{
		GetComponent<Image>().sprite = sprite0;
	}

}
