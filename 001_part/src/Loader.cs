/*
 * On Start, runs a coroutine that instantiates one copy of each listed object. It waits about 0.01
 * seconds between copies and messages the GUI object after each one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Loader : MonoBehaviour
{
    public GameObject[] objectsToLoad;
    public GameObject _GUI;
    GameObject finalObject;
    List<string> objNames;
    int count;
	// Use this for initialization
	void Awake (){
		this._GUI = GameObject.Find("GUI");
	}
	void Start (){
		UpdateLoad();
	}

    IEnumerator LoadPref()
    {
        for (int i = 0; i < objectsToLoad.Length; i++)
        {
            // Only the referenced object's name is used, so a resource with that name must exist
            // in a Resources folder.
            finalObject = Instantiate(Resources.Load(objectsToLoad[i].name)) as GameObject;
            // Sends the total count on every step, not the number loaded so far.
            _GUI.SendMessage("objectsLoaded", objectsToLoad.Length);
            yield return new WaitForSeconds(0.01f);
        }
        yield return null;
    }

    void UpdateLoad()
    {
        StartCoroutine(LoadPref());
    }

}
