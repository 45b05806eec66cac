/*
 * Spawns random traffic cars from this point, one at start and then another every 30 to 40
 * seconds. The timer only advances while the main camera is between 26 and 90 units away.
 */
using System;
using UnityEngine;

[Serializable]
public class TrafficSpawn : MonoBehaviour
{
	public GameObject[] Cars;

	public float Timer;

	public float TimeWait;

	public GameObject Player;

	public virtual void Start()
	{
		// Each car spawns between -5 and 20 units along the spawn point's forward axis.
		UnityEngine.Object.Instantiate(Cars[UnityEngine.Random.Range(0, Cars.Length)], transform.position + transform.forward * UnityEngine.Random.Range(-5f, 20f), transform.rotation);
		TimeWait = UnityEngine.Random.Range(30f, 40f);
		Player = GameObject.FindGameObjectWithTag("MainCamera");
	}

	public virtual void FixedUpdate()
	{
		// With the camera 50 units away the timer runs; at 20 or 100 units it pauses without
		// resetting.
		if (!(Vector3.Distance(transform.position, Player.transform.position) <= 26f) && !(Vector3.Distance(transform.position, Player.transform.position) >= 90f))
		{
			if (!(Timer >= TimeWait))
			{
				Timer += Time.deltaTime;
			}
			else
			{
				Spawn();
			}
		}
	}

	public virtual void Spawn()
	{
		// A new wait is drawn for each spawn, so intervals vary.
		TimeWait = UnityEngine.Random.Range(30f, 40f);
		Timer = 0;
		UnityEngine.Object.Instantiate(Cars[UnityEngine.Random.Range(0, Cars.Length)], transform.position + transform.forward * UnityEngine.Random.Range(-5f, 20f), transform.rotation);
	}
}
