using UnityEngine;
using UnityEngine.UI;

// The driving levels. City, Drift and Japan are LAN levels run by MultiPlayer (free ride, a race by the
// Race setting, or a LAN car when LAN is 1); Online is the Photon room level run by SpawnPhoton.
public static partial class Scenes
{
    static void City() { LanLevel(); }

    static void Drift() { LanLevel(); }

    static void Japan() { LanLevel(); }

    static void Online()
    {
        // Started on its own (not through the garage's JoinServer), the host joins the room first.
        if (!PhotonNetwork.inRoom)
        {
            PhotonNetwork.ConnectUsingSettings("2.6.4");
            PhotonNetwork.CreateRoom("SERVER1", true, true, 20);
        }
        Transform canvas = Level();
        SpawnPhoton spawn = Add<SpawnPhoton>(Obj("SpawnPhoton"));
        spawn.Cars = Cars();
        spawn.PauseMenu = PauseMenu(canvas, spawn.ContinueGame, null, spawn.Disconnect);
        Text("Log", canvas);
        Chat chat = Add<Chat>(UI("Chat", canvas));
        chat.input = Add<InputField>(UI("ChatInput", chat.transform));
        chat.send = Add<Button>(UI("Send", chat.transform));
        PhysicsChanger changer = Add<PhysicsChanger>(UI("PhysicsChanger", canvas));
        Add<Button>(UI("DriftMode", changer.transform)).onClick.AddListener(changer.SetDrift);
        Add<Button>(UI("RaceMode", changer.transform)).onClick.AddListener(changer.SetRace);
        Scenery();
    }

    static void LanLevel()
    {
        Transform canvas = Level();
        MultiPlayer mp = Add<MultiPlayer>(Obj("MultiPlayer"));
        mp.Cars = Cars();
        mp.Tacho = GameObject.Find("TACHO");
        mp.Gas = GameObject.Find("GasUI");
        mp.Brake = GameObject.Find("BrakeUI");
        mp.EBrake = GameObject.Find("EBrakeUI");
        mp.Pause = PauseMenu(canvas, mp.ContinueGame, mp.SetGearBox, mp.Leave);
        // The LAN menu: hosts found on the master server, a typed address, a new local server.
        GameObject menu = UI("Menu", canvas);
        mp.Menu = menu;
        mp.Rooms = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            int n = i;
            mp.Rooms[i] = UI("Room" + (i + 1), menu.transform);
            Add<Button>(mp.Rooms[i]).onClick.AddListener(() => mp.Join(n));
        }
        Add<InputField>(UI("IP", menu.transform)).onValueChange.AddListener(mp.SetIp);
        Add<Button>(UI("JoinDirect", menu.transform)).onClick.AddListener(mp.JoinDirect);
        Add<Button>(UI("CreateLocal", menu.transform)).onClick.AddListener(mp.CreateLocal);
        mp.CarName = Text("CarName", menu.transform);
        mp.StateText = Text("StateText", canvas);
        // The waypoints the bots follow, and the race grid.
        GameObject way = Obj("Way", null, new Vector3(0, 0, 0));
        way.tag = "Way";
        Vector3[] points = { new Vector3(0, 0, 40), new Vector3(10, 0, 80), new Vector3(30, 0, 110), new Vector3(60, 0, 120) };
        for (int i = 0; i < points.Length; i++)
            Obj("WP" + i, way.transform, points[i]);
        GameObject race = Obj("Race1", null, new Vector3(-20, 0, 0));
        RaceSetup setup = Add<RaceSetup>(race);
        setup.Cars = Cars();
        setup.Bots = Bots();
        race.SetActive(false);
        mp.Races = new[] { race };
        Scenery();
    }

    // What every driving level shares: the road, the touch controls, the tacho and drift texts.
    static Transform Level()
    {
        GameObject road = Obj("Road", null, Vector3.zero);
        road.tag = "Road";
        BoxCollider ground = Add<BoxCollider>(road);
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(2000, 1, 2000);
        foreach (string control in new[] { "EBrakeUI", "BrakeUI", "GasUI", "LeftUI", "RightUI" })
        {
            GUITexture texture = Add<GUITexture>(Obj(control));
            texture.pixelInset = new Rect(0, 10, 100, 100);
        }
        Transform canvas = Add<Canvas>(UI("Canvas", null)).transform;
        GameObject tacho = UI("TACHO", canvas);
        UI("Pointer", tacho.transform);
        Text("Speed", tacho.transform);
        Text("DriftPoints", canvas);
        Text("Score", canvas);
        Text("ScoreBank", canvas);
        return canvas;
    }

    static GameObject PauseMenu(Transform canvas, UnityEngine.Events.UnityAction resume, UnityEngine.Events.UnityAction gearBox, UnityEngine.Events.UnityAction leave)
    {
        GameObject pause = UI("Pause", canvas);
        Add<Button>(UI("Continue", pause.transform)).onClick.AddListener(resume);
        if (gearBox != null) Add<Button>(UI("GearBox", pause.transform)).onClick.AddListener(gearBox);
        Add<Button>(UI("Leave", pause.transform)).onClick.AddListener(leave);
        pause.SetActive(false);
        return pause;
    }

    static Text Text(string name, Transform parent) { return Add<Text>(UI(name, parent)); }

    // Cameras, traffic, spinners, music and ads.
    static void Scenery()
    {
        // The view circling the start, the main camera the traffic spawner measures from (a race
        // car's own camera comes only after the spawner has started).
        GameObject orbit = Obj("OrbitCam", null, new Vector3(0, 1.25f, -5));
        orbit.tag = "MainCamera";
        Add<Camera>(orbit);
        Add<CarCamAround>(orbit).target = Obj("OrbitTarget", null, new Vector3(0, 0, 10)).transform;
        TrafficSpawn traffic = Add<TrafficSpawn>(Obj("TrafficSpawn", null, new Vector3(4, 0.5f, 50)));
        traffic.Cars = TrafficCars();
        GameObject remove = Obj("TrafficRemove", null, new Vector3(4, 0.5f, 200));
        BoxCollider gate = Add<BoxCollider>(remove);
        gate.isTrigger = true;
        gate.size = new Vector3(12, 4, 4);
        Add<TrafficRemove>(remove);
        Add<Rotate>(Obj("Sign", null, new Vector3(-8, 3, 20))).speed = new Vector3(0, 90, 0);
        GameObject music = Obj("Music");
        Add<AudioSource>(music);
        Add<RandomSong>(music).Songs = new[] { AudioClip.Create("Song1", 3 * 44100, 2, 44100, false), AudioClip.Create("Song2", 4 * 44100, 2, 44100, false) };
        Add<NewAds>(Obj("Appodeal")).appKey = "blank-app-key";
    }
}
