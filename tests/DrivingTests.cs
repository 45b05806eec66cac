/*
 * Plays through the driving-level jobs by loading a scene with chosen PlayerPrefs, pressing
 * on-screen controls through Program.Run, setting rigidbody velocities directly and stepping
 * frames. Each test then reads car state, UI text and saved prefs. Load and Open reset the host
 * every time, so no test depends on another. The online tests share Online, which enters the
 * Online scene with a set of prefs for a painted, tuned Coupe. Every test ends by requiring the
 * host's error list to be empty.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 002_part in the driving levels: touch driving, drift scoring, pause, LAN, races, traffic, online play,
// chat, cameras and music (jobs B17-B28), then the rules they rest on.
public class DrivingTests
{
    // Loads a level with the given PlayerPrefs (key, value pairs) and runs a few frames.
    static Car Load(string scene, params object[] prefs)
    {
        // Open does not step any frames, so the three frames here let the level's start code spawn
        // the player's car before Mine searches for it.
        Open(scene, prefs);
        Host.Frames(3);
        // Returns null when no active Car has MyCar set.
        return Mine();
    }

    // Loads a level with the given PlayerPrefs, before its first frame.
    static void Open(string scene, params object[] prefs)
    {
        // Reset runs before the scenes are registered and the prefs are written, so the loaded
        // level reads only the prefs given here.
        Host.Reset();
        Scenes.RegisterAll();
        // Prefs come as key, value pairs. An odd count runs past the end of the array, and a value
        // that is not a string, float or int fails the int cast.
        for (int i = 0; i < prefs.Length; i += 2)
            if (prefs[i + 1] is string s) PlayerPrefs.SetString((string)prefs[i], s);
            else if (prefs[i + 1] is float f) PlayerPrefs.SetFloat((string)prefs[i], f);
            else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        // The prefs are already saved when the scene loads, so its start code sees them.
        Host.LoadScene(scene);
    }

    static Car Mine() { return All<Car>().FirstOrDefault(c => c.MyCar); }
    /// <summary>
    /// Skips inactive objects and collects every component of type T from each remaining object, so
    /// an object holding two matching components counts twice.
    /// </summary>
    static T[] All<T>() { return Host.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray(); }
    static void Run(string line) { Program.Run(line); }
    /// <summary>
    /// FindAny also finds inactive objects, so Text and Active work on hidden UI.
    /// </summary>
    static string Text(string name) { return Host.FindAny(name).GetComponent<Text>().text; }
    static bool Active(string name) { return Host.FindAny(name).activeInHierarchy; }
    /// <summary>
    /// Sets only horizontal velocity; the vertical component is always cleared to 0.
    /// </summary>
    static void Velocity(Component c, float x, float z) { c.GetComponent<Rigidbody>().velocity = new Vector3(x, 0, z); }

    [Fact]
    public void B17_DriveWithTouchControls()
    {
        // Control 1 selects the touch buttons; the tilt check at the end switches the pref to 0.
        Car car = Load("City", "Control", 1);
        Run("touch GasUI");
        Run("touch LeftUI");
        Host.Frames(10);
        Assert.True(car.Gas);
        // Only the rear wheels get motor torque, so the car is rear-wheel drive.
        Assert.True(car.RL.motorTorque > 0 && car.RR.motorTorque > 0);
        Assert.Equal(0, car.FL.motorTorque);
        // Pressing left sets the steering axis to -1 and turns the front wheels to a negative
        // angle.
        Assert.Equal(-1, car.Xaxis);
        Assert.True(car.FL.steerAngle < 0);
        Assert.True(car.GetComponent<AudioSource>().pitch > 0.3f);
        // The car is forced to 20 units per second, then run for 60 frames (1.2 s) so the gearbox
        // shifts up and the speedometer text and needle update.
        Velocity(car, 0, 20);
        Host.Frames(60);
        Assert.True(car.G > 0);
        Assert.Equal("176 KM/H", Text("Speed"));
        Assert.True(Host.FindAny("Pointer").transform.localEulerAngles.z != 0);
        Run("release");
        Host.Frames(2);
        Velocity(car, 0, 0);
        Host.Frames(2);
        // Braking from a standstill engages reverse: R is set, gear 0 stays, and the rear motor
        // torque turns negative.
        Run("touch BrakeUI");
        Host.Frames(5);
        Assert.True(car.R);
        Assert.Equal(0, car.G);
        Assert.True(car.RL.motorTorque < 0);
        Run("release");
        Run("touch EBrakeUI");
        Host.Frames(3);
        // The handbrake puts a fixed 500 of brake torque on the rear wheels.
        Assert.Equal(500, car.RL.brakeTorque);
        Run("release");
        // Switching Control to 0 takes effect mid-level: steering follows the tilt, and the touch
        // steering button is hidden.
        PlayerPrefs.SetInt("Control", 0);
        Host.Tilt(0.4f);
        Host.Frames(3);
        Assert.Equal(0.6f, car.Xaxis, 3);
        Assert.False(Active("LeftUI"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B18_DriftScoringAndEarnings()
    {
        // Money starts at 98989898 so the payout check below is exact.
        Car car = Load("Drift", "Money", 98989898);
        Assert.True(car.Drift);
        // Velocity (5, 3) moves the car mostly sideways, which counts as drifting; 50 frames build
        // up a score.
        Velocity(car, 5, 3);
        Host.Frames(50);
        Assert.True(Active("DriftPoints"));
        // While drifting, the label shows the running score followed by "!".
        Assert.Equal(car.DriftScore + "!", Text("DriftPoints"));
        Velocity(car, 0, 0);
        Host.Frames(1);
        // The label hides on the first frame after the car stops, and the drift is then banked.
        Assert.False(Active("DriftPoints"));
        Assert.Equal(250, car.DriftScoreAll);
        Assert.Equal("250", Text("Score"));
        // The bank line shows a tenth of the total: a score of 250 gives "+25 $".
        Assert.Equal("+25 $", Text("ScoreBank"));
        int earned = car.DriftScoreAll / 10;
        Run("key Escape");
        Host.Frames(1);
        Run("press Leave");
        Host.Frames(1);
        // Leaving through the pause menu adds the tenth to Money and returns to the Garage.
        Assert.Equal(98989898 + earned, PlayerPrefs.GetInt("Money"));
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B19_PauseGearboxAndRaceChoice()
    {
        Load("City");
        Run("key Escape");
        Host.Frames(1);
        Assert.True(Active("Pause"));
        // The GearBox button writes AutoGearBox as 0 right away, before the menu closes.
        Run("press GearBox");
        Assert.Equal(0, PlayerPrefs.GetInt("AutoGearBox"));
        Run("press Continue");
        Host.Frames(1);
        Assert.False(Active("Pause"));
        // Reloading City checks that MultiPlayer reads the saved gearbox choice at load.
        Host.LoadScene("City");
        Host.Frames(2);
        Assert.False(Object.FindObjectOfType<MultiPlayer>().AutoGearBox);
        // Race 1 in Japan shows the Race1 object, hands the player's car to RaceSetup and spawns
        // three Bot-tagged cars.
        PlayerPrefs.SetInt("Race", 1);
        Host.LoadScene("Japan");
        Host.Frames(2);
        Assert.True(Active("Race1"));
        Assert.Same(Object.FindObjectOfType<RaceSetup>().PlayerCar, Object.FindObjectOfType<MultiPlayer>().Car);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Bot").Length);
        // The failure message lists the errors so they show up in the test output.
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    [Fact]
    public void B20_LanPlayInALevel()
    {
        Load("City", "Control", 1);
        MultiPlayer mp = Object.FindObjectOfType<MultiPlayer>();
        // The LAN menu appears only once MultiPlayer is not connected.
        B17RulesTests.LanMenu();
        Run("press CreateLocal");
        Assert.Equal("Server Created!", Text("StateText"));
        // Creating a local server leaves two Player-tagged objects in the level.
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);
        // 160 frames (3.2 s) are enough for the status line to clear.
        Host.Frames(160);
        Assert.Equal("", Text("StateText"));
        // A remote player leaving makes the host log a clean-up line for that player's number.
        Network.HostRemotePlayerLeft(1);
        Assert.Contains("Clean up after player 1", Host.Log);
        Network.Disconnect();
        Host.Frames(1);
        // Disconnecting from the LAN session sends the level back to the Garage.
        Assert.Equal("Garage", Application.loadedLevelName);
        Host.LoadScene("City");
        Host.Frames(2);
        mp = Object.FindObjectOfType<MultiPlayer>();
        B17RulesTests.LanMenu();
        Assert.True(Active("Menu"));
        // The reloaded menu lists one room: Room1 is shown and Room2 is not.
        Assert.True(Active("Room1"));
        Assert.False(Active("Room2"));
        // With no address typed, JoinDirect does not connect.
        Run("press JoinDirect");
        Assert.False(Network.isClient);
        Run("press Room1");
        Assert.Equal("Connected!", Text("StateText"));
        Assert.True(Network.isClient);
        Host.Frames(2);
        // Two frames after joining, the menu is gone and MultiPlayer's car is the local one.
        Assert.False(Active("Menu"));
        Assert.True(mp.Car.GetComponent<Car>().MyCar);
        Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
    }

    [Fact]
    public void B21_RaceAgainstBots()
    {
        // A race in a level without the touch controls runs without them.
        Open("City", "Race", 1);
        // The object is hidden before the first frame runs, so the race starts with the handbrake
        // button missing.
        GameObject.Find("EBrakeUI").SetActive(false);
        Host.Frames(3);
        Assert.Empty(Host.Errors);
        // Car 1 with RoadsterRB 2 loads the Roadster with rear body kit R2.
        Car car = Load("City", "Race", 1, "Car", 1, "RoadsterRB", 2);
        Assert.True(car.transform.Find("BodyKit/R2").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("RoadsterNewCar"));
        // The new-car flag is written under the car's name without "(Clone)".
        Assert.Equal(0, PlayerPrefs.GetInt("Roadster(Clone)NewCar"));
        Bot bot = All<Bot>().First();
        // Both cars start with Finish set; after 160 frames (3.2 s) the race has begun, Finish is
        // cleared and the bot drives toward WP0.
        Assert.True(car.Finish && bot.Finish);
        Host.Frames(160);
        Assert.False(car.Finish);
        Assert.False(bot.Finish);
        Assert.True(bot.Gas);
        Assert.Equal("WP0", bot.Target.name);
        Assert.True(bot.RL.motorTorque > 0);
        // At full revs and the top gear's speed the limiter cuts drive and brakes.
        bot.G = bot.Gears.Length - 1;
        Velocity(bot, 0, -80);
        bool limited = false;
        for (int i = 0; i < 60; i++)
        {
            Host.Frames(1);
            limited |= bot.CurrentHP == 0 && bot.Brakes == 200;
        }
        Assert.True(limited);
        // Moving the bot onto its current waypoint advances its target to the next one.
        bot.transform.position = GameObject.Find("WP0").transform.position;
        Host.Frames(2);
        Assert.Equal("WP1", bot.Target.name);
        // 12 units short of WP1 at 12 units per second, the bot brakes instead of accelerating.
        bot.transform.position = GameObject.Find("WP1").transform.position + new Vector3(0, 0, -12);
        Velocity(bot, 0, 12);
        Host.Frames(2);
        Assert.True(bot.Brake);
        Assert.False(bot.Gas);
        Velocity(bot, 0, 0);
        // w is set to 3 so that WP3 is the bot's current waypoint; reaching it ends the race with
        // the handbrake on.
        bot.w = 3;
        bot.transform.position = GameObject.Find("WP3").transform.position;
        Host.Frames(3);
        Assert.True(bot.Finish && bot.EBrake);
        // After the finish, the bot's HP equals the player's car HP plus the bot's own HPthis.
        Assert.Equal(car.HP + bot.HPthis, bot.HP);
        PlayerPrefs.SetInt("Money", 500);
        Run("key Escape");
        Host.Frames(1);
        Run("press Leave");
        Host.Frames(1);
        Assert.Equal("Garage", Application.loadedLevelName);
        // Leaving a race pays the same tenth of DriftScoreAll as leaving a drift, here added to
        // 500.
        Assert.Equal(500 + car.DriftScoreAll / 10, PlayerPrefs.GetInt("Money"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B22_Traffic()
    {
        Car car = Load("City");
        TrafficCar traffic = Object.FindObjectOfType<TrafficCar>();
        // The traffic car's starting z is stored so the check after 50 frames shows it drove
        // toward +z.
        float z = traffic.transform.position.z;
        Host.Frames(50);
        Assert.True(traffic.Speed > 10);
        Assert.True(traffic.transform.position.z > z);
        // A 4×4×1 box placed 3 units ahead is in the traffic car's path, so it sounds the horn and
        // slows over 20 frames.
        GameObject wall = Scenes.Obj("Wall", null, traffic.transform.position + new Vector3(0, 0, 3));
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
        Host.Frames(1);
        Assert.True(traffic.Horn.isPlaying);
        float speed = traffic.Speed;
        Host.Frames(20);
        Assert.True(traffic.Speed < speed);
        Object.Destroy(wall);
        // Placing the player's car on top of the traffic car sets Crash and hands the traffic car
        // to physics by turning off isKinematic.
        car.transform.position = traffic.transform.position;
        Host.Frames(2);
        Assert.True(traffic.Crash);
        Assert.False(traffic.GetComponent<Rigidbody>().isKinematic);
        car.transform.position = Vector3.zero;
        // Once the player's car is moved away, 260 frames (5.2 s) are enough for Crash to clear.
        Host.Frames(260);
        Assert.False(traffic.Crash);
        traffic.transform.position = GameObject.Find("TrafficRemove").transform.position;
        Host.Frames(2);
        // At the TrafficRemove point the car is destroyed, and Unity's overloaded == reports a
        // destroyed object as null.
        Assert.True(traffic == null);
        Assert.Empty(Host.Errors);
    }

    // Online: the room the garage's JoinServer makes, entered as "Alice" with a painted Coupe.
    static Car Online()
    {
        // Level 2 shows as "LEVEL 3" on the name tag; CoupeColorG 1 paints the body green,
        // CoupeRim 1 picks rim w1 and CoupeFB 1 picks front kit F1.
        return Load("Online", "Nick", "Alice", "Level", 2, "Money", 500, "CoupeNewCar", 1, "CoupeColorG", 1f,
            "CoupeRim", 1, "CoupeFB", 1);
    }

    [Fact]
    public void B23_OnlinePlay()
    {
        Car car = Online();
        Assert.True(car.Connected);
        // The online car starts with its HeadLight object inactive.
        Assert.False(car.transform.Find("HeadLight").gameObject.activeSelf);
        Assert.Equal("Alice connected!", Text("Log"));
        Run("key Escape");
        Host.Frames(1);
        Assert.True(Active("Pause"));
        // A host-side remote player spawns a second car within two frames; removing that player
        // logs the clean-up and leaves one car.
        PhotonPlayer bob = PhotonNetwork.HostAddRemotePlayer("Bob");
        Host.Frames(2);
        Assert.Equal(2, All<Car>().Length);
        PhotonNetwork.HostRemoveRemotePlayer(bob);
        Host.Frames(1);
        Assert.Contains("Clean up after player #02 'Bob'", Host.Log);
        Assert.Single(All<Car>());
        Run("press Leave");
        Host.Frames(1);
        Assert.Equal("Garage", Application.loadedLevelName);
        // Leaving from the online pause menu loads the Garage and leaves the room.
        Assert.False(PhotonNetwork.inRoom);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B24_OnlineCarSync()
    {
        Car car = Online();
        PhotonNetwork.HostAddRemotePlayer("Bob");
        Host.Frames(3);
        // The only car without MyCar is the synced copy; its name tag is shown, and the local
        // car's tag is hidden.
        Car copy = All<Car>().Single(c => !c.MyCar);
        Transform tag = copy.PlayerInfo.transform;
        Assert.True(tag.gameObject.activeSelf);
        Assert.False(car.PlayerInfo.activeSelf);
        Assert.Equal("Alice", tag.Find("Nick").GetComponent<TextMesh>().text);
        Assert.Equal("LEVEL 3", tag.Find("Level").GetComponent<TextMesh>().text);
        Assert.Equal("500$", tag.Find("Money").GetComponent<TextMesh>().text);
        // The copy takes the saved colour with alpha 0, so the whole Color, alpha included, is
        // compared.
        Assert.Equal(new Color(0, 1, 0, 0), copy.transform.Find("Model/Body").GetComponent<Renderer>().materials[0].color);
        Assert.True(copy.transform.Find("FL/Wheel/w1").gameObject.activeSelf);
        Assert.False(copy.transform.Find("FL/Wheel/w0").gameObject.activeSelf);
        Assert.True(copy.transform.Find("BodyKit/F1").gameObject.activeSelf);
        Assert.False(copy.transform.Find("BodyKit/F2").gameObject.activeSelf);
        Assert.True(copy.transform.Find("Shadow").gameObject.activeSelf);
        Assert.False(copy.transform.Find("Neon").gameObject.activeSelf);
        // The copy is kinematic and its front-left wheel sits at the same height as on the local
        // car.
        Assert.True(copy.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(car.FLWheel.localPosition.y, copy.FLWheel.localPosition.y);
        Host.Frames(150);
        // The join message is gone from the log after 150 frames (3 s).
        Assert.Equal("", Text("Log"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B25_ChatBubbles()
    {
        Car car = Online();
        PhotonNetwork.HostAddRemotePlayer("Bob");
        Host.Frames(3);
        // Pressing Send with no text typed makes no bubble.
        Run("press Send");
        Assert.Empty(All<Reply>());
        Run("type ChatInput hi all");
        Assert.Equal("hi all", car.ChatText);
        Run("press Send");
        Reply[] bubbles = All<Reply>();
        // Sending spawns one Reply bubble for each of the two cars, both carrying the sent text.
        Assert.Equal(2, bubbles.Length);
        Assert.All(bubbles, b => Assert.Equal("hi all", b.transform.GetChild(0).GetComponent<TextMesh>().text));
        float y = bubbles[0].transform.position.y;
        Host.Frames(50);
        // Over 50 frames (1 s) a bubble rises 0.15 units.
        Assert.Equal(y + 0.15f, bubbles[0].transform.position.y, 3);
        Host.Frames(160);
        // After the further 160 frames (4.2 s in total) every bubble is gone.
        Assert.Empty(All<Reply>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B26_DriftRaceSwitch()
    {
        Car car = Online();
        Run("press DriftMode");
        Velocity(car, 5, 3);
        Host.Frames(10);
        Assert.True(car.Drift);
        Assert.NotEqual("", Text("Score"));
        Run("press RaceMode");
        Assert.False(car.Drift);
        // The mode can also be switched by sending SetDrift or SetRace to the Chat object, the
        // same as the two buttons.
        Run("send Chat SetDrift");
        Assert.True(car.Drift);
        Run("send Chat SetRace");
        Assert.False(car.Drift);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B27_CamerasAndSpinners()
    {
        Car car = Load("City");
        Transform orbit = GameObject.Find("OrbitCam").transform, sign = GameObject.Find("Sign").transform;
        float y = sign.eulerAngles.y;
        Host.Frames(50);
        // Over 50 frames (1 s) the sign turns 90°. The modulo keeps the expected value inside the
        // 0–360 range that eulerAngles reports.
        Assert.Equal((y + 90) % 360, sign.eulerAngles.y, 1);
        Vector3 target = GameObject.Find("OrbitTarget").transform.position;
        // The orbit camera stays 4 to 6 units from its target and moves between samples.
        Assert.InRange(Vector3.Distance(orbit.position, target), 4f, 6f);
        Vector3 from = orbit.position;
        Host.Frames(50);
        Assert.NotEqual(from, orbit.position);
        // The chase camera is turned to 40° of yaw; while the car rolls forward it swings back to
        // 0 within 110 frames.
        car.CAM.transform.localEulerAngles = new Vector3(0, 40, 0);
        Velocity(car, 0, 2);
        Host.Frames(110);
        Assert.Equal(0, car.CAM.transform.localEulerAngles.y, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B28_RandomMusic()
    {
        Load("City");
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.StartsWith("Song", music.clip.name);
        // Runs five frames past the clip's length, at 0.02 s per frame, so music still playing
        // means the player went on after the first clip.
        Host.Frames((int)(music.clip.length / 0.02f) + 5);
        Assert.True(music.isPlaying);
        Assert.Empty(Host.Errors);
    }
}
