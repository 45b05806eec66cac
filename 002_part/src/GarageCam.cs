/*
 * Runs the garage menu scene: one component holds every menu's open/closed flag, and FixedUpdate
 * reads those flags each physics step to show panels, move the camera, price parts and refresh the
 * car stat bars. Button handlers mostly flip flags, move the shared TuningType carousel index or
 * write PlayerPrefs, and Back steps out one menu level while restoring the car's saved body kit.
 * Purchases, tuning and paint are stored in PlayerPrefs under keys that start with the spawned
 * car's name, which SpawnNow sets to the prefab name. Online play goes through Photon rooms and
 * legacy Unity networking callbacks, and a developer console evaluates typed code with this
 * component as its evaluation domain provider.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

/// <summary>
/// Also acts as the evaluation domain provider for the developer console, handing out one shared
/// domain, a fixed import list and the assembly references used when evaluating code.
/// </summary>
[Serializable]
public class GarageCam : MonoBehaviour, UnityScript.Scripting.IEvaluationDomainProvider
{
	public GameObject NewsTab;
	public RectTransform FreeCashButton;
	/// <summary>
	/// Time accumulated toward the free-cash button's pulse; FixedUpdate eases the button toward
	/// scale 1 until this reaches 0.3, then snaps it toward 1.4 and resets it to 0.
	/// </summary>
	public float vistimer = 0f;
	public GameObject RateDialog;
	public AudioSource Click;
	public bool Loading;
	public GameObject LoadingScreen;
	public bool SingleRace;
	public bool RaceMenu;
	public GameObject[] Cars;
	/// <summary>
	/// Index into Cars of the car being shown; it is clamped to 0..Cars.Length-1 by NextCar and
	/// PrevCar and restored from the "Car" preference by Start and Back.
	/// </summary>
	public int car = 0;
	public GameObject Car;
	public GameObject Spawn;
	public GameObject Garage;
	/// <summary>
	/// While true, FixedUpdate drives the shown car forward and replaces it once it is more than 5
	/// units from the camera, so setting this flag is how a car swap is requested; SpawnNow clears
	/// it 1.3 s after spawning.
	/// </summary>
	public bool CarChange;
	public GameObject MenuTab;
	public bool Menu;
	public bool CarShop;
	public GameObject CarShopMenu;
	/// <summary>
	/// Price of the item on screen; FixedUpdate recomputes it every step from the open shop and
	/// TuningType, and BuyParts and BuyCar charge whatever value it holds when the button is
	/// pressed.
	/// </summary>
	public int Price = 0;
	public bool Tuning;
	public GameObject TuningMenu;
	/// <summary>
	/// Shared carousel index for whichever list is open (tuning categories, body kits, wings, paint
	/// targets, engine parts, engine stages or rims); most panels store TuningType+1 as the
	/// installed stage, so index 0 is stage 1, while rims store the index as is.
	/// </summary>
	public int TuningType = 0;
	public GameObject[] Types;
	public bool TuningBody;
	public bool TuningEngine;
	public bool TuningPaint;
	public GameObject TuningBodyMenu;
	public GameObject[] BodyTypes;
	public GameObject TuningEngineMenu;
	public GameObject[] EngineTypes;
	public GameObject TuningPaintMenu;
	public GameObject[] PaintTypes;
	public RectTransform PowerBar;
	public RectTransform AccBar;
	public RectTransform HandlingBar;
	public UnityEngine.UI.Text Bank;
	public GameObject[] BodyKitList;
	public GameObject BodyKitMenu;
	public bool FrontBumpers;
	public bool RearBumpers;
	public bool SideSkirts;
	public GameObject WingsMenu;
	public bool Wings;
	public GameObject[] WingsList;
	public GameObject BuyMenu;
	public bool isBuy;
	public UnityEngine.UI.Image[] Colors;
	public GameObject ColorsBox;
	public bool BodyPaint;
	public bool RimsPaint;
	public bool NeonPaint;
	/// <summary>
	/// Name fragment for the selected engine part, set by SelectEngineType and combined with the
	/// car name to form the installed-stage and ownership keys.
	/// </summary>
	public string EnginePartType;
	public bool EngineStages;
	public GameObject EngineStagesMenu;
	public GameObject[] EngineStagesList;
	public bool RimShop;
	public GameObject RimsMenu;
	public GameObject[] RimsList;
	public string NickName;
	public string RoomType;
	public bool LANGame;
	public GameObject LANMenu;
	public GameObject[] Rooms;
	/// <summary>
	/// Last room list fetched from Photon; JoinServer and the room rows in FixedUpdate compare slot
	/// indices against its length.
	/// </summary>
	public RoomInfo[] ServersData;
	public UnityEngine.UI.Text StateText;
	/// <summary>
	/// Text typed into the developer console, kept by EditCode until RunDeveloperConsole evaluates
	/// it.
	/// </summary>
	public string code;
	public bool DevMode;
	public GameObject DevMenu;
	public bool Settings;
	public GameObject SettingsMenu;
	/// <summary>
	/// Set by the room-list callback and cleared on disconnect; FixedUpdate shows the room rows
	/// only while it is true.
	/// </summary>
	public bool connected;
	public bool SuspensionTune;
	public GameObject SuspensionMenu;
	public UnityEngine.UI.Slider Camber;
	public UnityEngine.UI.Text CamberValue;
	public UnityEngine.UI.Slider Shocks;
	public UnityEngine.UI.Slider Springs;
	public UnityEngine.UI.Slider WheelBase;
	public string url;
	public string imgurl = "http://news.example/img.png";
	public UnityEngine.UI.Image newsImage;
	/// <summary>
	/// Created lazily by GetEvaluationDomain and then reused, so every console evaluation shares
	/// one domain.
	/// </summary>
	private UnityScript.Scripting.EvaluationDomain evaluationDomain;
	public GarageCam()
	{
		imgurl = "http://news.example/img.png";
	}
	/// <summary>
	/// Keys are the car name plus a suffix, e.g. a car named "A" reads "ACamber"; a key never
	/// written returns PlayerPrefs' default of 0.
	/// </summary>
	public virtual void LoadCamber()
	{
		Camber.value = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(this.Car.name, "Camber"));
	}
	public virtual void LoadShocks()
	{
		Shocks.value = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(this.Car.name, "Shocks"));
	}
	public virtual void LoadSprings()
	{
		Springs.value = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(this.Car.name, "Springs"));
	}
	public virtual void LoadWheelBase()
	{
		WheelBase.value = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(this.Car.name, "WheelBase"));
	}
	/// <summary>
	/// The label always shows the value with two decimals, but the value is written and the car's
	/// suspension reapplied only while the suspension menu is open, so calls made with
	/// SuspensionTune false change the label alone.
	/// </summary>
	public virtual void SaveCamber(float Value)
	{
		CamberValue.text = Value.ToString("F2");
		if (SuspensionTune)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "Camber"), Value);
			this.Car.GetComponent<Car>().SetSuspensionSetup();
		}
	}
	/// <summary>
	/// Same guard as SaveCamber: nothing is stored unless SuspensionTune is true, and
	/// SetSuspensionSetup runs after the write so the car can read the new value back.
	/// </summary>
	public virtual void SaveShocks(float Value)
	{
		if (SuspensionTune)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "Shocks"), Value);
			this.Car.GetComponent<Car>().SetSuspensionSetup();
		}
	}
	public virtual void SaveSprings(float Value)
	{
		if (SuspensionTune)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "Springs"), Value);
			this.Car.GetComponent<Car>().SetSuspensionSetup();
		}
	}
	public virtual void SaveWheelBase(float Value)
	{
		if (SuspensionTune)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "WheelBase"), Value);
			this.Car.GetComponent<Car>().SetSuspensionSetup();
		}
	}
	/// <summary>
	/// Opened from the car shop, but Back returns from it to the main menu rather than to the shop.
	/// </summary>
	public virtual void GoSuspensionTune()
	{
		SuspensionTune = true;
		CarShop = false;
	}
	public virtual void GoSettings()
	{
		Settings = true;
		Menu = false;
	}
	/// <summary>
	/// Stores the control mode under "Control", then Back closes the settings panel because
	/// Settings is still set.
	/// </summary>
	public virtual void SetControls(int mode)
	{
		UnityEngine.PlayerPrefs.SetInt("Control", mode);
		Back();
	}
	/// <summary>
	/// Marking "Rated" as 1 stops Start from showing the rate dialog on later launches.
	/// </summary>
	public virtual void RateApp()
	{
		Click.Play();
		UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
		UnityEngine.PlayerPrefs.SetInt("Rated", 1);
		RateDialog.SetActive(false);
	}
	/// <summary>
	/// Unlike the other two choices this leaves "Rated" unset, so Start shows the dialog again next
	/// time.
	/// </summary>
	public virtual void RateAppLater()
	{
		Click.Play();
		RateDialog.SetActive(false);
	}
	public virtual void DontRateApp()
	{
		Click.Play();
		RateDialog.SetActive(false);
		UnityEngine.PlayerPrefs.SetInt("Rated", 1);
	}
	/// <summary>
	/// Starts a Photon connection on every call; the "Connecting..." text is only shown when no
	/// room list has arrived yet.
	/// </summary>
	public virtual void SetLanGame()
	{
		PhotonNetwork.ConnectUsingSettings("2.6.4");
		if (!connected)
		{
			StateText.text = "Connecting...";
		}
		Click.Play();
		Menu = false;
		LANGame = true;
	}
	/// <summary>
	/// Requires a stored nickname longer than 3 characters. A slot index within the fetched list
	/// joins that room by name; any higher index creates a room named "SERVER1" that is visible,
	/// open and limited to 20 players, e.g. with 2 rooms listed, slot 2 or 3 creates one.
	/// </summary>
	public virtual void JoinServer(int n)
	{
		Click.Play();
		if (UnityEngine.PlayerPrefs.GetString("Nick").Length > 3)
		{
			StateText.text = "Connecting...";
			if (n < ServersData.Length)
			{
				PhotonNetwork.JoinRoom(ServersData[n].name);
			}
			else
			{
				PhotonNetwork.CreateRoom("SERVER1", true, true, 20);
			}
		}
		else
		{
			StateText.text = "Enter your nickname!";
		}
	}
	/// <summary>
	/// Raising Loading makes FixedUpdate show the loading screen while the online scene loads.
	/// </summary>
	public virtual void OnCreatedRoom()
	{
		StateText.text = "Connected!";
		Loading = true;
		UnityEngine.Application.LoadLevelAsync("Online");
	}
	/// <summary>
	/// Loads the online scene through Photon rather than Unity's own scene loader, unlike
	/// OnCreatedRoom.
	/// </summary>
	public virtual void OnJoinedRoom()
	{
		StateText.text = "Connected!";
		Loading = true;
		PhotonNetwork.LoadLevel("Online");
	}
	/// <summary>
	/// Joining the lobby is what leads Photon to deliver the room list handled by
	/// OnReceivedRoomListUpdate.
	/// </summary>
	public virtual void OnConnectedToPhoton()
	{
		StateText.text = "Connected to Server!";
		PhotonNetwork.JoinLobby();
	}
	/// <summary>
	/// Shows the lobby status for 3 seconds and then clears it.
	/// </summary>
	public virtual IEnumerator OnJoinedLobby()
	{
		Click.Play();
		StateText.text = "Connected to Lobby!";
		yield return new UnityEngine.WaitForSeconds(3);
		StateText.text = string.Empty;
	}
	/// <summary>
	/// Setting connected here is what lets FixedUpdate start drawing the room rows.
	/// </summary>
	public virtual void OnReceivedRoomListUpdate()
	{
		connected = true;
		ServersData = PhotonNetwork.GetRoomList();
	}
	public virtual void OnDisconnectedFromPhoton()
	{
		connected = false;
	}
	public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
	{
		Click.Play();
		StateText.text = "Failed to Connect!";
	}
	/// <summary>
	/// A server is only started when the nickname is over 3 characters and a game mode over 2
	/// characters has been picked; both checks below run independently, so if both fail the "Select
	/// Game Mode!" text overwrites the nickname message.
	/// </summary>
	public virtual void CreateNewServer()
	{
		Click.Play();
		if (NickName.Length > 3 && RoomType.Length > 2)
		{
			UnityEngine.Network.InitializeServer(32, 10002, true);
			UnityEngine.MasterServer.RegisterHost("LocalGame", NickName, RoomType);
		}
		if (NickName.Length <= 3)
		{
			StateText.text = "Enter Nickname!";
		}
		if (RoomType.Length <= 2)
		{
			StateText.text = "Select Game Mode!";
		}
	}
	/// <summary>
	/// A nickname matching one of the listed names exactly is rejected and the stored "Nick" is
	/// cleared, which makes JoinServer refuse to connect until a new name is entered; other
	/// capitalisations of those names pass.
	/// </summary>
	public virtual void SetNick(string nick)
	{
		if (nick != "GARAGEDEV" && nick != "GarageDev" && nick != "garagedev" && nick != "STUDIOX" && nick != "studiox")
		{
			NickName = nick;
			UnityEngine.PlayerPrefs.SetString("Nick", nick);
			StateText.text = string.Empty;
		}
		else
		{
			StateText.text = "Use other nickname!";
			UnityEngine.PlayerPrefs.SetString("Nick", string.Empty);
		}
	}
	/// <summary>
	/// RoomType doubles as the scene name loaded once a legacy server is created or joined.
	/// </summary>
	public virtual void SetRoomType(string type)
	{
		Click.Play();
		RoomType = type;
	}
	public virtual void Join(int index)
	{
		Click.Play();
	}
	/// <summary>
	/// Waits one second so the status text can be seen, marks the session as LAN in "LAN", and then
	/// loads the scene named by RoomType.
	/// </summary>
	public virtual IEnumerator OnServerInitialized()
	{
		StateText.text = "Server Created!";
		yield return new UnityEngine.WaitForSeconds(1);
		UnityEngine.PlayerPrefs.SetInt("LAN", 1);
		Loading = true;
		UnityEngine.Application.LoadLevelAsync(RoomType);
	}
	/// <summary>
	/// Same sequence as OnServerInitialized, used when joining rather than hosting.
	/// </summary>
	public virtual IEnumerator OnConnectedToServer()
	{
		StateText.text = "Connected!";
		yield return new UnityEngine.WaitForSeconds(1);
		UnityEngine.PlayerPrefs.SetInt("LAN", 1);
		Loading = true;
		UnityEngine.Application.LoadLevelAsync(RoomType);
	}
	/// <summary>
	/// The connection error is appended to the message and cleared after 3 seconds.
	/// </summary>
	public virtual IEnumerator OnFailedToConnect(UnityEngine.NetworkConnectionError error)
	{
		StateText.text = RuntimeServices.op_Addition("Failed! - ", error);
		yield return new UnityEngine.WaitForSeconds(3);
		StateText.text = string.Empty;
	}
	public virtual void RefreshServerList()
	{
		Click.Play();
		ServersData = PhotonNetwork.GetRoomList();
	}
	/// <summary>
	/// "LAN" is set to 0 before the scene loads so offline modes do not start in networked mode.
	/// </summary>
	public virtual void GoDrift()
	{
		Click.Play();
		Loading = true;
		UnityEngine.PlayerPrefs.SetInt("LAN", 0);
		UnityEngine.Application.LoadLevelAsync("Drift");
	}
	public virtual void GoJapan()
	{
		Click.Play();
		Loading = true;
		UnityEngine.PlayerPrefs.SetInt("LAN", 0);
		UnityEngine.Application.LoadLevelAsync("Japan");
	}
	/// <summary>
	/// Maps the engine carousel index to a part name (0 Block through 5 NOS); an index outside 0..5
	/// leaves EnginePartType unchanged. TuningType is reset to 0 so the stage list starts at stage
	/// 1.
	/// </summary>
	public virtual void SelectEngineType()
	{
		Click.Play();
		TuningEngine = false;
		if (TuningType == 0)
		{
			EnginePartType = "Block";
		}
		if (TuningType == 1)
		{
			EnginePartType = "Exhaust";
		}
		if (TuningType == 2)
		{
			EnginePartType = "ECU";
		}
		if (TuningType == 3)
		{
			EnginePartType = "Turbo";
		}
		if (TuningType == 4)
		{
			EnginePartType = "Tires";
		}
		if (TuningType == 5)
		{
			EnginePartType = "NOS";
		}
		// Must come after the mapping above, which reads the old index.
		TuningType = 0;
		EngineStages = true;
	}
	/// <summary>
	/// Writes the swatch colour for every paint target currently flagged, then reapplies body, rim
	/// and neon colours on the car regardless of which target changed. Neon also stores alpha,
	/// which SetNoneNeon sets to 0.
	/// </summary>
	public virtual void SetColor(int colorID)
	{
		Click.Play();
		if (BodyPaint)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "ColorR"), Colors[colorID].color.r);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "ColorG"), Colors[colorID].color.g);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "ColorB"), Colors[colorID].color.b);
		}
		if (RimsPaint)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "RimColorR"), Colors[colorID].color.r);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "RimColorG"), Colors[colorID].color.g);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "RimColorB"), Colors[colorID].color.b);
		}
		if (NeonPaint)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "NeonColorR"), Colors[colorID].color.r);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "NeonColorG"), Colors[colorID].color.g);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "NeonColorB"), Colors[colorID].color.b);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "NeonColorA"), Colors[colorID].color.a);
		}
		this.Car.GetComponent<Car>().SetColor();
		this.Car.GetComponent<Car>().SetRimColor();
		this.Car.GetComponent<Car>().SetNeonColor();
	}
	/// <summary>
	/// Index 0 paints the body, 1 the rims, 2 the neon; any flag set here opens the colour box in
	/// FixedUpdate.
	/// </summary>
	public virtual void SetPaint()
	{
		Click.Play();
		if (TuningType == 0)
		{
			BodyPaint = true;
		}
		if (TuningType == 1)
		{
			RimsPaint = true;
		}
		if (TuningType == 2)
		{
			NeonPaint = true;
		}
	}
	/// <summary>
	/// For each open panel the ownership key is car name + part + stage and the installed key is
	/// car name + part. Example: car "A", part "Turbo", TuningType 1 checks "ATurbo2"; if not owned
	/// and Money is at least Price (2 × 250 = 500 from FixedUpdate), it deducts 500, installs stage
	/// 2 and marks "ATurbo2" owned. An owned stage is installed for free; with too little money
	/// nothing is written.
	/// </summary>
	public virtual void BuyParts()
	{
		Click.Play();
		if (EngineStages)
		{
			if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, EnginePartType), TuningType + 1)) != 1)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Money") >= Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", UnityEngine.PlayerPrefs.GetInt("Money") - Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, EnginePartType), TuningType + 1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, EnginePartType), TuningType + 1), 1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, EnginePartType), TuningType + 1);
			}
		}
		// Back runs whether or not the purchase went through, which leaves the parts list and
		// reloads the saved kit onto the car.
		if (FrontBumpers)
		{
			if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "FB"), TuningType + 1)) != 1)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Money") >= Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", UnityEngine.PlayerPrefs.GetInt("Money") - Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "FB"), TuningType + 1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "FB"), TuningType + 1), 1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "FB"), TuningType + 1);
			}
			Back();
		}
		if (RearBumpers)
		{
			if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "RB"), TuningType + 1)) != 1)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Money") >= Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", UnityEngine.PlayerPrefs.GetInt("Money") - Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "RB"), TuningType + 1), 1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "RB"), TuningType + 1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "RB"), TuningType + 1);
			}
			Back();
		}
		if (SideSkirts)
		{
			if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "SS"), TuningType + 1)) != 1)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Money") >= Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", UnityEngine.PlayerPrefs.GetInt("Money") - Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "SS"), TuningType + 1), 1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "SS"), TuningType + 1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "SS"), TuningType + 1);
			}
			Back();
		}
		if (Wings)
		{
			if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "W"), TuningType + 1)) != 1)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Money") >= Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", UnityEngine.PlayerPrefs.GetInt("Money") - Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "W"), TuningType + 1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "W"), TuningType + 1), 1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "W"), TuningType + 1);
			}
			Back();
		}
		// Rims use the index itself rather than index+1 and test for 0 instead of 1; Back only
		// runs when a rim was bought or was already owned.
		if (RimShop)
		{
			if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "Rim"), TuningType)) == 0)
			{
				if (UnityEngine.PlayerPrefs.GetInt("Money") >= Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", UnityEngine.PlayerPrefs.GetInt("Money") - Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "Rim"), TuningType);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "Rim"), TuningType), 1);
					Back();
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "Rim"), TuningType);
				Back();
			}
		}
	}
	/// <summary>
	/// Stage 0 is written for the open panel's installed key; ownership keys are kept, so a part
	/// removed here shows as INSTALL later.
	/// </summary>
	public virtual void SetStock()
	{
		Click.Play();
		if (EngineStages)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, EnginePartType), 0);
			Back();
		}
		if (FrontBumpers)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "FB"), 0);
			Back();
		}
		if (RearBumpers)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "RB"), 0);
			Back();
		}
		if (SideSkirts)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "SS"), 0);
			Back();
		}
		if (Wings)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(this.Car.name, "W"), 0);
			Back();
		}
	}
	/// <summary>
	/// Opens the parts list for the chosen body category (0 front bumpers, 1 rear bumpers, 2 side
	/// skirts, 3 wings) and previews stage 1 on the car, since TuningType is reset to 0 before the
	/// preview.
	/// </summary>
	public virtual void ChooseParts()
	{
		Click.Play();
		TuningBody = false;
		if (TuningType == 0)
		{
			FrontBumpers = true;
		}
		if (TuningType == 1)
		{
			RearBumpers = true;
		}
		if (TuningType == 2)
		{
			SideSkirts = true;
		}
		if (TuningType == 3)
		{
			Wings = true;
		}
		TuningType = 0;
		if (FrontBumpers)
		{
			this.Car.GetComponent<Car>().FBumper = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (RearBumpers)
		{
			this.Car.GetComponent<Car>().RBumper = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (SideSkirts)
		{
			this.Car.GetComponent<Car>().SideSkirts = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (Wings)
		{
			this.Car.GetComponent<Car>().Wing = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
	}
	public virtual void EditCode(string Code)
	{
		code = Code;
	}
	/// <summary>
	/// Evaluates the console text through the UnityScript evaluator in a context whose provider is
	/// this component, so GetImports and GetAssemblyReferences decide what the code can reach.
	/// </summary>
	public virtual void RunDeveloperConsole()
	{
		ConsoleContext context = new ConsoleContext(
			this);
		UnityScript.Scripting.Evaluator.Eval(context, code);
	}
	/// <summary>
	/// Adds to the stored Money balance; FixedUpdate shows the new total on the next step.
	/// </summary>
	public virtual void AddMoney(int money)
	{
		UnityEngine.MonoBehaviour.print("Money added!");
		UnityEngine.PlayerPrefs.SetInt("Money", UnityEngine.PlayerPrefs.GetInt("Money") + money);
	}
	/// <summary>
	/// Only on Android does it show the ad through a component on a scene object found by name and
	/// credit 400; the free-cash button is hidden on every platform.
	/// </summary>
	public virtual void ShowFullAd()
	{
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
		{
			UnityEngine.GameObject.Find("Appodeal").GetComponent<NewAds>().ShowAd();
			AddMoney(400);
		}
		FreeCashButton.gameObject.SetActive(false);
	}
	public virtual void ShowNews()
	{
		Click.Play();
		Menu = false;
		NewsTab.SetActive(true);
	}
	/// <summary>
	/// Requests run one after another: the news text from url fills the tab's "Text" child, then
	/// imgurl's image becomes a sprite covering the whole texture with a centred pivot.
	/// </summary>
	public virtual IEnumerator LoadNewsData()
	{
		UnityEngine.WWW www = new UnityEngine.WWW(url);
		yield return www;
		NewsTab.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = www.text;
		www = new UnityEngine.WWW(imgurl);
		yield return www;
		newsImage.sprite = UnityEngine.Sprite.Create(www.texture, new UnityEngine.Rect(0, 0, www.texture.width, www.texture.height), new UnityEngine.Vector2(0.5f, 0.5f));
	}
	/// <summary>
	/// Escape works as the Back button and plays the click sound even if Back changes nothing.
	/// </summary>
	public virtual void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			Click.Play();
			Back();
		}
	}
	/// <summary>
	/// On every launch this clears "free_cash", shows the loading screen and probes a web address;
	/// news loading and a 1-in-2 chance of showing the free-cash button (Random.Range with int
	/// bounds returns 0 or 1) happen only when the probe succeeds.
	/// </summary>
	public virtual IEnumerator Start()
	{
		UnityEngine.PlayerPrefs.SetInt("free_cash", 0);
		Loading = true;
		UnityEngine.WWW www = new UnityEngine.WWW("http://google.com");
		yield return www;
		if (www.error != null)
		{
			UnityEngine.MonoBehaviour.print("NoConnection!");
		}
		else
		{
			UnityEngine.MonoBehaviour.print("Connected!");
			StartCoroutine_Auto(LoadNewsData());
			if (UnityEngine.Random.Range(0, 2) == 1)
			{
				FreeCashButton.gameObject.SetActive(true);
			}
		}
		LANMenu.transform.Find("Nick").GetComponent<UnityEngine.UI.InputField>().text = UnityEngine.PlayerPrefs.GetString("Nick");
		// A player with no car bought yet starts in the car shop, where Back does nothing until
		// BuyCar sets "FirstCar".
		if (UnityEngine.PlayerPrefs.GetInt("FirstCar") == 0)
		{
			CarShop = true;
		}
		else
		{
			Menu = true;
		}
		// Keeps the loading screen up for a fixed 3 seconds after the probe.
		yield return new UnityEngine.WaitForSeconds(3);
		Loading = false;
		// The first launch with "NewCareer" unset writes a fixed Money balance and skips the rate
		// dialog; later launches show the dialog only while "Rated" is 0.
		if (UnityEngine.PlayerPrefs.GetInt("NewCareer") != 1)
		{
			UnityEngine.PlayerPrefs.SetInt("Money", 98989898);
			RateDialog.SetActive(false);
			UnityEngine.PlayerPrefs.SetInt("NewCareer", 1);
		}
		else if (UnityEngine.PlayerPrefs.GetInt("Rated") == 0)
		{
			RateDialog.SetActive(true);
		}
		else
		{
			RateDialog.SetActive(false);
		}
		// Restores the last chosen car index and spawns it.
		car = UnityEngine.PlayerPrefs.GetInt("Car");
		StartCoroutine_Auto(SpawnNow());
	}
	/// <summary>
	/// Spawns the car at Spawn, marks it as a garage car and names the instance after its prefab so
	/// PlayerPrefs keys do not pick up Unity's "(Clone)" suffix; suspension sliders are then loaded
	/// from that name. CarChange stays true for 1.3 s, during which FixedUpdate drives the car.
	/// </summary>
	public virtual IEnumerator SpawnNow()
	{
		CarChange = true;
		this.Car = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Cars[this.car], Spawn.transform.position, Spawn.transform.rotation);
		this.Car.GetComponent<Car>().Garage = true;
		this.Car.name = Cars[this.car].name;
		LoadCamber();
		LoadShocks();
		LoadSprings();
		LoadWheelBase();
		yield return new UnityEngine.WaitForSeconds(1.3f);
		CarChange = false;
	}
	/// <summary>
	/// Alpha 0 is the "no neon" colour; the None swatch is only visible while neon painting is
	/// open.
	/// </summary>
	public virtual void SetNoneNeon()
	{
		UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(this.Car.name, "NeonColorA"), 0);
		this.Car.GetComponent<Car>().SetNeonColor();
	}
	/// <summary>
	/// Runs every physics step and applies all menu flags to their panels, so handlers only need to
	/// change flags and the screen catches up on the next step.
	/// </summary>
	public virtual void FixedUpdate()
	{
		SuspensionMenu.SetActive(SuspensionTune);
		SettingsMenu.SetActive(Settings);
		// Pulse of the free-cash button: eases scale toward 1 by 8% per step for 0.3 s of
		// accumulated time, then jumps 30% of the way toward 1.4 and restarts the timer.
		if (FreeCashButton.gameObject.activeSelf)
		{
			if (vistimer < 0.3f)
			{
				UnityEngine.Vector3 scale = FreeCashButton.localScale;
				scale.x = UnityEngine.Mathf.Lerp(FreeCashButton.localScale.x, 1, 0.08f);
				FreeCashButton.localScale = scale;
				scale = FreeCashButton.localScale;
				scale.y = UnityEngine.Mathf.Lerp(FreeCashButton.localScale.y, 1, 0.08f);
				FreeCashButton.localScale = scale;
				vistimer += UnityEngine.Time.deltaTime;
			}
			else
			{
				vistimer = 0;
				UnityEngine.Vector3 scale = FreeCashButton.localScale;
				scale.x = UnityEngine.Mathf.Lerp(FreeCashButton.localScale.x, 1.4f, 0.3f);
				FreeCashButton.localScale = scale;
				scale = FreeCashButton.localScale;
				scale.y = UnityEngine.Mathf.Lerp(FreeCashButton.localScale.y, 1.4f, 0.3f);
				FreeCashButton.localScale = scale;
			}
		}
		DevMenu.SetActive(DevMode);
		LANMenu.SetActive(LANGame);
		// Every room slot is labelled SERVER1, SERVER2…; a slot beyond the fetched list shows
		// "0/20", matching the 20-player room JoinServer creates for such slots.
		if (LANGame)
		{
			if (connected)
			{
				{
					for (int i = 0; i < Rooms.Length; i++)
					{
						Rooms[i].SetActive(true);
						Rooms[i].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition("SERVER", i + 1);
						if (i < ServersData.Length)
						{
							Rooms[i].transform.Find("Stats").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(ServersData[i].playerCount, "/"), ServersData[i].maxPlayers);
						}
						else
						{
							Rooms[i].transform.Find("Stats").GetComponent<UnityEngine.UI.Text>().text = "0/20";
						}
					}
				}
			}
			else
			{
				{
					for (int i = 0; i < Rooms.Length; i++)
					{
						Rooms[i].SetActive(false);
					}
				}
			}
		}
		LoadingScreen.SetActive(Loading);
		if (BodyPaint || RimsPaint || NeonPaint)
		{
			ColorsBox.SetActive(true);
		}
		else
		{
			ColorsBox.SetActive(false);
		}
		ColorsBox.transform.Find("None").gameObject.SetActive(NeonPaint);
		Bank.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("BANK: ", UnityEngine.PlayerPrefs.GetInt("Money")), "$");
		MenuTab.SetActive(Menu);
		// When the camera drifts more than 8.2 units from the garage, camera and car both move
		// back 8.2 units along z, keeping their spacing while a car drives off during a swap.
		if ((UnityEngine.Vector3.Distance(transform.position, Garage.transform.position)) > 8.2f)
		{
			UnityEngine.Vector3 position = transform.position;
			position.z = transform.position.z - 8.2f;
			transform.position = position;
			UnityEngine.Vector3 carPosition = Car.transform.position;
			carPosition.z = Car.transform.position.z - 8.2f;
			Car.transform.position = carPosition;
		}
		// Any object tagged Player becomes the car this component manages, replacing the reference
		// SpawnNow set.
		if (UnityEngine.GameObject.FindGameObjectWithTag("Player") != null)
		{
			Car = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		}
		// Spawn trails 3 units behind the camera along z so the next car appears there.
		UnityEngine.Vector3 spawnPosition = Spawn.transform.position;
		spawnPosition.z = transform.position.z - 3;
		Spawn.transform.position = spawnPosition;
		if (Car != null)
		{
			// Bar widths come from base stat plus upgrade: power is HP/1.7, acceleration is grip ×
			// HP / 3, handling is steering × 100. Example: HP 200 + 40 upgrade gives a power bar
			// 240 / 1.7 ≈ 141.2 wide.
			UnityEngine.Vector2 sizeDelta = PowerBar.sizeDelta;
			sizeDelta.x = (Car.GetComponent<Car>().HP + Car.GetComponent<Car>().UpgradeHP) / 1.7f;
			PowerBar.sizeDelta = sizeDelta;
			sizeDelta = AccBar.sizeDelta;
			sizeDelta.x = (Car.GetComponent<Car>().Grip + Car.GetComponent<Car>().UpgradeGrip) * (Car.GetComponent<Car>().HP + Car.GetComponent<Car>().UpgradeHP) / 3f;
			AccBar.sizeDelta = sizeDelta;
			sizeDelta = HandlingBar.sizeDelta;
			sizeDelta.x = (Car.GetComponent<Car>().Steering + Car.GetComponent<Car>().UpgradeSteering) * 100;
			HandlingBar.sizeDelta = sizeDelta;
			transform.LookAt(Car.transform.position + (Car.transform.forward * 0.2f) + (Car.transform.up * 0.2f));
			// While the car is on display it is held near a standstill: gas off, brake above speed
			// 10, and CurrentHP set to 50 below speed 9.
			if (!CarChange)
			{
				Car.GetComponent<Car>().Gas = false;
				if ((Car.GetComponent<Car>().Speed) > 10)
				{
					Car.GetComponent<Car>().Brake = true;
				}
				else
				{
					Car.GetComponent<Car>().Brake = false;
				}
				if ((Car.GetComponent<Car>().Speed) < 9)
				{
					Car.GetComponent<Car>().CurrentHP = 50;
				}
			}
			else
			{
				// During a swap the car drives away while the camera creeps 0.022 units per step;
				// once the gap passes 5 units the car is destroyed and the car at the current
				// index is spawned.
				if ((UnityEngine.Vector3.Distance(transform.position, Car.transform.position)) > 5)
				{
					UnityEngine.Object.Destroy(Car);
					StartCoroutine_Auto(SpawnNow());
				}
				UnityEngine.Vector3 position = transform.position;
				position.z = transform.position.z + 0.022f;
				transform.position = position;
				Car.GetComponent<Car>().Gas = true;
			}
			TuningBodyMenu.SetActive(TuningBody);
			TuningEngineMenu.SetActive(TuningEngine);
			TuningPaintMenu.SetActive(TuningPaint);
			EngineStagesMenu.SetActive(EngineStages);
			// With no body panel open the camera eases toward a three-quarter view (2.2 ahead, 1.5
			// left of the car); each body panel has its own offset, each axis closing 3% of the
			// gap per step.
			if (!CarChange)
			{
				if ((!FrontBumpers) && (!RearBumpers) && (!SideSkirts) && (!Wings))
				{
					UnityEngine.Vector3 position = transform.position;
					position.z = UnityEngine.Mathf.Lerp(transform.position.z, Car.transform.position.z + 2.2f, 0.03f);
					transform.position = position;
					position = transform.position;
					position.x = UnityEngine.Mathf.Lerp(transform.position.x, Car.transform.position.x - 1.5f, 0.03f);
					transform.position = position;
				}
				if (FrontBumpers)
				{
					UnityEngine.Vector3 position = transform.position;
					position.z = UnityEngine.Mathf.Lerp(transform.position.z, Car.transform.position.z + 2.7f, 0.03f);
					transform.position = position;
					position = transform.position;
					position.x = UnityEngine.Mathf.Lerp(transform.position.x, Car.transform.position.x - 1, 0.03f);
					transform.position = position;
				}
				if (RearBumpers)
				{
					UnityEngine.Vector3 position = transform.position;
					position.z = UnityEngine.Mathf.Lerp(transform.position.z, Car.transform.position.z - 1.4f, 0.03f);
					transform.position = position;
					position = transform.position;
					position.x = UnityEngine.Mathf.Lerp(transform.position.x, Car.transform.position.x - 0.5f, 0.03f);
					transform.position = position;
				}
				if (Wings)
				{
					UnityEngine.Vector3 position = transform.position;
					position.z = UnityEngine.Mathf.Lerp(transform.position.z, Car.transform.position.z - 1.3f, 0.03f);
					transform.position = position;
					position = transform.position;
					position.x = UnityEngine.Mathf.Lerp(transform.position.x, Car.transform.position.x - 0.8f, 0.03f);
					transform.position = position;
				}
				if (SideSkirts)
				{
					UnityEngine.Vector3 position = transform.position;
					position.z = UnityEngine.Mathf.Lerp(transform.position.z, Car.transform.position.z + 1.2f, 0.03f);
					transform.position = position;
					position = transform.position;
					position.x = UnityEngine.Mathf.Lerp(transform.position.x, Car.transform.position.x - 1.7f, 0.03f);
					transform.position = position;
				}
			}
			WingsMenu.SetActive(Wings);
			// Engine stage price is (index + 1) × 250, e.g. stage 3 at index 2 costs 750; the
			// panel reads BUY with a price until that stage's ownership key is 1, then INSTALL
			// without one.
			if (EngineStages)
			{
				Price = (TuningType + 1) * 250;
				EngineStagesMenu.transform.Find("Price").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(Price, "$");
				{
					for (int i = 0; i < EngineStagesList.Length; i++)
					{
						if (i == TuningType)
						{
							EngineStagesList[i].SetActive(true);
						}
						else
						{
							EngineStagesList[i].SetActive(false);
						}
					}
				}
				if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, EnginePartType), TuningType + 1)) != 1)
				{
					EngineStagesMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "BUY";
					EngineStagesMenu.transform.Find("Price").gameObject.SetActive(true);
				}
				else
				{
					EngineStagesMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "INSTALL";
					EngineStagesMenu.transform.Find("Price").gameObject.SetActive(false);
				}
			}
			RimsMenu.SetActive(RimShop);
			// Rim price is 500 × (1 + 0.1 × index), truncated to int: index 3 gives 650.
			if (RimShop)
			{
				Price = (int)(500f * (1 + (TuningType * 0.1f)));
				RimsMenu.transform.Find("Price").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(Price, "$");
				if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "Rim"), TuningType)) == 0)
				{
					RimsMenu.transform.Find("Price").gameObject.SetActive(true);
					RimsMenu.transform.Find("Select").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "BUY";
				}
				else
				{
					RimsMenu.transform.Find("Price").gameObject.SetActive(false);
					RimsMenu.transform.Find("Select").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text = "INSTALL";
				}
				{
					for (int i = 0; i < RimsList.Length; i++)
					{
						if (i == TuningType)
						{
							RimsList[i].SetActive(true);
						}
						else
						{
							RimsList[i].SetActive(false);
						}
					}
				}
			}
			// Body kit price is (index + 1) × 160; one menu serves bumpers and skirts, and the
			// open part's ownership key decides BUY or INSTALL.
			if (FrontBumpers || RearBumpers || SideSkirts)
			{
				BodyKitMenu.SetActive(true);
				Price = (TuningType + 1) * 160;
				BodyKitMenu.transform.Find("Price").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(Price, "$");
				if (FrontBumpers)
				{
					if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "FB"), TuningType + 1)) != 1)
					{
						BodyKitMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "BUY";
						BodyKitMenu.transform.Find("Price").gameObject.SetActive(true);
					}
					else
					{
						BodyKitMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "INSTALL";
						BodyKitMenu.transform.Find("Price").gameObject.SetActive(false);
					}
				}
				if (RearBumpers)
				{
					if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "RB"), TuningType + 1)) != 1)
					{
						BodyKitMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "BUY";
						BodyKitMenu.transform.Find("Price").gameObject.SetActive(true);
					}
					else
					{
						BodyKitMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "INSTALL";
						BodyKitMenu.transform.Find("Price").gameObject.SetActive(false);
					}
				}
				if (SideSkirts)
				{
					if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "SS"), TuningType + 1)) != 1)
					{
						BodyKitMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "BUY";
						BodyKitMenu.transform.Find("Price").gameObject.SetActive(true);
					}
					else
					{
						BodyKitMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "INSTALL";
						BodyKitMenu.transform.Find("Price").gameObject.SetActive(false);
					}
				}
				{
					for (int i = 0; i < BodyKitList.Length; i++)
					{
						if (i == TuningType)
						{
							BodyKitList[i].SetActive(true);
						}
						else
						{
							BodyKitList[i].SetActive(false);
						}
					}
				}
			}
			else
			{
				BodyKitMenu.SetActive(false);
			}
			// Wing price is (index + 1) × 200, e.g. index 1 costs 400.
			if (Wings)
			{
				if (UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Car.name, "W"), TuningType + 1)) != 1)
				{
					WingsMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "BUY";
					WingsMenu.transform.Find("Price").gameObject.SetActive(true);
				}
				else
				{
					WingsMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "INSTALL";
					WingsMenu.transform.Find("Price").gameObject.SetActive(false);
				}
				Price = (TuningType + 1) * 200;
				WingsMenu.transform.Find("Price").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(Price, "$");
				{
					for (int i = 0; i < WingsList.Length; i++)
					{
						if (i == TuningType)
						{
							WingsList[i].SetActive(true);
						}
						else
						{
							WingsList[i].SetActive(false);
						}
					}
				}
			}
			// Each open carousel shows only the entry at TuningType and hides the rest.
			if (TuningBody)
			{
				{
					for (int i = 0; i < BodyTypes.Length; i++)
					{
						if (i == TuningType)
						{
							BodyTypes[i].SetActive(true);
						}
						else
						{
							BodyTypes[i].SetActive(false);
						}
					}
				}
			}
			if (TuningEngine)
			{
				{
					for (int i = 0; i < EngineTypes.Length; i++)
					{
						if (i == TuningType)
						{
							EngineTypes[i].SetActive(true);
						}
						else
						{
							EngineTypes[i].SetActive(false);
						}
					}
				}
			}
			if (TuningPaint)
			{
				{
					for (int i = 0; i < PaintTypes.Length; i++)
					{
						if (i == TuningType)
						{
							PaintTypes[i].SetActive(true);
						}
						else
						{
							PaintTypes[i].SetActive(false);
						}
					}
				}
			}
			if (Tuning)
			{
				{
					for (int i = 0; i < Types.Length; i++)
					{
						if (i == TuningType)
						{
							Types[i].SetActive(true);
						}
						else
						{
							Types[i].SetActive(false);
						}
					}
				}
				TuningMenu.SetActive(true);
			}
			else
			{
				TuningMenu.SetActive(false);
			}
			// In the car shop the price comes from the car's own Price, and a car whose name key
			// is 1 is owned: its button reads DRIVE and tuning is offered.
			if (CarShop)
			{
				Price = this.Car.GetComponent<Car>().Price;
				CarShopMenu.transform.Find("Price").GetComponent<UnityEngine.UI.Text>().text = RuntimeServices.op_Addition(Price, "$");
				if (UnityEngine.PlayerPrefs.GetInt(this.Car.name) == 1)
				{
					CarShopMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "DRIVE";
					CarShopMenu.transform.Find("Tune").gameObject.SetActive(true);
					CarShopMenu.transform.Find("Price").gameObject.SetActive(false);
				}
				else
				{
					CarShopMenu.transform.Find("Buy").transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = "BUY";
					CarShopMenu.transform.Find("Tune").gameObject.SetActive(false);
					CarShopMenu.transform.Find("Price").gameObject.SetActive(true);
				}
				CarShopMenu.transform.Find("CarName").GetComponent<UnityEngine.UI.Text>().text = this.Car.name.ToUpper();
				CarShopMenu.SetActive(true);
			}
			else
			{
				CarShopMenu.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Opening the shop does not respawn the car; the car already shown is the one offered.
	/// </summary>
	public virtual void EnterCarShop()
	{
		Click.Play();
		Menu = false;
		CarShop = true;
	}
	/// <summary>
	/// Ignored while a swap is in progress and for cars flagged as bonus cars, which cannot be
	/// tuned.
	/// </summary>
	public virtual void GoTuning()
	{
		Click.Play();
		if (!CarChange)
		{
			if (!this.Car.GetComponent<Car>().BonusCar)
			{
				CarShop = false;
				Tuning = true;
			}
		}
	}
	/// <summary>
	/// Opens the category at the current index (0 body, 1 engine, 2 paint, 3 rims). Rims start the
	/// carousel at the car's saved rim and show it on the car; every other choice starts at index
	/// 0.
	/// </summary>
	public virtual void SelectTuningType()
	{
		Click.Play();
		Tuning = false;
		if (TuningType == 0)
		{
			TuningBody = true;
		}
		if (TuningType == 1)
		{
			TuningEngine = true;
		}
		if (TuningType == 2)
		{
			TuningPaint = true;
		}
		if (TuningType == 3)
		{
			RimShop = true;
			TuningType = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(this.Car.name, "Rim"));
			this.Car.GetComponent<Car>().SetRims(TuningType);
		}
		else
		{
			TuningType = 0;
		}
	}
	/// <summary>
	/// For an unowned car, with enough money, it saves the car index, marks the car owned, charges
	/// Price and sets "FirstCar" to 1; "FirstCar" has to be set before Back, which does nothing
	/// until it is 1. An owned car is just selected.
	/// </summary>
	public virtual void BuyCar()
	{
		Click.Play();
		if (UnityEngine.PlayerPrefs.GetInt(this.Car.name) != 1)
		{
			if (UnityEngine.PlayerPrefs.GetInt("Money") >= Price)
			{
				UnityEngine.PlayerPrefs.SetInt("Car", car);
				UnityEngine.PlayerPrefs.SetInt(this.Car.name, 1);
				UnityEngine.PlayerPrefs.SetInt("Money", UnityEngine.PlayerPrefs.GetInt("Money") - Price);
				UnityEngine.PlayerPrefs.SetInt("FirstCar", 1);
				Back();
			}
		}
		else
		{
			UnityEngine.PlayerPrefs.SetInt("Car", car);
			Back();
		}
	}
	/// <summary>
	/// Clears "Race" and "LAN" before loading the free-roam scene, so the next scene starts in
	/// neither mode.
	/// </summary>
	public virtual void GoFreeRide()
	{
		Click.Play();
		UnityEngine.PlayerPrefs.SetInt("Race", 0);
		Loading = true;
		UnityEngine.PlayerPrefs.SetInt("LAN", 0);
		UnityEngine.Application.LoadLevelAsync("City");
	}
	/// <summary>
	/// Advances the index within the bounds of the open list; rims preview at once, and body parts
	/// are reapplied to the car as stage index+1. The engine-stage step comes after the body
	/// preview, which is not open at the same time.
	/// </summary>
	public virtual void NextPart()
	{
		Click.Play();
		if ((Tuning && (TuningType < Types.Length - 1)))
		{
			TuningType += 1;
		}
		if ((FrontBumpers || RearBumpers || SideSkirts) && (TuningType < BodyKitList.Length - 1))
		{
			TuningType += 1;
		}
		if ((Wings && (TuningType < WingsList.Length - 1)))
		{
			TuningType += 1;
		}
		if ((TuningBody && (TuningType < BodyTypes.Length - 1)))
		{
			TuningType += 1;
		}
		if ((TuningEngine && (TuningType < EngineTypes.Length - 1)))
		{
			TuningType += 1;
		}
		if ((TuningPaint && (TuningType < PaintTypes.Length - 1)))
		{
			TuningType += 1;
		}
		if ((RimShop && (TuningType < RimsList.Length - 1)))
		{
			TuningType += 1;
			this.Car.GetComponent<Car>().SetRims(TuningType);
		}
		if (FrontBumpers)
		{
			this.Car.GetComponent<Car>().FBumper = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (RearBumpers)
		{
			this.Car.GetComponent<Car>().RBumper = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (SideSkirts)
		{
			this.Car.GetComponent<Car>().SideSkirts = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (Wings)
		{
			this.Car.GetComponent<Car>().Wing = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if ((EngineStages && (TuningType < EngineStagesList.Length - 1)))
		{
			TuningType += 1;
		}
	}
	/// <summary>
	/// Steps back to a minimum of 0 and reapplies the preview for whichever body or rim panel is
	/// open.
	/// </summary>
	public virtual void PrevPart()
	{
		Click.Play();
		if (TuningType > 0)
		{
			TuningType -= 1;
		}
		if (FrontBumpers)
		{
			this.Car.GetComponent<Car>().FBumper = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (RearBumpers)
		{
			this.Car.GetComponent<Car>().RBumper = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (SideSkirts)
		{
			this.Car.GetComponent<Car>().SideSkirts = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (Wings)
		{
			this.Car.GetComponent<Car>().Wing = TuningType + 1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (RimShop)
		{
			this.Car.GetComponent<Car>().SetRims(TuningType);
		}
	}
	/// <summary>
	/// At the last car the index stays put but CarChange is still set, so the same car drives off
	/// and respawns.
	/// </summary>
	public virtual void NextCar()
	{
		Click.Play();
		if (!CarChange)
		{
			if (car < Cars.Length - 1)
			{
				car += 1;
			}
			CarChange = true;
		}
	}
	/// <summary>
	/// Mirror of NextCar, stopping at index 0.
	/// </summary>
	public virtual void PrevCar()
	{
		Click.Play();
		if (!CarChange)
		{
			if (car > 0)
			{
				car -= 1;
			}
			CarChange = true;
		}
	}
	/// <summary>
	/// Does nothing until a first car is bought. It resets the index, reloads the saved body kit
	/// over any preview and steps back one level. The checks run top to bottom and each level sets
	/// the flag of the level above only after that flag was tested, so one call moves one level:
	/// from front bumpers it sets TuningBody, whose check has already run.
	/// </summary>
	public virtual void Back()
	{
		if (UnityEngine.PlayerPrefs.GetInt("FirstCar") == 1)
		{
			Click.Play();
			TuningType = 0;
			this.Car.GetComponent<Car>().FBumper = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(this.Car.name, "FB"));
			this.Car.GetComponent<Car>().RBumper = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(this.Car.name, "RB"));
			this.Car.GetComponent<Car>().SideSkirts = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(this.Car.name, "SS"));
			this.Car.GetComponent<Car>().Wing = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(this.Car.name, "W"));
			this.Car.GetComponent<Car>().SetBodyKit();
			// Leaving the shop while showing a car other than the saved one sets the saved index
			// and starts a swap back to it.
			if ((CarShop && !CarChange))
			{
				if (car != UnityEngine.PlayerPrefs.GetInt("Car"))
				{
					car = UnityEngine.PlayerPrefs.GetInt("Car");
					CarChange = true;
				}
				CarShop = false;
				Menu = true;
			}
			if (Tuning)
			{
				CarShop = true;
				Tuning = false;
			}
			if (((TuningBody || TuningEngine) || TuningPaint))
			{
				TuningBody = false;
				TuningEngine = false;
				TuningPaint = false;
				Tuning = true;
				BodyPaint = false;
				RimsPaint = false;
				NeonPaint = false;
			}
			if (((FrontBumpers || RearBumpers) || SideSkirts) || Wings)
			{
				TuningBody = true;
				FrontBumpers = false;
				RearBumpers = false;
				SideSkirts = false;
				Wings = false;
			}
			if (EngineStages)
			{
				TuningEngine = true;
				EngineStages = false;
			}
			// Leaving the online menu also drops the Photon connection.
			if (LANGame)
			{
				PhotonNetwork.Disconnect();
				Menu = true;
				LANGame = false;
			}
			if (DevMode)
			{
				Menu = true;
				DevMode = false;
			}
			if (Settings)
			{
				Menu = true;
				Settings = false;
			}
			// Puts the saved rim back on the car so an unbought preview does not stay.
			if (RimShop)
			{
				this.Car.GetComponent<Car>().SetRims(UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(this.Car.name, "Rim")));
				Tuning = true;
				RimShop = false;
			}
			if (SuspensionTune)
			{
				Menu = true;
				SuspensionTune = false;
			}
		}
		// The news tab closes here even before a first car is bought.
		if (NewsTab.activeSelf)
		{
			Menu = true;
			NewsTab.SetActive(false);
		}
	}
	/// <summary>
	/// Writes PlayerPrefs to disk before the app quits.
	/// </summary>
	public virtual void ExitGame()
	{
		Click.Play();
		UnityEngine.PlayerPrefs.Save();
		UnityEngine.Application.Quit();
	}
	public virtual void OpenDevMode()
	{
		Menu = false;
		DevMode = true;
	}
	public virtual void GoURL(string url)
	{
		Click.Play();
		UnityEngine.Application.OpenURL(url);
	}
	/// <summary>
	/// Created on first request and reused, so values defined by one console run stay available to
	/// the next.
	/// </summary>
	public virtual UnityScript.Scripting.EvaluationDomain GetEvaluationDomain()
	{
		if (evaluationDomain == null)
		{
			evaluationDomain = new UnityScript.Scripting.EvaluationDomain();
		}
		return evaluationDomain;
	}
	/// <summary>
	/// Namespaces made available to code evaluated by the developer console.
	/// </summary>
	public virtual string[] GetImports()
	{
		return new string[] { "Photon.MonoBehaviour", "UnityEngine", "System.Collections" };
	}
	/// <summary>
	/// Hands the evaluator the assembly list held by EvalAssemblyReferences.Value.
	/// </summary>
	public virtual System.Reflection.Assembly[] GetAssemblyReferences()
	{
		return EvalAssemblyReferences.Value;
	}
	/// <summary>
	/// Evaluation context used by RunDeveloperConsole, tied to the provider passed in so evaluation
	/// uses that provider's domain, imports and references.
	/// </summary>
	[Serializable]
	public class ConsoleContext : UnityScript.Scripting.EvaluationContext
	{
		/// <summary>
		/// Passes the provider to the base context; RunDeveloperConsole supplies the garage
		/// component here.
		/// </summary>
		public ConsoleContext(UnityScript.Scripting.IEvaluationDomainProvider container) : base(container)
		{
		}
		public ConsoleContext()
		{
		}
	}
}
