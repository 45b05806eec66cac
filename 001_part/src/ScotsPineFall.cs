/*
 * Makes a pine tree fall when the player acts on it while holding an item from itemsToPass. A
 * message is shown, and after destroyTime seconds the interaction state is cleared and the
 * joystick canvases and the settings and journal buttons come back. UI objects are looked up by
 * name in Awake and held in static fields, so every instance shares them.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;


public class ScotsPineFall : MonoBehaviour {
    public AnimationClip fallDown;
    Animation anim;
    Collider coll;
    GameObject actionBtn;
    private static GameObject GameMessages;
    public List<string> itemsToPass = new List<string>();
    int counter;
    public float destroyTime = 7f;
    public static GameObject guiController;
    [Multiline]
    public string infoString;
    private GameObject RCNJoystick;
    private GameObject LCNJoystick;
    private static GameObject BtnSettings;
    private static GameObject BtnJournal;
    public static ScotsPineFall Instance
    {
        get; private set;
    }
    void Awake(){
        // Each instance's Awake overwrites Instance, so the last one to wake is kept.
        Instance = this;
        GameMessages = GameObject.Find("TopMessage");
        ScotsPineFall.guiController = GameObject.Find("quiController");
        // Awake relies on objects named RightStickControl and LeftStickControl existing.
        this.RCNJoystick = GameObject.Find("RightStickControl").gameObject;
        this.LCNJoystick = GameObject.Find("LeftStickControl").gameObject;
        ScotsPineFall.BtnSettings = GameObject.Find("SettingsBtn");
        ScotsPineFall.BtnJournal = GameObject.Find("JournalBtn");
    }
	void Start () {
        coll = GetComponent <Collider> ();
        anim = GetComponent <Animation> ();
        actionBtn = GameObject.Find ("ActionBtn");
        // infoString starts out as a localization key and is replaced by its text.
        infoString = LanguageManager.Instance.Get(infoString);
	}
    public void doAction () {
        Debug.Log ("ScotsPine");

        // For each matching item the fall animation plays and interaction is switched off; the
        // message and timer start only once until the timer ends, guarded by counter.
        foreach (string nameObject in itemsToPass) {
        // Null entries and items the player does not hold are skipped.
        if (nameObject != null && PlayerStats.Instance.items.Contains(nameObject)) {
                // Plays the clip by its name, so the Animation component must contain a clip with
                // that name.
                anim.Play(fallDown.name);
            PlayerStats.Instance.iteractionObject = string.Empty;
            // Turning off the collider stops the tree from being targeted again.
            coll.enabled = false;
            actionBtn.SendMessage ("ActionOff");
            if (counter == 0){
            GameMessages.SendMessage ("ActionOn", infoString);
            StartCoroutine ("waitfortime");
            counter += 1;
            }
        }
        // This block sits inside the loop, so while counter is 0 the first item checked shows the
        // message and starts the timer even when no item matched.
        if (counter == 0){
            GameMessages.SendMessage ("ActionOn", infoString);
            StartCoroutine ("waitfortime");
            counter += 1;
        }
        }
    }
	/// <summary>
	/// Waits destroyTime seconds, then hides the message and restores input and UI.
	/// </summary>
	IEnumerator waitfortime () {
		yield return new WaitForSeconds(destroyTime);
		GameMessages.SendMessage ("ActionOff");
        PlayerStats.Instance.iteractionObject = string.Empty;
        // Clearing the flag stops the E key from sending doAction until something sets it again.
        PlayerStats.Instance.actionBtnPressed = false;
        ((Canvas) this.RCNJoystick.GetComponent("Canvas")).enabled = true;
        ((Canvas) this.LCNJoystick.GetComponent("Canvas")).enabled = true;
        ScotsPineFall.BtnSettings.SetActive(true);
        ScotsPineFall.BtnJournal.SetActive(true);
        // Resetting counter lets the next doAction show the message and start the timer again.
        counter = 0;
	}
}
