/*
 * When doAction is received, looks up the localized text for reference and adds it to the player's
 * journal list or notes list, chosen by toJournal. Text already in that list is not added a second
 * time. The journal button's image is then set to sprite0.
 */
using UnityEngine;

public class AddNote : MonoBehaviour {
    public string reference;
    private GameObject GMsg;
    public bool toJournal;
    GameObject journalBtn;
    public Sprite sprite0;
	void Awake() {
		// doAction depends on an object named JournalBtn being found here, when Awake runs.
		journalBtn = GameObject.Find ("JournalBtn");
	}
	void doAction() {
	    if(toJournal)
        {
            if (!PlayerStats.Instance.journal.Contains(LanguageManager.Instance.Get(reference)))
                PlayerStats.Instance.journal.Add(LanguageManager.Instance.Get(reference));
        } else
        {
            if (!PlayerStats.Instance.notes.Contains(LanguageManager.Instance.Get(reference)))
                PlayerStats.Instance.notes.Add(LanguageManager.Instance.Get(reference));
        }
        journalBtn.GetComponent<UnityEngine.UI.Image>().sprite = sprite0;
	}
}
