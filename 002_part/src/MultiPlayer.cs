/*
 * Chooses at scene start how the player's car appears: as a race layout from saved settings, as a
 * local car, or as a car spawned over Unity's legacy networking. It then drives the lobby, pause
 * and connection flow. Saved PlayerPrefs values (Car, LAN, Race, NewGame, AutoGearBox) select the
 * path. Connected hides the lobby menu and Paused shows the pause panel, and both are applied each
 * physics step. While not connected, FixedUpdate polls the master server and shows one room button
 * per listed host, which Join uses by index; hosting or joining leads to the network callbacks,
 * which spawn the car through NetSpawn unless a race is running.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MultiPlayer : MonoBehaviour
{
	public GameObject[] Cars;

	public int car;

	public GameObject Car;

	public GameObject Menu;

	public GameObject Pause;

	public bool Connected;

	public bool Paused;

	public object MyIP;

	public HostData[] ServersData;

	public Text CarName;

	public GameObject Tacho;

	public GameObject Gas;

	public GameObject Brake;

	public GameObject EBrake;

	public GameObject[] Rooms;

	public string ip;

	public Text StateText;

	public bool AutoGearBox = true;

	public GameObject[] Races;

	public bool Race;

	public virtual void Start()
	{
		// Index into Cars; NextCar and PrevCar move it only within 0 to Cars.Length - 1.
		car = PlayerPrefs.GetInt("Car");
		if (PlayerPrefs.GetInt("LAN") == 0)
		{
			// Race holds a one-based race number, so a saved 2 activates Races[1]; zero or less
			// means free driving with a locally spawned car.
			if (PlayerPrefs.GetInt("Race") > 0)
			{
				Race = true;
				Connected = true;
				Races[PlayerPrefs.GetInt("Race") - 1].SetActive(true);
			}
			else
			{
				Tacho.SetActive(true);
				Gas.SetActive(true);
				Brake.SetActive(true);
				EBrake.SetActive(true);
				Connected = true;
				Car = (GameObject)UnityEngine.Object.Instantiate(Cars[car], transform.position, transform.rotation);
				Car.name = Cars[car].name;
				if (Application.loadedLevelName.Contains("Drift"))
				{
					Car.GetComponent<Car>().Drift = true;
				}
			}
		}
		else
		{
			Connected = true;
			NetSpawn();
		}
		// On first launch NewGame is 0, so the automatic gearbox defaults to on, and the flag is
		// set so later launches keep the player's own choice.
		if (PlayerPrefs.GetInt("NewGame") == 0)
		{
			PlayerPrefs.SetInt("AutoGearBox", 1);
			PlayerPrefs.SetInt("NewGame", 1);
		}
		AutoGearBox = ((PlayerPrefs.GetInt("AutoGearBox") == 1) ? true : false);
		Network.sendRate = 20f;
		MasterServer.RequestHostList("LocalGame");
	}

	public virtual void ContinueGame()
	{
		Paused = false;
	}

	public virtual void SetGearBox()
	{
		// Flips the gearbox mode and saves it, so Start restores the same mode on the next launch.
		switch (AutoGearBox ? 1 : 0)
		{
		case 1:
			AutoGearBox = false;
			PlayerPrefs.SetInt("AutoGearBox", 0);
			break;
		case 0:
			AutoGearBox = true;
			PlayerPrefs.SetInt("AutoGearBox", 1);
			break;
		}
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Paused = !Paused;
		}
	}

	public virtual void FixedUpdate()
	{
		// Applied every physics step, so setting Connected or Paused anywhere takes effect on the
		// next step.
		Menu.SetActive(!Connected);
		Pause.SetActive(Paused);
		if (!Connected)
		{
			MasterServer.RequestHostList("LocalGame");
			ServersData = MasterServer.PollHostList();
			// With 3 rooms and 2 hosts, Rooms[0] and Rooms[1] are shown and Rooms[2] is hidden;
			// room i matches ServersData[i], which Join connects to.
			for (int i = 0; i < Rooms.Length; i++)
			{
				if (i < ServersData.Length)
				{
					Rooms[i].SetActive(true);
				}
				else
				{
					Rooms[i].SetActive(false);
				}
			}
		}
	}

	public virtual void NextCar()
	{
		if (car < Cars.Length - 1)
		{
			car++;
		}
	}

	public virtual void PrevCar()
	{
		if (car > 0)
		{
			car--;
		}
	}

	public virtual void NetSpawn()
	{
		Tacho.SetActive(true);
		Gas.SetActive(true);
		Brake.SetActive(true);
		EBrake.SetActive(true);
		// Network.Instantiate creates the car on every connected peer in group 0, and the Car
		// component is flagged as networked.
		Car = (GameObject)Network.Instantiate(Cars[car], transform.position, transform.rotation, 0);
		Car.GetComponent<Car>().Connected = true;
		Car.name = Cars[car].name;
		if (Application.loadedLevelName.Contains("Drift"))
		{
			Car.GetComponent<Car>().Drift = true;
		}
	}

	public virtual void CreateLocal()
	{
		// Allows up to 8 connections on port 10002 with NAT punchthrough; registering under
		// LocalGame is what lets other clients' host polling list this game.
		Network.InitializeServer(8, 10002, true);
		MasterServer.RegisterHost("LocalGame", "Test game", "Open");
		Connected = true;
	}

	public virtual void SetIp(string IP)
	{
		ip = IP;
	}

	public virtual void Join(int index)
	{
		Network.Connect(ServersData[index]);
	}

	public virtual void JoinDirect()
	{
		// Addresses of five characters or fewer are ignored.
		if (ip.Length > 5)
		{
			Network.Connect(ip);
		}
	}

	public virtual IEnumerator OnServerInitialized()
	{
		// In a race the car is set up by the race layout, so the callback skips spawning; the
		// status text clears after 3 seconds.
		if (!Race)
		{
			Connected = true;
			NetSpawn();
			StateText.text = "Server Created!";
			yield return new WaitForSeconds(3f);
			StateText.text = string.Empty;
		}
	}

	public virtual IEnumerator OnConnectedToServer()
	{
		if (!Race)
		{
			Connected = true;
			NetSpawn();
			StateText.text = "Connected!";
			yield return new WaitForSeconds(3f);
			StateText.text = string.Empty;
		}
	}

	public virtual void Leave()
	{
		// Money is saved before the car is torn down; the object destroyed is the parent of the
		// object tagged CAM, then scene 0 loads.
		Car.GetComponent<Car>().SaveMoney();
		Network.Disconnect();
		Connected = false;
		Network.Destroy(GameObject.FindGameObjectWithTag("CAM").transform.parent.gameObject);
		Application.LoadLevel(0);
	}

	public virtual void OnPlayerDisconnected(NetworkPlayer player)
	{
		// Runs on the host: removes the leaving player's buffered RPCs and network-instantiated
		// objects so they do not persist for the remaining players.
		Debug.Log(RuntimeServices.op_Addition("Clean up after player ", player));
		Network.RemoveRPCs(player);
		Network.DestroyPlayerObjects(player);
	}

	public virtual void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		Application.LoadLevel(0);
	}
}
