/*
 * A pickup. doAction shows the localized text and plays the sound on SoundsPickup. It records the
 * object's name in PlayerStats.items when the name contains "item" and sends incPlayerStats to
 * this object. It then hides the visible children, disables the collider so the pickup cannot be
 * triggered again, and sends ActionOff to the action button. After destroyTime seconds the
 * coroutine clears the message and the shared interaction state and restores all controls with
 * Activate3.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TakeObject : MonoBehaviour
{
	static GameObject GameMessages;
	
	public static GameObject guiController;
	
	GameObject CNBtnAction;
	static GameObject FirstAidandAmmo;

	[Multiline]
	public string infoString;
	BoxCollider _collider;
	public static TakeObject instance { get; private set; }
	GameObject pickUpItem;
	AudioSource source;
	public float destroyTime = 7f;
	
	void Awake ()
	{
		instance = this;
		
		GameMessages = GameObject.Find ("TopMessage");
		guiController = GameObject.Find ("guiController");
		pickUpItem = GameObject.Find ("SoundsPickup");
		CNBtnAction = GameObject.Find ("ActionBtn");
		source = pickUpItem.GetComponent<AudioSource>();
	}
	public void doAction()
	{
		GameMessages.SendMessage ("ActionOn", LanguageManager.Instance.Get(infoString));
		
		
		if (source != null)
		{
			source.Play();
		}
		
		StartCoroutine (waitfortime ());
		// Contains is case-sensitive, so "item_key" is recorded but "Item_key" is not.
		if (transform.name.Contains("item"))
		{
			PlayerStats.Instance.items.Add(transform.name);
		}
		SendMessage("incPlayerStats", SendMessageOptions.DontRequireReceiver);
		
		// Only the children are hidden. The object itself stays active, because deactivating it
		// would stop the waitfortime coroutine started above.
		for (int i = 0; i < transform.GetChildCount(); i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		
		GetComponent<Collider>().enabled = false;
		
		CNBtnAction.SendMessage ("ActionOff");
		
	}
	public void endAction()
	{
		
		GameMessages.SendMessage ("ActionOff");
		PlayerStats.Instance.iteractionObject=string.Empty;
		PlayerStats.Instance.actionBtnPressed=false;
		
	}
	
	IEnumerator waitfortime()
	{
		// With the default destroyTime of 7, the message stays up for seven seconds unless
		// endAction clears it sooner.
		yield return new WaitForSeconds (destroyTime);
		GameMessages.SendMessage ("ActionOff");
		PlayerStats.Instance.iteractionObject=string.Empty;
		PlayerStats.Instance.actionBtnPressed = false;
		guiController.SendMessage ("Activate3");
		
	}
}
