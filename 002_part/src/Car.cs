/*
 * Sets up a drivable car and turns touch input into driving flags. Start decides from the scene
 * name whether the game is online and whether this instance is driven by this client. It then
 * finds the wheel colliders, meshes and effects by child path and applies saved looks from
 * PlayerPrefs, keyed by the car object's name. For the local car online, after a short wait it
 * sends its nick and tuning to other players as Photon RPCs. Update reads touches on on-screen
 * GUITextures into Xaxis, Gas, Brake, R and EBrake, which the physics step in the same partial
 * class reads. Chat and player info arrive as RPCs that spawn text above the car or fill its name
 * tag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public partial class Car : MonoBehaviour
{
    /// <summary>
    /// Prefab for the chat bubble that ChatReply and NetReply spawn.
    /// </summary>
    public GameObject Reply;
    /// <summary>
    /// The chat bubble spawned last. Each new message replaces this reference.
    /// </summary>
    public GameObject reply;
    public GameObject PlayerInfoPrefab;
    /// <summary>
    /// Name tag created in Start only when connected. It stays null offline.
    /// </summary>
    public GameObject PlayerInfo;
    public string ChatText;
    public bool BonusCar;
    public bool Drift;
    public Color FactoryColor;
    public int Price;
    public int HP;
    public int UpgradeHP;
    /// <summary>
    /// Torque given to the driven wheels, recomputed every physics step. It is negative while
    /// reversing.
    /// </summary>
    public float CurrentHP;
    public float Grip = 1;
    public float UpgradeGrip;
    public float Steering = 1;
    public float UpgradeSteering;
    public int BrakesTorque;
    public int Brakes;
    /// <summary>
    /// Share of motor torque sent to the rear wheels; the front wheels get 1 minus it. At 0.5 or
    /// more, RPM is read from the rear-left wheel.
    /// </summary>
    public float DriveWheelsFR = 1;
    /// <summary>
    /// Share of brake torque on the rear wheels. At the default 0.3, each front wheel gets 70% of
    /// Brakes.
    /// </summary>
    public float BrakeWheelsFR = 0.3f;
    /// <summary>
    /// Rigidbody speed times 8, rounded. It is compared directly against the Gears entries.
    /// </summary>
    public float Speed;
    /// <summary>
    /// Target engine pitch, kept between 0.1 and 1 in most branches. It also scales engine power.
    /// </summary>
    public float EngineSound;
    public bool Turbo;
    public AudioSource BOV;
    public WheelCollider FL, RL, FR, RR;
    public Transform FLWheel, RLWheel, FRWheel, RRWheel;
    public TrailRenderer FLSkid, RLSkid, FRSkid, RRSkid;
    public ParticleSystem FLSmoke, RLSmoke, FRSmoke, RRSmoke;
    public float Angle;
    public float MaxAngle;
    /// <summary>
    /// Top Speed for each gear, indexed by G.
    /// </summary>
    public int[] Gears;
    public int G;
    public float ShiftTime = 0.2f;
    /// <summary>
    /// True during a gear shift. It zeroes all motor torque.
    /// </summary>
    public bool Clutch;
    public bool R;
    public Vector3 localVel;
    /// <summary>
    /// Steering input from -1 (left) to 1 (right).
    /// </summary>
    public float Xaxis;
    public bool EBrake;
    public bool Brake;
    public bool Gas;
    public GUITexture EBrakeUI;
    public GUITexture BrakeUI;
    public GUITexture GasUI;
    public GUITexture LeftUI;
    public GUITexture RightUI;
    public float RPM;
    public GameObject CAM;
    public GameObject Tacho;
    public bool AutoGearBox = true;
    public float CamRotTimer;
    public bool Finish;
    public bool Connected;
    public bool Garage;
    public GameObject[] PaintParts;
    public GameObject[] Neons;
    public Color Neon;
    public GameObject Shadow;
    public int FBumper;
    public int RBumper;
    public int SideSkirts;
    public int Wing;
    public GameObject[] Rims;
    public Color RimsColor;
    public Text DriftPoints;
    public int DriftScore;
    /// <summary>
    /// Drift points summed over the run. A tenth of this becomes money in SaveMoney.
    /// </summary>
    public int DriftScoreAll;
    public bool Drifting;
    public RectTransform SteeringWheel;
    /// <summary>
    /// MyCar is true when this client drives the car; offline it is always true. SetColor sets
    /// Local.
    /// </summary>
    public bool MyCar, Local;

    /// <summary>
    /// Writes the text into the scene object named "Log" and clears it after a three-second wait.
    /// </summary>
    [PunRPC]
    public IEnumerator PlayerLog(string log)
    {
        GameObject.Find("Log").GetComponent<Text>().text = log;
        yield return new WaitForSeconds(3);
        GameObject.Find("Log").GetComponent<Text>().text = "";
    }

    /// <summary>
    /// Sends the stored nick followed by the given text to PlayerLog on every client, the sender
    /// included.
    /// </summary>
    public void OnDisconnect(string log)
    {
        GetComponent<PhotonView>().RPC("PlayerLog", PhotonTargets.All, PlayerPrefs.GetString("Nick") + log);
    }

    /// <summary>
    /// Receiving side of ChatReply. It spawns a bubble 0.9 units above the car and puts the text in
    /// the TextMesh of its first child.
    /// </summary>
    [PunRPC]
    public void NetReply(string text)
    {
        reply = (GameObject)Instantiate(Reply, transform.position + transform.up * 0.9f, transform.rotation);
        reply.transform.GetChild(0).GetComponent<TextMesh>().text = text;
    }

    /// <summary>
    /// Expects the tag to have children named Nick, Money, Level and Status. Level arrives
    /// zero-based, so level 0 shows as "LEVEL 1".
    /// </summary>
    [PunRPC]
    public void NetPlayerInfo(string nick, int level, int money, string status)
    {
        PlayerInfo.transform.Find("Nick").GetComponent<TextMesh>().text = nick;
        PlayerInfo.transform.Find("Money").GetComponent<TextMesh>().text = money + "$";
        PlayerInfo.transform.Find("Level").GetComponent<TextMesh>().text = "LEVEL " + (level + 1);
        PlayerInfo.transform.Find("Status").GetComponent<TextMesh>().text = status;
    }

    /// <summary>
    /// Only stores the text; ChatReply sends it.
    /// </summary>
    public void WriteChatText(string text)
    {
        ChatText = text;
    }

    /// <summary>
    /// Does nothing when the text is empty. The bubble is spawned here first and the RPC goes to
    /// Others only, so the sender does not get a second bubble.
    /// </summary>
    public void ChatReply()
    {
        if (ChatText.Length > 0)
        {
            reply = (GameObject)Instantiate(Reply, transform.position + transform.up * 0.9f, transform.rotation);
            reply.transform.GetChild(0).GetComponent<TextMesh>().text = ChatText;
            GetComponent<PhotonView>().RPC("NetReply", PhotonTargets.Others, ChatText);
        }
    }

    public IEnumerator Start()
    {
        // Online mode depends only on the scene name. Offline, the PhotonView is destroyed, so
        // every later PhotonView call must stay behind Connected.
        if (Application.loadedLevelName == "Online")
        {
            Connected = true;
            transform.Find("HeadLight").gameObject.SetActive(false);
        }
        else
        {
            Connected = false;
            Destroy(GetComponent<PhotonView>());
        }
        if (Connected)
            MyCar = GetComponent<PhotonView>().isMine;
        else
            MyCar = true;

        FL = transform.Find("FL/Collider").GetComponent<WheelCollider>();
        FR = transform.Find("FR/Collider").GetComponent<WheelCollider>();
        RL = transform.Find("RL/Collider").GetComponent<WheelCollider>();
        RR = transform.Find("RR/Collider").GetComponent<WheelCollider>();

        FLWheel = transform.Find("FL/Wheel");
        FRWheel = transform.Find("FR/Wheel");
        RLWheel = transform.Find("RL/Wheel");
        RRWheel = transform.Find("RR/Wheel");

        // Room for each rim variant on each of the four wheels. The FL child count is used for all
        // four, so every wheel needs the same number of variants.
        Rims = new GameObject[FLWheel.childCount * 4];
        Neons = new GameObject[2];
        Shadow = transform.Find("Shadow").gameObject;

        // Bonus cars and remote copies skip saved customization. Remote copies get their looks
        // from the Net* RPCs.
        if (!BonusCar && MyCar)
        {
            SetSuspensionSetup();
            // When Model has a renderer itself, it takes slot 0 and everything else moves up one
            // place. For example, Model with 3 children and BodyKit with 4 gives 8 slots: 0 for
            // Model, 1 to 3 for its children, 4 to 7 for the kit.
            if (transform.Find("Model").gameObject.GetComponent<Renderer>() != null)
            {
                PaintParts = new GameObject[transform.Find("Model").childCount + 1 + transform.Find("BodyKit").childCount];
                PaintParts[0] = transform.Find("Model").gameObject;
                for (int i = 0; i < transform.Find("Model").childCount; i++)
                    PaintParts[i + 1] = transform.Find("Model").GetChild(i).gameObject;
                for (int i = 0; i < transform.Find("BodyKit").childCount; i++)
                    PaintParts[i + transform.Find("Model").childCount + 1] = transform.Find("BodyKit").GetChild(i).gameObject;
            }
            else
            {
                PaintParts = new GameObject[transform.Find("Model").childCount + transform.Find("BodyKit").childCount];
                for (int i = 0; i < transform.Find("Model").childCount; i++)
                    PaintParts[i] = transform.Find("Model").GetChild(i).gameObject;
                for (int i = 0; i < transform.Find("BodyKit").childCount; i++)
                    PaintParts[i + transform.Find("Model").childCount] = transform.Find("BodyKit").GetChild(i).gameObject;
            }

            FBumper = PlayerPrefs.GetInt(gameObject.name + "FB");
            RBumper = PlayerPrefs.GetInt(gameObject.name + "RB");
            SideSkirts = PlayerPrefs.GetInt(gameObject.name + "SS");
            Wing = PlayerPrefs.GetInt(gameObject.name + "W");

            // Makes sure the key Rim0 is set to 1 for this car.
            if (PlayerPrefs.GetInt(gameObject.name + "Rim0") != 1)
                PlayerPrefs.SetInt(gameObject.name + "Rim0", 1);

            // The NewCar flag reads 0 until it is set. On the first run, the factory body and rim
            // colors are saved, so later runs keep any colors changed since.
            if (PlayerPrefs.GetInt(gameObject.name + "NewCar") == 0)
            {
                PlayerPrefs.SetFloat(gameObject.name + "ColorR", FactoryColor.r);
                PlayerPrefs.SetFloat(gameObject.name + "ColorG", FactoryColor.g);
                PlayerPrefs.SetFloat(gameObject.name + "ColorB", FactoryColor.b);
                PlayerPrefs.SetFloat(gameObject.name + "RimColorR", RimsColor.r);
                PlayerPrefs.SetFloat(gameObject.name + "RimColorG", RimsColor.g);
                PlayerPrefs.SetFloat(gameObject.name + "RimColorB", RimsColor.b);
                PlayerPrefs.SetInt(gameObject.name + "NewCar", 1);
            }

            // These calls depend on state set above: Rims and Shadow are allocated earlier, and
            // PaintParts must be built before SetColor.
            SetBodyKit();
            SetRimColor();
            SetNeonColor();
            SetColor();
            SetRims(PlayerPrefs.GetInt(gameObject.name + "Rim"));
        }

        // In the garage, the car cannot move along X or turn around Y, and its engine audio
        // reaches only 1.5 units at full volume.
        if (Garage)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY;
            GetComponent<AudioSource>().minDistance = 1.5f;
        }
        CAM = transform.Find("CAM").gameObject;
        CAM.SetActive(false);
        // The camera is on only for the local car, and it is moved 0.8 units forward along local
        // Z.
        if (MyCar)
        {
            CAM.SetActive(true);
            float x = CAM.transform.localPosition.z + 0.8f;
            Vector3 y = CAM.transform.localPosition;
            y.z = x;
            CAM.transform.localPosition = y;
        }

        FLSmoke = transform.Find("FL/Smoke").GetComponent<ParticleSystem>();
        FRSmoke = transform.Find("FR/Smoke").GetComponent<ParticleSystem>();
        RLSmoke = transform.Find("RL/Smoke").GetComponent<ParticleSystem>();
        RRSmoke = transform.Find("RR/Smoke").GetComponent<ParticleSystem>();

        FLSkid = transform.Find("FL/Skid").GetComponent<TrailRenderer>();
        RLSkid = transform.Find("RL/Skid").GetComponent<TrailRenderer>();
        FRSkid = transform.Find("FR/Skid").GetComponent<TrailRenderer>();
        RRSkid = transform.Find("RR/Skid").GetComponent<TrailRenderer>();

        if (MyCar)
        {
            // The other four controls are looked up only when EBrakeUI exists, and all of them are
            // then assumed to exist.
            if (GameObject.Find("EBrakeUI") != null)
            {
                EBrakeUI = GameObject.Find("EBrakeUI").GetComponent<GUITexture>();
                BrakeUI = GameObject.Find("BrakeUI").GetComponent<GUITexture>();
                GasUI = GameObject.Find("GasUI").GetComponent<GUITexture>();
                LeftUI = GameObject.Find("LeftUI").GetComponent<GUITexture>();
                RightUI = GameObject.Find("RightUI").GetComponent<GUITexture>();

                GetComponent<Rigidbody>().centerOfMass = new Vector3(GetComponent<Rigidbody>().centerOfMass.x, -0.01f, GetComponent<Rigidbody>().centerOfMass.z);

                // Sizes come from the screen width, and some of the divisions are integer
                // divisions. For example, at width 1920 the gas button gets x 1920 - 384 = 1536,
                // width about 426.7 and height about 446.5.
                Rect gasInset = GasUI.pixelInset;
                gasInset.x = Screen.width - (Screen.width / 5);
                gasInset.y = 10;
                gasInset.width = Screen.width / 4.5f;
                gasInset.height = Screen.width / 4.3f;
                GasUI.pixelInset = gasInset;

                Rect brakeInset = BrakeUI.pixelInset;
                brakeInset.x = Screen.width - (Screen.width / 2.6f);
                brakeInset.y = 10;
                brakeInset.width = Screen.width / 4.7f;
                brakeInset.height = Screen.width / 5.5f;
                BrakeUI.pixelInset = brakeInset;

                Rect leftInset = LeftUI.pixelInset;
                leftInset.width = Screen.width / 9;
                leftInset.height = Screen.width / 9;
                leftInset.x = Screen.width / 60;
                LeftUI.pixelInset = leftInset;

                Rect rightInset = RightUI.pixelInset;
                rightInset.x = Screen.width / 6;
                rightInset.width = Screen.width / 9;
                rightInset.height = Screen.width / 9;
                RightUI.pixelInset = rightInset;

                Rect eBrakeInset = EBrakeUI.pixelInset;
                eBrakeInset.x = 20;
                eBrakeInset.y = Screen.height / 3;
                eBrakeInset.width = Screen.width / 4;
                eBrakeInset.height = Screen.width / 7;
                EBrakeUI.pixelInset = eBrakeInset;
            }

            if (GameObject.Find("TACHO") != null)
                Tacho = GameObject.Find("TACHO");

            if (GameObject.Find("DriftPoints") != null)
                DriftPoints = GameObject.Find("DriftPoints").GetComponent<Text>();
        }
        else
            transform.Find("HeadLight").gameObject.SetActive(false);

        // The name tag sits 0.75 units above the car and moves with it. It is hidden on the car's
        // own client.
        if (Connected)
        {
            PlayerInfo = (GameObject)Instantiate(PlayerInfoPrefab, transform.position + transform.up * 0.75f, transform.rotation);
            PlayerInfo.transform.parent = transform;
            PlayerInfo.SetActive(!MyCar);
        }

        // Everything below runs after a 0.01-second wait rather than in the first frame of Start.
        yield return new WaitForSeconds(0.01f);
        if (MyCar)
        {
            if (Connected)
            {
                GetComponent<PhotonView>().RPC("PlayerLog", PhotonTargets.All, PlayerPrefs.GetString("Nick") + " connected!");
                GetComponent<PhotonView>().RPC("NetPlayerInfo", PhotonTargets.Others, PlayerPrefs.GetString("Nick"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Money"), PlayerPrefs.GetString("PlayerStatus"));
            }
            // Sends the stored tuning to players already present. OnPhotonPlayerConnected sends
            // the same set to players who join later.
            if (!BonusCar && Connected)
            {
                GetComponent<PhotonView>().RPC("NetSuspensionSetup", PhotonTargets.Others, PlayerPrefs.GetFloat(gameObject.name + "Camber"), PlayerPrefs.GetFloat(gameObject.name + "WheelBase"));
                GetComponent<PhotonView>().RPC("NetRims", PhotonTargets.Others, PlayerPrefs.GetInt(gameObject.name + "Rim"));
                GetComponent<PhotonView>().RPC("NetCarColor", PhotonTargets.Others, PlayerPrefs.GetFloat(gameObject.name + "ColorR"), PlayerPrefs.GetFloat(gameObject.name + "ColorG"), PlayerPrefs.GetFloat(gameObject.name + "ColorB"));
                GetComponent<PhotonView>().RPC("NetRimsColor", PhotonTargets.Others, PlayerPrefs.GetFloat(gameObject.name + "RimColorR"), PlayerPrefs.GetFloat(gameObject.name + "RimColorG"), PlayerPrefs.GetFloat(gameObject.name + "RimColorB"));
                GetComponent<PhotonView>().RPC("NetNeon", PhotonTargets.Others, PlayerPrefs.GetFloat(gameObject.name + "NeonColorR"), PlayerPrefs.GetFloat(gameObject.name + "NeonColorG"), PlayerPrefs.GetFloat(gameObject.name + "NeonColorB"), PlayerPrefs.GetFloat(gameObject.name + "NeonColorA"));
                GetComponent<PhotonView>().RPC("NetTuning", PhotonTargets.Others, PlayerPrefs.GetInt(gameObject.name + "FB"), PlayerPrefs.GetInt(gameObject.name + "RB"), PlayerPrefs.GetInt(gameObject.name + "SS"), PlayerPrefs.GetInt(gameObject.name + "W"));
            }
        }
        else
        {
            // Remote copies get no skid trails.
            FLSkid.gameObject.SetActive(false);
            FRSkid.gameObject.SetActive(false);
            RLSkid.gameObject.SetActive(false);
            RRSkid.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows child "w"+rim on every wheel and hides the rest. An index with no matching child hides
    /// all rims. Each wheel needs children named w0 to w(n-1).
    /// </summary>
    public void SetRims(int rim)
    {
        for (int i = 0; i < FLWheel.childCount; i++)
        {
            if (i == rim)
            {
                FLWheel.Find("w" + i).gameObject.SetActive(true);
                FRWheel.Find("w" + i).gameObject.SetActive(true);
                RLWheel.Find("w" + i).gameObject.SetActive(true);
                RRWheel.Find("w" + i).gameObject.SetActive(true);
            }
            else
            {
                FLWheel.Find("w" + i).gameObject.SetActive(false);
                FRWheel.Find("w" + i).gameObject.SetActive(false);
                RLWheel.Find("w" + i).gameObject.SetActive(false);
                RRWheel.Find("w" + i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A stored alpha of 0 means no neon, so the plain shadow is shown instead. Both projectors are
    /// tinted, but only the parent is toggled; the child follows it.
    /// </summary>
    public void SetNeonColor()
    {
        if (MyCar)
        {
            Neon.r = PlayerPrefs.GetFloat(gameObject.name + "NeonColorR");
            Neon.g = PlayerPrefs.GetFloat(gameObject.name + "NeonColorG");
            Neon.b = PlayerPrefs.GetFloat(gameObject.name + "NeonColorB");
            Neon.a = PlayerPrefs.GetFloat(gameObject.name + "NeonColorA");
            Neons[0] = transform.Find("Neon").gameObject;
            Neons[1] = transform.Find("Neon").GetChild(0).gameObject;
            if (Neon.a == 0)
            {
                Neons[0].SetActive(false);
                Shadow.SetActive(true);
            }
            else
            {
                Neons[0].SetActive(true);
                Shadow.SetActive(false);
                for (int i = 0; i < Neons.Length; i++)
                    Neons[i].GetComponent<Projector>().material.color = Neon;
            }
        }
    }

    /// <summary>
    /// Rims is filled in blocks of childCount per wheel, in the order FL, RL, FR, RR. With 3
    /// variants, rim 1 of RL is at index 4. Only materials whose names contain "Rim" are tinted, on
    /// each rim and its direct children.
    /// </summary>
    public void SetRimColor()
    {
        if (MyCar)
        {
            RimsColor.r = PlayerPrefs.GetFloat(gameObject.name + "RimColorR");
            RimsColor.g = PlayerPrefs.GetFloat(gameObject.name + "RimColorG");
            RimsColor.b = PlayerPrefs.GetFloat(gameObject.name + "RimColorB");

            for (int i = 0; i < FLWheel.childCount; i++)
            {
                Rims[i] = FLWheel.GetChild(i).gameObject;
                Rims[FLWheel.childCount + i] = RLWheel.GetChild(i).gameObject;
                Rims[FLWheel.childCount * 2 + i] = FRWheel.GetChild(i).gameObject;
                Rims[FLWheel.childCount * 3 + i] = RRWheel.GetChild(i).gameObject;
            }

            for (int i = 0; i < Rims.Length; i++)
            {
                if (Rims[i].GetComponent<Renderer>() != null)
                {
                    for (int j = 0; j < Rims[i].GetComponent<Renderer>().materials.Length; j++)
                        if (Rims[i].GetComponent<Renderer>().materials[j].name.Contains("Rim"))
                            Rims[i].GetComponent<Renderer>().materials[j].color = RimsColor;
                }
                for (int j = 0; j < Rims[i].transform.childCount; j++)
                    if (Rims[i].transform.GetChild(j).GetComponent<Renderer>() != null)
                    {
                        for (int k = 0; k < Rims[i].transform.GetChild(j).GetComponent<Renderer>().materials.Length; k++)
                            if (Rims[i].transform.GetChild(j).GetComponent<Renderer>().materials[k].name.Contains("Rim"))
                                Rims[i].transform.GetChild(j).GetComponent<Renderer>().materials[k].color = RimsColor;
                    }
            }
        }
    }

    /// <summary>
    /// Hides every kit piece, then shows F, R, SL/SR and W with the saved indices. An index with no
    /// match leaves that slot bare. Side skirts are checked by the SL piece only, so the matching
    /// SR piece must exist.
    /// </summary>
    public void SetBodyKit()
    {
        if (MyCar)
        {
            if (!BonusCar)
            {
                for (int i = 0; i < transform.Find("BodyKit").childCount; i++)
                    transform.Find("BodyKit").GetChild(i).gameObject.SetActive(false);
                if (transform.Find("BodyKit").transform.Find("F" + FBumper) != null)
                    transform.Find("BodyKit").transform.Find("F" + FBumper).gameObject.SetActive(true);
                if (transform.Find("BodyKit").transform.Find("R" + RBumper) != null)
                    transform.Find("BodyKit").transform.Find("R" + RBumper).gameObject.SetActive(true);
                if (transform.Find("BodyKit").transform.Find("SL" + SideSkirts) != null)
                {
                    transform.Find("BodyKit").transform.Find("SR" + SideSkirts).gameObject.SetActive(true);
                    transform.Find("BodyKit").transform.Find("SL" + SideSkirts).gameObject.SetActive(true);
                }
                if (transform.Find("BodyKit").transform.Find("W" + Wing) != null)
                    transform.Find("BodyKit").transform.Find("W" + Wing).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets r, g and b from prefs on every material whose name contains "Body", keeping the current
    /// alpha. PaintParts must already be built.
    /// </summary>
    public void SetColor()
    {
        if (MyCar)
        {
            Local = true;
            for (int i = 0; i < PaintParts.Length; i++)
            {
                for (int j = 0; j < PaintParts[i].GetComponent<Renderer>().materials.Length; j++)
                    if (PaintParts[i].GetComponent<Renderer>().materials[j].name.Contains("Body"))
                    {
                        float r = PlayerPrefs.GetFloat(gameObject.name + "ColorR");
                        Color color = PaintParts[i].GetComponent<Renderer>().materials[j].color;
                        color.r = r;
                        PaintParts[i].GetComponent<Renderer>().materials[j].color = color;
                        float g = PlayerPrefs.GetFloat(gameObject.name + "ColorG");
                        color = PaintParts[i].GetComponent<Renderer>().materials[j].color;
                        color.g = g;
                        PaintParts[i].GetComponent<Renderer>().materials[j].color = color;
                        float b = PlayerPrefs.GetFloat(gameObject.name + "ColorB");
                        color = PaintParts[i].GetComponent<Renderer>().materials[j].color;
                        color.b = b;
                        PaintParts[i].GetComponent<Renderer>().materials[j].color = color;
                    }
            }
        }
    }

    public void Update()
    {
        if (MyCar)
        {
            // Start finds no touch controls in a scene without them, and then none are read.
            if (!Garage && EBrakeUI != null)
            {
                foreach (Touch touch in Input.touches)
                {
                    // A touch held on a button sets the direction. A touch ending there returns to
                    // 0 unless it also lies on the opposite button. Touches are handled in order,
                    // so a later touch can override an earlier one.
                    if (LeftUI.HitTest(touch.position))
                    {
                        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                            Xaxis = -1;
                        else if (!RightUI.HitTest(touch.position))
                            Xaxis = 0;
                    }

                    if (RightUI.HitTest(touch.position))
                    {
                        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                            Xaxis = 1;
                        else if (!LeftUI.HitTest(touch.position))
                            Xaxis = 0;
                    }

                    if (GasUI.HitTest(touch.position))
                        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                        {
                            Gas = true;
                            R = false;
                        }
                        else
                            Gas = false;

                    // Letting go of gas at high engine pitch plays the blow-off sound at half that
                    // pitch. For example, EngineSound 0.8 plays it at volume 0.4.
                    if (touch.phase == TouchPhase.Ended && GasUI.HitTest(touch.position))
                        if (EngineSound > 0.5f)
                        {
                            BOV.volume = EngineSound / 2;
                            BOV.Play();
                        }

                    // Holding brake while local forward speed is below 0.5 switches to reverse and
                    // resets the gear to 0 instead of braking.
                    if (BrakeUI.HitTest(touch.position))
                        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                        {
                            Brake = true;
                            if (!(localVel.z >= 0.5f))
                            {
                                Brake = false;
                                R = true;
                                G = 0;
                            }
                        }
                        else
                        {
                            Brake = false;
                            R = false;
                        }

                    if (EBrakeUI.HitTest(touch.position))
                        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                            EBrake = true;
                        else
                            EBrake = false;

                }

                // Control 0 uses the device tilt, which overwrites Xaxis from touches: a tilt of
                // 0.5 gives 0.75, and 0.9 clamps to 1. Only Control 1 shows the steering buttons.
                if (PlayerPrefs.GetInt("Control") == 0)
                    Xaxis = Mathf.Clamp(Input.acceleration.x * 1.5f, -1, 1);
                if (PlayerPrefs.GetInt("Control") == 1)
                {
                    LeftUI.gameObject.SetActive(true);
                    RightUI.gameObject.SetActive(true);
                }
                else
                {
                    LeftUI.gameObject.SetActive(false);
                    RightUI.gameObject.SetActive(false);
                }
            }
        }
    }
}
