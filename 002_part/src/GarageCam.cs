using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class GarageCam : MonoBehaviour, UnityScript.Scripting.IEvaluationDomainProvider
{
	public GameObject NewsTab;
	public RectTransform FreeCashButton;
	public float vistimer = 0f;
	public GameObject RateDialog;
	public AudioSource Click;
	public bool Loading;
	public GameObject LoadingScreen;
	public bool SingleRace;
	public bool RaceMenu;
	public GameObject[] Cars;
	public int car = (int)0;
	public GameObject Car;
	public GameObject Spawn;
	public GameObject Garage;
	public bool CarChange;
	public GameObject MenuTab;
	public bool Menu;
	public bool CarShop;
	public GameObject CarShopMenu;
	public int Price = (int)0;
	public bool Tuning;
	public GameObject TuningMenu;
	public int TuningType = (int)0;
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
	public RoomInfo[] ServersData;
	public UnityEngine.UI.Text StateText;
	public string code;
	public bool DevMode;
	public GameObject DevMenu;
	public bool Settings;
	public GameObject SettingsMenu;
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
	private UnityScript.Scripting.EvaluationDomain evaluationDomain;
	public GarageCam()
	{
		imgurl = "http://news.example/img.png";
	}
	/// <summary>
	/// Suspension settings are stored per car under car name plus setting, so a car that was never
	/// tuned reads 0.
	/// </summary>
	public virtual void LoadCamber()
	{
		Camber.value = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Camber"));
	}
	public virtual void LoadShocks()
	{
		Shocks.value = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Shocks"));
	}
	public virtual void LoadSprings()
	{
		Springs.value = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Springs"));
	}
	public virtual void LoadWheelBase()
	{
		WheelBase.value = UnityEngine.PlayerPrefs.GetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "WheelBase"));
	}
	/// <summary>
	/// Setting a slider's value from the Load methods also fires its change callback into these
	/// Save methods. The SuspensionTune guard stops that from writing the value back and re-running
	/// the suspension setup outside the tuning screen. Only the camber label updates every time.
	/// </summary>
	public virtual void SaveCamber(float Value)
	{
		CamberValue.text = Value.ToString("F2");
		if (SuspensionTune)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Camber"), Value);
			this.Car.GetComponent<Car>().SetSuspensionSetup();
		}
	}
	public virtual void SaveShocks(float Value)
	{
		if (SuspensionTune)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Shocks"), Value);
			this.Car.GetComponent<Car>().SetSuspensionSetup();
		}
	}
	public virtual void SaveSprings(float Value)
	{
		if (SuspensionTune)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Springs"), Value);
			this.Car.GetComponent<Car>().SetSuspensionSetup();
		}
	}
	public virtual void SaveWheelBase(float Value)
	{
		if (SuspensionTune)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "WheelBase"), Value);
			this.Car.GetComponent<Car>().SetSuspensionSetup();
		}
	}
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
	/// The control mode is stored for all cars, then the settings screen closes through Back.
	/// </summary>
	public virtual void SetControls(int mode)
	{
		UnityEngine.PlayerPrefs.SetInt("Control", mode);
		Back();
	}
	public virtual void RateApp()
	{
		Click.Play();
		UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
		UnityEngine.PlayerPrefs.SetInt("Rated", (int)1);
		RateDialog.SetActive(false);
	}
	/// <summary>
	/// Rated stays unset, so the dialog comes back at the next start.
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
		UnityEngine.PlayerPrefs.SetInt("Rated", (int)1);
	}
	/// <summary>
	/// A connection attempt starts every time the LAN menu opens. connected becomes true only when
	/// a room list arrives.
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
	public virtual void JoinServer(int n)
	{
		Click.Play();
		// Nicknames need at least four characters. An index past the received room list creates a
		// new room named SERVER1 for up to 20 players instead of joining one.
		if (UnityEngine.PlayerPrefs.GetString("Nick").Length > (int)3)
		{
			StateText.text = "Connecting...";
			if ((int)n < ServersData.Length)
			{
				PhotonNetwork.JoinRoom(ServersData[n].name);
			}
			else
			{
				PhotonNetwork.CreateRoom("SERVER1", true, true, (int)20);
			}
		}
		else
		{
			StateText.text = "Enter your nickname!";
		}
	}
	public virtual void OnCreatedRoom()
	{
		StateText.text = "Connected!";
		Loading = true;
		UnityEngine.Application.LoadLevelAsync("Online");
	}
	public virtual void OnJoinedRoom()
	{
		StateText.text = "Connected!";
		Loading = true;
		PhotonNetwork.LoadLevel("Online");
	}
	public virtual void OnConnectedToPhoton()
	{
		StateText.text = "Connected to Server!";
		PhotonNetwork.JoinLobby();
	}
	public virtual IEnumerator OnJoinedLobby()
	{
		Click.Play();
		StateText.text = "Connected to Lobby!";
		yield return (object)new UnityEngine.WaitForSeconds((float)3);
		StateText.text = string.Empty;
	}
	/// <summary>
	/// Receiving a room list is what marks the menu as connected and shows the room slots.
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
	public virtual void CreateNewServer()
	{
		Click.Play();
		// The nick needs more than 3 characters and the room type more than 2. If both checks
		// fail, the game mode message is the one shown, because it is written last.
		if (NickName.Length > (int)3 && RoomType.Length > (int)2)
		{
			// Legacy Unity networking: up to 32 connections on port 10002 with NAT punchthrough,
			// registered with the master server under the game type "LocalGame".
			UnityEngine.Network.InitializeServer((int)32, (int)10002, true);
			UnityEngine.MasterServer.RegisterHost("LocalGame", NickName, RoomType);
		}
		if (NickName.Length <= (int)3)
		{
			StateText.text = "Enter Nickname!";
		}
		if (RoomType.Length <= (int)2)
		{
			StateText.text = "Select Game Mode!";
		}
	}
	public virtual void SetNick(string nick)
	{
		// Reserved names are refused and the stored nick is cleared, so JoinServer then asks for a
		// nickname.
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
	/// LAN = 1 is stored before loading the scene named by RoomType. The single-player entries
	/// store 0.
	/// </summary>
	public virtual IEnumerator OnServerInitialized()
	{
		StateText.text = "Server Created!";
		yield return (object)new UnityEngine.WaitForSeconds((float)1);
		UnityEngine.PlayerPrefs.SetInt("LAN", (int)1);
		Loading = true;
		UnityEngine.Application.LoadLevelAsync(RoomType);
	}
	public virtual IEnumerator OnConnectedToServer()
	{
		StateText.text = "Connected!";
		yield return (object)new UnityEngine.WaitForSeconds((float)1);
		UnityEngine.PlayerPrefs.SetInt("LAN", (int)1);
		Loading = true;
		UnityEngine.Application.LoadLevelAsync(RoomType);
	}
	public virtual IEnumerator OnFailedToConnect(UnityEngine.NetworkConnectionError error)
	{
		StateText.text = RuntimeServices.op_Addition("Failed! - ", (object)error);
		yield return (object)new UnityEngine.WaitForSeconds((float)3);
		StateText.text = string.Empty;
	}
	public virtual void RefreshServerList()
	{
		Click.Play();
		ServersData = PhotonNetwork.GetRoomList();
	}
	public virtual void GoDrift()
	{
		Click.Play();
		Loading = true;
		UnityEngine.PlayerPrefs.SetInt("LAN", (int)0);
		UnityEngine.Application.LoadLevelAsync("Drift");
	}
	public virtual void GoJapan()
	{
		Click.Play();
		Loading = true;
		UnityEngine.PlayerPrefs.SetInt("LAN", (int)0);
		UnityEngine.Application.LoadLevelAsync("Japan");
	}
	/// <summary>
	/// TuningType 0 to 5 selects the engine part key; any other value keeps the previous
	/// EnginePartType. TuningType is then reset so the stage list opens at the first stage.
	/// </summary>
	public virtual void SelectEngineType()
	{
		Click.Play();
		TuningEngine = false;
		if ((int)TuningType == (int)0)
		{
			EnginePartType = "Block";
		}
		if ((int)TuningType == (int)1)
		{
			EnginePartType = "Exhaust";
		}
		if ((int)TuningType == (int)2)
		{
			EnginePartType = "ECU";
		}
		if ((int)TuningType == (int)3)
		{
			EnginePartType = "Turbo";
		}
		if ((int)TuningType == (int)4)
		{
			EnginePartType = "Tires";
		}
		if ((int)TuningType == (int)5)
		{
			EnginePartType = "NOS";
		}
		TuningType = (int)0;
		EngineStages = true;
	}
	/// <summary>
	/// Only the active paint target is written, but all three are reapplied on the car. Neon also
	/// stores alpha, which is how SetNoneNeon turns it off.
	/// </summary>
	public virtual void SetColor(int colorID)
	{
		Click.Play();
		if (BodyPaint)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "ColorR"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.r);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "ColorG"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.g);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "ColorB"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.b);
		}
		if (RimsPaint)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RimColorR"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.r);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RimColorG"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.g);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RimColorB"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.b);
		}
		if (NeonPaint)
		{
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "NeonColorR"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.r);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "NeonColorG"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.g);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "NeonColorB"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.b);
			UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "NeonColorA"), ((UnityEngine.UI.Graphic)Colors[colorID]).color.a);
		}
		this.Car.GetComponent<Car>().SetColor();
		this.Car.GetComponent<Car>().SetRimColor();
		this.Car.GetComponent<Car>().SetNeonColor();
	}
	/// <summary>
	/// Paint index 0 to 2 selects body, rims or neon. The mode stays on until Back clears it.
	/// </summary>
	public virtual void SetPaint()
	{
		Click.Play();
		if ((int)TuningType == (int)0)
		{
			BodyPaint = true;
		}
		if ((int)TuningType == (int)1)
		{
			RimsPaint = true;
		}
		if ((int)TuningType == (int)2)
		{
			NeonPaint = true;
		}
	}
	/// <summary>
	/// Body and engine parts use two keys per car. Name+code holds the installed level
	/// (TuningType+1, with 0 meaning stock). Name+code+level set to 1 marks that level as owned.
	/// For example, buying the second front bumper on car X writes XFB = 2 and XFB2 = 1. Owned
	/// levels install for free. Price is whatever FixedUpdate last computed for the open menu. If
	/// money is short, nothing is written.
	/// </summary>
	public virtual void BuyParts()
	{
		Click.Play();
		// The engine branch never calls Back, so the stage menu stays open after a purchase.
		if (EngineStages)
		{
			if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, EnginePartType), (int)TuningType + (int)1)) != (int)1)
			{
				if ((int)UnityEngine.PlayerPrefs.GetInt("Money") >= (int)Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", (int)UnityEngine.PlayerPrefs.GetInt("Money") - (int)Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, EnginePartType), (int)TuningType + (int)1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, EnginePartType), (int)TuningType + (int)1), (int)1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, EnginePartType), (int)TuningType + (int)1);
			}
		}
		if (FrontBumpers)
		{
			if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "FB"), (int)TuningType + (int)1)) != (int)1)
			{
				if ((int)UnityEngine.PlayerPrefs.GetInt("Money") >= (int)Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", (int)UnityEngine.PlayerPrefs.GetInt("Money") - (int)Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "FB"), (int)TuningType + (int)1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "FB"), (int)TuningType + (int)1), (int)1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "FB"), (int)TuningType + (int)1);
			}
			// Back runs even when the purchase fails. It returns to the body menu and restores the
			// saved kit.
			Back();
		}
		if (RearBumpers)
		{
			if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RB"), (int)TuningType + (int)1)) != (int)1)
			{
				if ((int)UnityEngine.PlayerPrefs.GetInt("Money") >= (int)Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", (int)UnityEngine.PlayerPrefs.GetInt("Money") - (int)Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RB"), (int)TuningType + (int)1), (int)1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RB"), (int)TuningType + (int)1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RB"), (int)TuningType + (int)1);
			}
			Back();
		}
		if (SideSkirts)
		{
			if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "SS"), (int)TuningType + (int)1)) != (int)1)
			{
				if ((int)UnityEngine.PlayerPrefs.GetInt("Money") >= (int)Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", (int)UnityEngine.PlayerPrefs.GetInt("Money") - (int)Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "SS"), (int)TuningType + (int)1), (int)1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "SS"), (int)TuningType + (int)1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "SS"), (int)TuningType + (int)1);
			}
			Back();
		}
		if (Wings)
		{
			if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "W"), (int)TuningType + (int)1)) != (int)1)
			{
				if ((int)UnityEngine.PlayerPrefs.GetInt("Money") >= (int)Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", (int)UnityEngine.PlayerPrefs.GetInt("Money") - (int)Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "W"), (int)TuningType + (int)1);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "W"), (int)TuningType + (int)1), (int)1);
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "W"), (int)TuningType + (int)1);
			}
			Back();
		}
		// Rim keys use TuningType itself as both suffix and stored value, not TuningType+1, and
		// ownership is tested as "not 0". Back runs only after a purchase or install, so a failed
		// purchase leaves the rim shop open.
		if (RimShop)
		{
			if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Rim"), TuningType)) == (int)0)
			{
				if ((int)UnityEngine.PlayerPrefs.GetInt("Money") >= (int)Price)
				{
					UnityEngine.PlayerPrefs.SetInt("Money", (int)UnityEngine.PlayerPrefs.GetInt("Money") - (int)Price);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Rim"), (int)TuningType);
					UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Rim"), TuningType), (int)1);
					Back();
				}
			}
			else
			{
				UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Rim"), (int)TuningType);
				Back();
			}
		}
	}
	/// <summary>
	/// Stock sets the installed level to 0 but keeps the ownership keys, so the parts can be
	/// reinstalled without paying.
	/// </summary>
	public virtual void SetStock()
	{
		Click.Play();
		if (EngineStages)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, EnginePartType), (int)0);
			Back();
		}
		if (FrontBumpers)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "FB"), (int)0);
			Back();
		}
		if (RearBumpers)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RB"), (int)0);
			Back();
		}
		if (SideSkirts)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "SS"), (int)0);
			Back();
		}
		if (Wings)
		{
			UnityEngine.PlayerPrefs.SetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "W"), (int)0);
			Back();
		}
	}
	/// <summary>
	/// The chosen part is previewed at once at its first level (TuningType 0, stored as 1).
	/// </summary>
	public virtual void ChooseParts()
	{
		Click.Play();
		TuningBody = false;
		if ((int)TuningType == (int)0)
		{
			FrontBumpers = true;
		}
		if ((int)TuningType == (int)1)
		{
			RearBumpers = true;
		}
		if ((int)TuningType == (int)2)
		{
			SideSkirts = true;
		}
		if ((int)TuningType == (int)3)
		{
			Wings = true;
		}
		TuningType = (int)0;
		if (FrontBumpers)
		{
			this.Car.GetComponent<Car>().FBumper = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (RearBumpers)
		{
			this.Car.GetComponent<Car>().RBumper = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (SideSkirts)
		{
			this.Car.GetComponent<Car>().SideSkirts = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (Wings)
		{
			this.Car.GetComponent<Car>().Wing = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
	}
	public virtual void EditCode(string Code)
	{
		code = Code;
	}
	public virtual void RunDeveloperConsole()
	{
		ConsoleContext context = new ConsoleContext(
			this);
		UnityScript.Scripting.Evaluator.Eval(context, code);
	}
	public virtual void AddMoney(int money)
	{
		UnityEngine.MonoBehaviour.print("Money added!");
		UnityEngine.PlayerPrefs.SetInt("Money", (int)UnityEngine.PlayerPrefs.GetInt("Money") + (int)money);
	}
	/// <summary>
	/// The reward is granted only on Android, but the button is hidden on every platform after one
	/// use.
	/// </summary>
	public virtual void ShowFullAd()
	{
		if ((UnityEngine.Application.platform) == UnityEngine.RuntimePlatform.Android)
		{
			UnityEngine.GameObject.Find("Appodeal").GetComponent<NewAds>().ShowAd();
			AddMoney((int)400);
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
	/// The news text and image load one after the other. The sprite covers the whole texture with a
	/// centred pivot.
	/// </summary>
	public virtual IEnumerator LoadNewsData()
	{
		UnityEngine.WWW www = new UnityEngine.WWW(url);
		yield return (object)www;
		((UnityEngine.UI.Text)NewsTab.transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = www.text;
		www = new UnityEngine.WWW(imgurl);
		yield return (object)www;
		newsImage.sprite = UnityEngine.Sprite.Create(www.texture, new UnityEngine.Rect((float)0, (float)0, (float)((UnityEngine.Texture)www.texture).width, (float)((UnityEngine.Texture)www.texture).height), new UnityEngine.Vector2(0.5f, 0.5f));
	}
	/// <summary>
	/// On Android the back button arrives as Escape, so it runs the same Back as the on-screen
	/// button.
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
	/// The loading screen covers the connectivity request and a three-second wait. News and the
	/// free cash button are tried only when the request succeeds. The button shows half the time,
	/// since Range(0, 2) returns 0 or 1.
	/// </summary>
	public virtual IEnumerator Start()
	{
		UnityEngine.PlayerPrefs.SetInt("free_cash", (int)0);
		Loading = true;
		UnityEngine.WWW www = new UnityEngine.WWW("http://google.com");
		yield return (object)www;
		if (www.error != (string)null)
		{
			UnityEngine.MonoBehaviour.print("NoConnection!");
		}
		else
		{
			UnityEngine.MonoBehaviour.print("Connected!");
			StartCoroutine_Auto(LoadNewsData());
			if ((int)UnityEngine.Random.Range((int)0, (int)2) == (int)1)
			{
				FreeCashButton.gameObject.SetActive(true);
			}
		}
		((UnityEngine.UI.InputField)LANMenu.transform.Find("Nick").GetComponent(typeof(UnityEngine.UI.InputField))).text = UnityEngine.PlayerPrefs.GetString("Nick");
		// Players who have not bought a first car start in the car shop.
		if ((int)UnityEngine.PlayerPrefs.GetInt("FirstCar") == (int)0)
		{
			CarShop = true;
		}
		else
		{
			Menu = true;
		}
		yield return (object)new UnityEngine.WaitForSeconds((float)3);
		Loading = false;
		// On the first run the rate dialog stays hidden. After that it shows at each start until
		// the player rates or declines.
		if ((int)UnityEngine.PlayerPrefs.GetInt("NewCareer") != (int)1)
		{
			UnityEngine.PlayerPrefs.SetInt("Money", (int)98989898);
			RateDialog.SetActive(false);
			UnityEngine.PlayerPrefs.SetInt("NewCareer", (int)1);
		}
		else if ((int)UnityEngine.PlayerPrefs.GetInt("Rated") == (int)0)
		{
			RateDialog.SetActive(true);
		}
		else
		{
			RateDialog.SetActive(false);
		}
		car = (int)UnityEngine.PlayerPrefs.GetInt("Car");
		StartCoroutine_Auto(SpawnNow());
	}
	public virtual IEnumerator SpawnNow()
	{
		CarChange = true;
		UnityEngine.GameObject car = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Cars[(int)(int)(this.car)], Spawn.transform.position, Spawn.transform.rotation);
		// Instantiate names the clone after the prefab plus a "(Clone)" suffix. The clone is
		// renamed to the prefab's own name because every PlayerPrefs key for this car starts with
		// its name; with the suffix, all saved tuning would be read from empty keys.
		car.GetComponent<Car>().Garage = true;
		((UnityEngine.Object)car).name = ((UnityEngine.Object)Cars[(int)(int)(this.car)]).name;
		this.Car = car;
		// SuspensionTune is normally off while a car spawns, so loading the sliders here does not
		// trigger a save.
		LoadCamber();
		LoadShocks();
		LoadSprings();
		LoadWheelBase();
		yield return (object)new UnityEngine.WaitForSeconds(1.3f);
		CarChange = false;
	}
	public virtual void SetNoneNeon()
	{
		UnityEngine.PlayerPrefs.SetFloat(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "NeonColorA"), (float)0);
		this.Car.GetComponent<Car>().SetNeonColor();
	}
	public virtual void FixedUpdate()
	{
		SuspensionMenu.SetActive(SuspensionTune);
		SettingsMenu.SetActive(Settings);
		// The free cash button pulses. It eases toward scale 1 for about 0.3 seconds, then jumps
		// 30% of the way toward 1.4 and the timer restarts. Inside FixedUpdate, Time.deltaTime
		// returns the fixed step.
		if (FreeCashButton.gameObject.activeSelf)
		{
			if (vistimer < 0.3f)
			{
				UnityEngine.Vector3 scale = FreeCashButton.localScale;
				scale.x = UnityEngine.Mathf.Lerp(FreeCashButton.localScale.x, (float)1, 0.08f);
				FreeCashButton.localScale = scale;
				scale = FreeCashButton.localScale;
				scale.y = UnityEngine.Mathf.Lerp(FreeCashButton.localScale.y, (float)1, 0.08f);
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
		if (LANGame)
		{
			if (connected)
			{
				{
					// Room slots are labelled SERVER1, SERVER2 and so on by position. Slots past
					// the received room list show 0/20, the size JoinServer uses when it creates a
					// room.
					for (int i = (int)0; (i) < Rooms.Length; i++)
					{
						Rooms[i].SetActive(true);
						((UnityEngine.UI.Text)Rooms[i].transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = RuntimeServices.op_Addition("SERVER", (int)i + (int)1);
						if ((int)i < ServersData.Length)
						{
							((UnityEngine.UI.Text)Rooms[i].transform.Find("Stats").GetComponent(typeof(UnityEngine.UI.Text))).text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(ServersData[i].playerCount, "/"), ServersData[i].maxPlayers);
						}
						else
						{
							((UnityEngine.UI.Text)Rooms[i].transform.Find("Stats").GetComponent(typeof(UnityEngine.UI.Text))).text = "0/20";
						}
					}
				}
			}
			else
			{
				{
					// Before any room list has arrived, all slots are hidden.
					for (int i = (int)0; (i) < Rooms.Length; i++)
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
		((UnityEngine.Transform)ColorsBox.transform.Find("None")).gameObject.SetActive(NeonPaint);
		Bank.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("BANK: ", UnityEngine.PlayerPrefs.GetInt("Money")), "$");
		MenuTab.SetActive(Menu);
		// During a car change the drive pushes camera and car forward in z. When the camera gets
		// more than 8.2 units from the garage, both jump back 8.2 units so the drive can continue
		// in place.
		if ((UnityEngine.Vector3.Distance(transform.position, Garage.transform.position)) > 8.2f)
		{
			UnityEngine.Vector3 position = transform.position;
			position.z = transform.position.z - 8.2f;
			transform.position = position;
			UnityEngine.Vector3 carPosition = Car.transform.position;
			carPosition.z = Car.transform.position.z - 8.2f;
			Car.transform.position = carPosition;
		}
		// Any object tagged Player replaces Car on every fixed step.
		if ((UnityEngine.Object)(UnityEngine.GameObject.FindGameObjectWithTag("Player")) != (UnityEngine.Object)(null))
		{
			Car = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		}
		// Spawn is kept 3 units behind the camera in z, so a new car appears behind the view and
		// drives in.
		UnityEngine.Vector3 spawnPosition = Spawn.transform.position;
		spawnPosition.z = transform.position.z - 3;
		Spawn.transform.position = spawnPosition;
		if ((UnityEngine.Object)(Car) != (UnityEngine.Object)(null))
		{
			// Power bar width is (HP+UpgradeHP)/1.7, so 340 HP gives 200. Acceleration is
			// (Grip+UpgradeGrip)*(HP+UpgradeHP)/3, so grip 1.5 at 200 HP gives 100. Handling is
			// (Steering+UpgradeSteering)*100.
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
			// Outside a car change the showroom car is held in place: gas off, brakes on above
			// speed 10, and CurrentHP reset to 50 below speed 9.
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
					Car.GetComponent<Car>().CurrentHP = (int)50;
				}
			}
			else
			{
				// While CarChange is set, the car drives forward on gas and the camera follows at
				// 0.022 units per fixed step. Once they are more than 5 units apart, the old car
				// is destroyed and the selected one is spawned. SpawnNow then keeps CarChange set
				// for 1.3 seconds.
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
			// The camera frames a default view, or a separate view for the body part being edited.
			// Each fixed step it covers 3% of the remaining distance.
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
			if (EngineStages)
			{
				// Stage price is (TuningType+1)*250, so the third stage costs 750. BuyParts
				// charges this value.
				Price = ((int)TuningType + (int)1) * 250;
				((UnityEngine.UI.Text)EngineStagesMenu.transform.Find("Price").GetComponent(typeof(UnityEngine.UI.Text))).text = RuntimeServices.op_Addition(Price, "$");
				{
					for (int i = (int)0; (i) < EngineStagesList.Length; i++)
					{
						if ((int)i == (int)TuningType)
						{
							EngineStagesList[(int)(int)(i)].SetActive(true);
						}
						else
						{
							EngineStagesList[(int)(int)(i)].SetActive(false);
						}
					}
				}
				if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, EnginePartType), (int)TuningType + (int)1)) != (int)1)
				{
					((UnityEngine.UI.Text)((UnityEngine.Component)EngineStagesMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "BUY";
					((UnityEngine.Transform)EngineStagesMenu.transform.Find("Price")).gameObject.SetActive(true);
				}
				else
				{
					((UnityEngine.UI.Text)((UnityEngine.Component)EngineStagesMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "INSTALL";
					((UnityEngine.Transform)EngineStagesMenu.transform.Find("Price")).gameObject.SetActive(false);
				}
			}
			RimsMenu.SetActive(RimShop);
			if (RimShop)
			{
				// Rim price rises 10% per index, so index 2 costs 500*1.2 = 600.
				Price = (int)(500f * (1 + ((int)TuningType * 0.1f)));
				((UnityEngine.UI.Text)RimsMenu.transform.Find("Price").GetComponent(typeof(UnityEngine.UI.Text))).text = RuntimeServices.op_Addition(Price, "$");
				if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Rim"), TuningType)) == (int)0)
				{
					((UnityEngine.Transform)RimsMenu.transform.Find("Price")).gameObject.SetActive(true);
					((UnityEngine.UI.Text)((UnityEngine.Component)RimsMenu.transform.Find("Select")).transform.GetChild((int)0).GetComponent(typeof(UnityEngine.UI.Text))).text = "BUY";
				}
				else
				{
					((UnityEngine.Transform)RimsMenu.transform.Find("Price")).gameObject.SetActive(false);
					((UnityEngine.UI.Text)((UnityEngine.Component)RimsMenu.transform.Find("Select")).transform.GetChild((int)0).GetComponent(typeof(UnityEngine.UI.Text))).text = "INSTALL";
				}
				{
					for (int i = (int)0; (i) < RimsList.Length; i++)
					{
						if ((int)i == (int)TuningType)
						{
							RimsList[(int)(int)(i)].SetActive(true);
						}
						else
						{
							RimsList[(int)(int)(i)].SetActive(false);
						}
					}
				}
			}
			if (FrontBumpers || RearBumpers || SideSkirts)
			{
				BodyKitMenu.SetActive(true);
				// Body kit price is (TuningType+1)*160, so the second kit costs 320.
				Price = ((int)TuningType + (int)1) * 160;
				((UnityEngine.UI.Text)BodyKitMenu.transform.Find("Price").GetComponent(typeof(UnityEngine.UI.Text))).text = RuntimeServices.op_Addition(Price, "$");
				if (FrontBumpers)
				{
					if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "FB"), (int)TuningType + (int)1)) != (int)1)
					{
						((UnityEngine.UI.Text)((UnityEngine.Component)BodyKitMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "BUY";
						((UnityEngine.Transform)BodyKitMenu.transform.Find("Price")).gameObject.SetActive(true);
					}
					else
					{
						((UnityEngine.UI.Text)((UnityEngine.Component)BodyKitMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "INSTALL";
						((UnityEngine.Transform)BodyKitMenu.transform.Find("Price")).gameObject.SetActive(false);
					}
				}
				if (RearBumpers)
				{
					if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RB"), (int)TuningType + (int)1)) != (int)1)
					{
						((UnityEngine.UI.Text)((UnityEngine.Component)BodyKitMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "BUY";
						((UnityEngine.Transform)BodyKitMenu.transform.Find("Price")).gameObject.SetActive(true);
					}
					else
					{
						((UnityEngine.UI.Text)((UnityEngine.Component)BodyKitMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "INSTALL";
						((UnityEngine.Transform)BodyKitMenu.transform.Find("Price")).gameObject.SetActive(false);
					}
				}
				if (SideSkirts)
				{
					if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "SS"), (int)TuningType + (int)1)) != (int)1)
					{
						((UnityEngine.UI.Text)((UnityEngine.Component)BodyKitMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "BUY";
						((UnityEngine.Transform)BodyKitMenu.transform.Find("Price")).gameObject.SetActive(true);
					}
					else
					{
						((UnityEngine.UI.Text)((UnityEngine.Component)BodyKitMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "INSTALL";
						((UnityEngine.Transform)BodyKitMenu.transform.Find("Price")).gameObject.SetActive(false);
					}
				}
				{
					for (int i = (int)0; (i) < BodyKitList.Length; i++)
					{
						if ((int)i == (int)TuningType)
						{
							BodyKitList[(int)(int)(i)].SetActive(true);
						}
						else
						{
							BodyKitList[(int)(int)(i)].SetActive(false);
						}
					}
				}
			}
			else
			{
				BodyKitMenu.SetActive(false);
			}
			if (Wings)
			{
				if ((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "W"), (int)TuningType + (int)1)) != (int)1)
				{
					((UnityEngine.UI.Text)((UnityEngine.Component)WingsMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "BUY";
					((UnityEngine.Transform)WingsMenu.transform.Find("Price")).gameObject.SetActive(true);
				}
				else
				{
					((UnityEngine.UI.Text)((UnityEngine.Component)WingsMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "INSTALL";
					((UnityEngine.Transform)WingsMenu.transform.Find("Price")).gameObject.SetActive(false);
				}
				// Wing price is (TuningType+1)*200, so the second wing costs 400.
				Price = ((int)TuningType + (int)1) * 200;
				((UnityEngine.UI.Text)WingsMenu.transform.Find("Price").GetComponent(typeof(UnityEngine.UI.Text))).text = RuntimeServices.op_Addition(Price, "$");
				{
					for (int i = (int)0; (i) < WingsList.Length; i++)
					{
						if ((int)i == (int)TuningType)
						{
							WingsList[(int)(int)(i)].SetActive(true);
						}
						else
						{
							WingsList[(int)(int)(i)].SetActive(false);
						}
					}
				}
			}
			if (TuningBody)
			{
				{
					for (int i = (int)0; (i) < BodyTypes.Length; i++)
					{
						if ((int)i == (int)TuningType)
						{
							BodyTypes[(int)(int)(i)].SetActive(true);
						}
						else
						{
							BodyTypes[(int)(int)(i)].SetActive(false);
						}
					}
				}
			}
			if (TuningEngine)
			{
				{
					for (int i = (int)0; (i) < EngineTypes.Length; i++)
					{
						if ((int)i == (int)TuningType)
						{
							EngineTypes[(int)(int)(i)].SetActive(true);
						}
						else
						{
							EngineTypes[(int)(int)(i)].SetActive(false);
						}
					}
				}
			}
			if (TuningPaint)
			{
				{
					for (int i = (int)0; (i) < PaintTypes.Length; i++)
					{
						if ((int)i == (int)TuningType)
						{
							PaintTypes[(int)(int)(i)].SetActive(true);
						}
						else
						{
							PaintTypes[(int)(int)(i)].SetActive(false);
						}
					}
				}
			}
			if (Tuning)
			{
				{
					for (int i = (int)0; (i) < Types.Length; i++)
					{
						if ((int)i == (int)TuningType)
						{
							Types[(int)(int)(i)].SetActive(true);
						}
						else
						{
							Types[(int)(int)(i)].SetActive(false);
						}
					}
				}
				TuningMenu.SetActive(true);
			}
			else
			{
				TuningMenu.SetActive(false);
			}
			if (CarShop)
			{
				// The shop price comes from the car's own component, and BuyCar charges this
				// value.
				Price = this.Car.GetComponent<Car>().Price;
				((UnityEngine.UI.Text)CarShopMenu.transform.Find("Price").GetComponent(typeof(UnityEngine.UI.Text))).text = RuntimeServices.op_Addition(Price, "$");
				// A car is owned when the key equal to its name holds 1. Owned cars show DRIVE and
				// the tuning button instead of a price.
				if ((int)UnityEngine.PlayerPrefs.GetInt(((UnityEngine.Object)this.Car).name) == (int)1)
				{
					((UnityEngine.UI.Text)((UnityEngine.Component)CarShopMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "DRIVE";
					((UnityEngine.Transform)CarShopMenu.transform.Find("Tune")).gameObject.SetActive(true);
					((UnityEngine.Transform)CarShopMenu.transform.Find("Price")).gameObject.SetActive(false);
				}
				else
				{
					((UnityEngine.UI.Text)((UnityEngine.Component)CarShopMenu.transform.Find("Buy")).transform.Find("Text").GetComponent(typeof(UnityEngine.UI.Text))).text = "BUY";
					((UnityEngine.Transform)CarShopMenu.transform.Find("Tune")).gameObject.SetActive(false);
					((UnityEngine.Transform)CarShopMenu.transform.Find("Price")).gameObject.SetActive(true);
				}
				((UnityEngine.UI.Text)CarShopMenu.transform.Find("CarName").GetComponent(typeof(UnityEngine.UI.Text))).text = ((((UnityEngine.Object)this.Car).name).ToUpper() as string);
				CarShopMenu.SetActive(true);
			}
			else
			{
				CarShopMenu.SetActive(false);
			}
		}
	}
	public virtual void EnterCarShop()
	{
		Click.Play();
		Menu = false;
		CarShop = true;
	}
	/// <summary>
	/// Tuning stays closed during a car change and for bonus cars.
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
	/// Tuning list entries 0 to 3 open body, engine, paint and rims.
	/// </summary>
	public virtual void SelectTuningType()
	{
		Click.Play();
		Tuning = false;
		if ((int)TuningType == (int)0)
		{
			TuningBody = true;
		}
		if ((int)TuningType == (int)1)
		{
			TuningEngine = true;
		}
		if ((int)TuningType == (int)2)
		{
			TuningPaint = true;
		}
		// The rim shop opens on the installed rim, not the first one, and previews it.
		if ((int)TuningType == (int)3)
		{
			RimShop = true;
			TuningType = UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Rim"));
			this.Car.GetComponent<Car>().SetRims((int)TuningType);
		}
		else
		{
			// Every other submenu opens on its first entry.
			TuningType = (int)0;
		}
	}
	/// <summary>
	/// Buying selects the car and sets FirstCar, which is what lets Back leave the shop. An owned
	/// car is only selected. With too little money, nothing changes.
	/// </summary>
	public virtual void BuyCar()
	{
		Click.Play();
		if ((int)UnityEngine.PlayerPrefs.GetInt(((UnityEngine.Object)this.Car).name) != (int)1)
		{
			if ((int)UnityEngine.PlayerPrefs.GetInt("Money") >= (int)Price)
			{
				UnityEngine.PlayerPrefs.SetInt("Car", (int)car);
				UnityEngine.PlayerPrefs.SetInt(((UnityEngine.Object)this.Car).name, (int)1);
				UnityEngine.PlayerPrefs.SetInt("Money", (int)UnityEngine.PlayerPrefs.GetInt("Money") - (int)Price);
				UnityEngine.PlayerPrefs.SetInt("FirstCar", (int)1);
				Back();
			}
		}
		else
		{
			UnityEngine.PlayerPrefs.SetInt("Car", (int)car);
			Back();
		}
	}
	public virtual void GoFreeRide()
	{
		Click.Play();
		UnityEngine.PlayerPrefs.SetInt("Race", (int)0);
		Loading = true;
		UnityEngine.PlayerPrefs.SetInt("LAN", (int)0);
		UnityEngine.Application.LoadLevelAsync("City");
	}
	/// <summary>
	/// Each mode checks its own list length. This assumes at most one mode flag is set; otherwise
	/// TuningType would advance once per set flag.
	/// </summary>
	public virtual void NextPart()
	{
		Click.Play();
		if ((Tuning && ((int)TuningType < Types.Length - 1)))
		{
			TuningType += 1;
		}
		if ((FrontBumpers || RearBumpers || SideSkirts) && ((int)TuningType < BodyKitList.Length - 1))
		{
			TuningType += 1;
		}
		if ((Wings && ((int)TuningType < WingsList.Length - 1)))
		{
			TuningType += 1;
		}
		if ((TuningBody && ((int)TuningType < BodyTypes.Length - 1)))
		{
			TuningType += 1;
		}
		if ((TuningEngine && ((int)TuningType < EngineTypes.Length - 1)))
		{
			TuningType += 1;
		}
		if ((TuningPaint && ((int)TuningType < PaintTypes.Length - 1)))
		{
			TuningType += 1;
		}
		if ((RimShop && ((int)TuningType < RimsList.Length - 1)))
		{
			TuningType += 1;
			this.Car.GetComponent<Car>().SetRims((int)TuningType);
		}
		if (FrontBumpers)
		{
			this.Car.GetComponent<Car>().FBumper = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (RearBumpers)
		{
			this.Car.GetComponent<Car>().RBumper = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (SideSkirts)
		{
			this.Car.GetComponent<Car>().SideSkirts = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (Wings)
		{
			this.Car.GetComponent<Car>().Wing = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		// The stage step comes after the body-kit updates. With only engine stages open those
		// branches are skipped, so the order has no effect.
		if ((EngineStages && ((int)TuningType < EngineStagesList.Length - 1)))
		{
			TuningType += 1;
		}
	}
	public virtual void PrevPart()
	{
		Click.Play();
		// TuningType never drops below 0 here. NextPart keeps the upper bound.
		if ((int)TuningType > (int)0)
		{
			TuningType -= 1;
		}
		if (FrontBumpers)
		{
			this.Car.GetComponent<Car>().FBumper = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (RearBumpers)
		{
			this.Car.GetComponent<Car>().RBumper = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (SideSkirts)
		{
			this.Car.GetComponent<Car>().SideSkirts = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (Wings)
		{
			this.Car.GetComponent<Car>().Wing = (int)TuningType + (int)1;
			this.Car.GetComponent<Car>().SetBodyKit();
		}
		if (RimShop)
		{
			this.Car.GetComponent<Car>().SetRims((int)TuningType);
		}
	}
	/// <summary>
	/// The index stops at the ends instead of wrapping. The change still runs and respawns the same
	/// car.
	/// </summary>
	public virtual void NextCar()
	{
		Click.Play();
		if (!CarChange)
		{
			if ((int)car < Cars.Length - 1)
			{
				car += 1;
			}
			CarChange = true;
		}
	}
	public virtual void PrevCar()
	{
		Click.Play();
		if (!CarChange)
		{
			if ((int)car > (int)0)
			{
				car -= 1;
			}
			CarChange = true;
		}
	}
	/// <summary>
	/// Back moves up one menu level per call. The checks run top to bottom, and each branch sets
	/// its parent flag only after that parent's own check has run. For example, leaving body-kit
	/// parts reopens the body menu without also falling through to Tuning. Reordering the branches
	/// would collapse several levels into one press.
	/// </summary>
	public virtual void Back()
	{
		// Until the first car is bought, Back only closes the news tab, so a new player cannot
		// leave the car shop.
		if ((int)UnityEngine.PlayerPrefs.GetInt("FirstCar") == (int)1)
		{
			Click.Play();
			TuningType = (int)0;
			// Reapplying the saved kit discards any part previewed with NextPart or PrevPart that
			// was not bought or installed.
			this.Car.GetComponent<Car>().FBumper = (int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "FB"));
			this.Car.GetComponent<Car>().RBumper = (int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "RB"));
			this.Car.GetComponent<Car>().SideSkirts = (int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "SS"));
			this.Car.GetComponent<Car>().Wing = (int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "W"));
			this.Car.GetComponent<Car>().SetBodyKit();
			// Leaving the shop on a car other than the saved one reloads the saved car through a
			// car change.
			if ((CarShop && !CarChange))
			{
				if ((int)car != (int)UnityEngine.PlayerPrefs.GetInt("Car"))
				{
					car = (int)UnityEngine.PlayerPrefs.GetInt("Car");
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
			if (RimShop)
			{
				this.Car.GetComponent<Car>().SetRims((int)UnityEngine.PlayerPrefs.GetInt(RuntimeServices.op_Addition(((UnityEngine.Object)this.Car).name, "Rim")));
				Tuning = true;
				RimShop = false;
			}
			if (SuspensionTune)
			{
				Menu = true;
				SuspensionTune = false;
			}
		}
		if (NewsTab.activeSelf)
		{
			Menu = true;
			NewsTab.SetActive(false);
		}
	}
	/// <summary>
	/// Prefs are saved explicitly before quitting.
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
	/// The evaluation domain is created on first use and reused after that.
	/// </summary>
	public virtual UnityScript.Scripting.EvaluationDomain GetEvaluationDomain()
	{
		if (evaluationDomain == null)
		{
			evaluationDomain = new UnityScript.Scripting.EvaluationDomain();
		}
		return evaluationDomain;
	}
	public virtual string[] GetImports()
	{
		return new string[] { "Photon.MonoBehaviour", "UnityEngine", "System.Collections" };
	}
	public virtual System.Reflection.Assembly[] GetAssemblyReferences()
	{
		return EvalAssemblyReferences.Value;
	}
	[Serializable]
	public class ConsoleContext : UnityScript.Scripting.EvaluationContext
	{
		public ConsoleContext(UnityScript.Scripting.IEvaluationDomainProvider container) : base(container)
		{
		}
		public ConsoleContext()
		{
		}
	}
}
