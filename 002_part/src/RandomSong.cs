/*
 * Plays random songs back to back. SetSong picks a clip, plays it and waits its length, then
 * ChangeSong starts a new SetSong coroutine, so the cycle repeats for as long as the object lives.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RandomSong : MonoBehaviour
{
	public AudioClip[] Songs;

	public virtual void Start()
	{
		StartCoroutine_Auto(SetSong());
	}

	public virtual IEnumerator SetSong()
	{
		// The integer Range excludes Songs.Length; the same song can be picked twice in a row.
		GetComponent<AudioSource>().clip = Songs[UnityEngine.Random.Range(0, Songs.Length)];
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		ChangeSong();
	}

	public virtual void ChangeSong()
	{
		StartCoroutine_Auto(SetSong());
	}

	public virtual void FixedUpdate()
	{
	}
}
