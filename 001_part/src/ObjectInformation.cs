/*
 * An object that shows information on inspection. doAction sends the localized infoString to
 * TopMessage's ActionOn, and endAction sends ActionOff. Instance and the TopMessage reference are
 * static, so the last instance to wake sets them.
 */
using UnityEngine;

public class ObjectInformation : MonoBehaviour
{
	[Multiline]
	public string infoString;
	BoxCollider _collider;
	static GameObject GameMessages;
	static GameObject CNBtnAction;
	public static ObjectInformation Instance { get; private set; }

	
	void Awake()
	{
		Instance = this;

		GameMessages = GameObject.Find ("TopMessage");
	}

	public void doAction(){
		
		GameMessages.SendMessage ("ActionOn", LanguageManager.Instance.Get(infoString));
		
	}
	public void endAction(){
		
		GameMessages.SendMessage ("ActionOff");
		
	}

}
