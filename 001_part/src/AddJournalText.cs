/*
 * Appends journalBlock to the text component, after a separator line, each time doAction is
 * received.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddJournalText : MonoBehaviour {
	public Text txt;

	[Multiline]
	public string journalBlock;
	void doAction() {
		txt.text += "\n * * * \n" + journalBlock;
	}
}
