/*
 * Spawns the player's saved car through Photon at a random offset and heading. It toggles a pause
 * menu with Escape and leaves the room and server before loading the Garage scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class SpawnPhoton : MonoBehaviour
{
	public GameObject[] Cars;

	public GameObject Car;

	public bool Pause;

	public GameObject PauseMenu;

	public virtual void Start()
	{
		// PhotonNetwork.Instantiate looks the prefab up by name, so only the name of the chosen
		// Cars entry is used; integer Range gives offsets from -4 to 3 units and a heading from 0
		// to 359 degrees.
		Car = PhotonNetwork.Instantiate(Cars[PlayerPrefs.GetInt("Car")].name, transform.position + new Vector3(UnityEngine.Random.Range(-4, 4), 0f, UnityEngine.Random.Range(-4, 4)), Quaternion.Euler(0f, UnityEngine.Random.Range(0, 360), 0f), 0);
		Car.name = Cars[PlayerPrefs.GetInt("Car")].name;
	}

	public virtual void ContinueGame()
	{
		Pause = false;
	}

	public virtual void Disconnect()
	{
		if (Car != null)
		{
			// The car receives the OnDisconnect message before the room is left.
			Car.SendMessage("OnDisconnect", " disconnected!");
		}
		PhotonNetwork.LeaveRoom();
		PhotonNetwork.Disconnect();
		Application.LoadLevelAsync("Garage");
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Pause = !Pause;
		}
	}

	public virtual void FixedUpdate()
	{
		PauseMenu.SetActive(Pause);
	}

	public virtual void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		Debug.Log(RuntimeServices.op_Addition("Clean up after player ", player));
		// Removes the departed player's RPCs.
		PhotonNetwork.RemoveRPCs(player);
	}
}
