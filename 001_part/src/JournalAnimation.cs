using UnityEngine;

/// <summary>
/// No behaviour yet: both Unity callbacks are empty.
/// </summary>
public class JournalAnimation : MonoBehaviour
{
	
	
	void Start ()
	{
		

	}

	void Update ()
	{
		

	}
}
