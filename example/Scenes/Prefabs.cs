using EngineHost;
using UnityEngine;

// The prefabs the scenes hand to their scripts, built fresh on each call as asset objects (not in the
// scene): cars, a bot, a traffic car, the chat bubble and the name tag. Art and sound are blank.
public static partial class Scenes
{
    static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static MeshRenderer Mesh(GameObject go, params string[] materials)
    {
        MeshRenderer r = go.AddComponent<MeshRenderer>();
        r.sharedMaterials = System.Array.ConvertAll(materials, m => new Material(m));
        return r;
    }

    // Body, rigidbody and four wheels as Car.Start and Bot.Start read them: FL/FR/RL/RR each with
    // Collider (WheelCollider and its tyre sound), Wheel (rims w0..wN), Smoke and Skid.
    static GameObject Chassis(string name, string tag, int rims)
    {
        GameObject go = Host.Prefab(name);
        go.tag = tag;
        Rigidbody rb = Add<Rigidbody>(go);
        rb.centerOfMass = new Vector3(0, 0.3f, 0);
        BoxCollider box = Add<BoxCollider>(go);
        box.center = new Vector3(0, 0.7f, 0);
        box.size = new Vector3(1.7f, 0.8f, 4f);
        Add<AudioSource>(go).clip = Clip("Engine");
        foreach (string w in new[] { "FL", "FR", "RL", "RR" })
        {
            GameObject wheel = Obj(w, go.transform, new Vector3(w[1] == 'L' ? -0.75f : 0.75f, 0.35f, w[0] == 'F' ? 1.3f : -1.2f));
            GameObject col = Obj("Collider", wheel.transform);
            WheelCollider wc = Add<WheelCollider>(col);
            wc.radius = 0.33f;
            wc.suspensionDistance = 0.07f;
            Add<AudioSource>(col).clip = Clip("Skid");
            GameObject visual = Obj("Wheel", wheel.transform);
            for (int i = 0; i < rims; i++)
                Mesh(Obj("w" + i, visual.transform), "Rim", "Tyre");
            Add<ParticleSystem>(Obj("Smoke", wheel.transform));
            Add<TrailRenderer>(Obj("Skid", wheel.transform)).material = new Material("Skid");
        }
        GameObject bov = Obj("BOV", go.transform);
        Add<AudioSource>(bov).clip = Clip("BOV");
        return go;
    }

    // A player car: Car with its prices and gears, model and body kit parts painted "Body", three rims,
    // neon projectors, shadow, head light, the CAM camera rig (its camera is the main camera), the
    // PhotonView for online play, the chat bubble and name tag prefabs.
    static GameObject CarPrefab(string name, int price, int hp, Color color)
    {
        GameObject go = Chassis(name, "Player", 3);
        Car car = Add<Car>(go);
        Add<PhotonView>(go);
        car.Price = price;
        car.HP = hp;
        car.Gears = new[] { 40, 70, 100, 130, 160 };
        car.MaxAngle = 30;
        car.BrakesTorque = 1000;
        car.DriveWheelsFR = 1;
        car.FactoryColor = color;
        car.RimsColor = Color.white;
        car.BOV = go.transform.Find("BOV").GetComponent<AudioSource>();
        car.Reply = Reply();
        car.PlayerInfoPrefab = PlayerInfo();
        GameObject model = Obj("Model", go.transform);
        foreach (string part in new[] { "Body", "Doors", "Hood" })
            Mesh(Obj(part, model.transform), "Body", "Glass");
        GameObject kit = Obj("BodyKit", go.transform);
        foreach (string part in new[] { "F1", "F2", "R1", "R2", "SL1", "SR1", "SL2", "SR2", "W1", "W2" })
            Mesh(Obj(part, kit.transform), "Body");
        GameObject neon = Obj("Neon", go.transform);
        Add<Projector>(neon).material = new Material("Neon");
        Add<Projector>(Obj("Glow", neon.transform)).material = new Material("Neon");
        Obj("Shadow", go.transform);
        Add<Light>(Obj("HeadLight", go.transform, new Vector3(0, 0.6f, 2)));
        GameObject cam = Obj("CAM", go.transform, new Vector3(0, 1.6f, -4.5f));
        cam.tag = "CAM";
        GameObject camera = Obj("Camera", cam.transform);
        camera.tag = "MainCamera";
        Add<Camera>(camera);
        return go;
    }

    public static GameObject[] Cars()
    {
        GameObject[] cars = { CarPrefab("Coupe", 0, 150, Color.red), CarPrefab("Roadster", 20000, 260, new Color(0, 0, 1)) };
        foreach (GameObject car in cars) Host.RegisterPrefab(car.name, car);
        return cars;
    }

    public static GameObject[] Bots()
    {
        GameObject go = Chassis("BotCar", "Bot", 1);
        Bot bot = Add<Bot>(go);
        bot.HP = 200;
        bot.Gears = new[] { 40, 70, 100, 130, 160 };
        bot.MaxAngle = 30;
        bot.BrakesTorque = 1000;
        bot.BOV = go.transform.Find("BOV").GetComponent<AudioSource>();
        bot.Pilot = Obj("Pilot", go.transform, new Vector3(0, 0.5f, 0));
        return new[] { go };
    }

    public static GameObject[] TrafficCars()
    {
        GameObject go = Host.Prefab("TrafficCar");
        go.tag = "TrafficCar";
        Add<Rigidbody>(go).isKinematic = true;
        BoxCollider box = Add<BoxCollider>(go);
        box.center = new Vector3(0, 0.3f, 0);
        box.size = new Vector3(1.8f, 1.2f, 4f);
        Mesh(Obj("Model", go.transform), "Body");
        TrafficCar traffic = Add<TrafficCar>(go);
        traffic.MaxSpeed = 70;
        traffic.Horn = Add<AudioSource>(Obj("Horn", go.transform));
        traffic.Horn.clip = Clip("Horn");
        return new[] { go };
    }

    // The chat bubble: Reply on the root, the text on child 0.
    public static GameObject Reply()
    {
        GameObject go = Host.Prefab("Reply");
        Add<Reply>(go);
        Add<TextMesh>(Obj("Text", go.transform));
        return go;
    }

    // The floating name tag over remote cars.
    public static GameObject PlayerInfo()
    {
        GameObject go = Host.Prefab("PlayerInfo");
        foreach (string line in new[] { "Nick", "Money", "Level", "Status" })
            Add<TextMesh>(Obj(line, go.transform));
        return go;
    }
}
