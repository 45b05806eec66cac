/*
 * Starts a race. It spawns the saved car, hands it to MultiPlayer, places three randomly chosen
 * bots beside it, and after a 3-second wait clears the Finish flag on the player and on every bot.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RaceSetup : MonoBehaviour
{
	public GameObject[] Cars;

	public GameObject[] Bots;

	public GameObject PlayerCar;

	public virtual void Start()
	{
		PlayerCar = (GameObject)UnityEngine.Object.Instantiate(Cars[PlayerPrefs.GetInt("Car")], transform.position, transform.rotation);
		PlayerCar.name = Cars[PlayerPrefs.GetInt("Car")].name;
		UnityEngine.Object.FindObjectOfType<MultiPlayer>().Car = PlayerCar;
		// Finish stays true until StartRace clears it after the wait.
		PlayerCar.GetComponent<Car>().Finish = true;
		// Bots are offset along the spawn point's right axis at +1.2, -1.2 and -2.4 units so they
		// do not overlap the player; the integer Range excludes Bots.Length, so each pick is a
		// valid index.
		UnityEngine.Object.Instantiate(Bots[UnityEngine.Random.Range(0, Bots.Length)], transform.position + transform.right * 1.2f, transform.rotation);
		UnityEngine.Object.Instantiate(Bots[UnityEngine.Random.Range(0, Bots.Length)], transform.position + transform.right * -2.4f, transform.rotation);
		UnityEngine.Object.Instantiate(Bots[UnityEngine.Random.Range(0, Bots.Length)], transform.position + transform.right * -1.2f, transform.rotation);
		StartCoroutine_Auto(StartRace());
	}

	public virtual void Update()
	{
	}

	public virtual IEnumerator StartRace()
	{
		yield return new WaitForSeconds(3f);
		PlayerCar.GetComponent<Car>().Finish = false;
		// Only bots that carry the Bot tag when the wait ends are released.
		for (int i = 0; i < GameObject.FindGameObjectsWithTag("Bot").Length; i++)
		{
			GameObject.FindGameObjectsWithTag("Bot")[i].GetComponent<Bot>().Finish = false;
		}
	}
}
