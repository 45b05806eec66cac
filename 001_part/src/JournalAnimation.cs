using UnityEngine;

/// <summary>
/// Plays the journal's opening animation when the journal button opens it.
/// </summary>
public class JournalAnimation : MonoBehaviour
{
	public AnimationClip openClip;

	public void OpenJournal ()
	{
		GetComponent<Animation> ().Play (openClip.name);
	}
	
	
	void Start ()
	{
		

	}

	void Update ()
	{
		

	}
}
