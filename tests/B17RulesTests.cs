/*
 * Checks three rules the driving jobs depend on, each in a freshly loaded City level with touch
 * controls selected. The first test brakes at low speed and then holds the gas in a fixed gear to
 * catch the rev limiter. The second tries direct LAN joins with a short address and then a full
 * one. The third moves the traffic spawner closer to and farther from the player and checks that
 * its timer runs only inside the distance band.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using Xunit;

// The rules the driving jobs rest on: reverse and the rev limiter, LAN's short-address rule, the traffic band.
public class B17RulesTests
{
    /// <summary>
    /// Starts the City level from a reset host with touch driving chosen and returns the player's
    /// Car after three frames.
    /// </summary>
    static Car City()
    {
        // The reset has to come before RegisterAll, so no scenes, objects or prefs carry over from
        // an earlier test.
        Host.Reset();
        Scenes.RegisterAll();
        // A Control value of 1 selects the on-screen buttons, which the "touch" commands below
        // press.
        PlayerPrefs.SetInt("Control", 1);
        Host.LoadScene("City");
        Host.Frames(3);
        return GameObject.FindGameObjectWithTag("Player").GetComponent<Car>();
    }

    // The level's LAN menu shows while MultiPlayer is not connected, as after leaving a level.
    internal static void LanMenu() { Object.FindObjectOfType<MultiPlayer>().Connected = false; Host.Frames(1); }

    [Fact]
    public void BrakeReversesOnlyBelowHalfSpeed_RevLimiterCutsPower()
    {
        Car car = City();
        // At 2 units per second the car is rolling forward slowly, so braking has to slow it
        // rather than put it into reverse.
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 2);
        Program.Run("touch BrakeUI");
        Host.Frames(4);
        Assert.True(car.Brake);
        Assert.False(car.R);
        // Front brake torque must be higher than rear brake torque, so the brake force is biased
        // toward the front.
        Assert.True(car.RL.brakeTorque > 0 && car.FL.brakeTorque > car.RL.brakeTorque);
        Program.Run("release");
        Host.Frames(1);
        // With the automatic gearbox off, the car stays in gear 0, so 20 units per second pushes
        // the engine to full revs.
        car.AutoGearBox = false;
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);
        Program.Run("touch GasUI");
        bool limited = false;
        for (int i = 0; i < 60; i++)
        {
            Host.Frames(1);
            // The flags are OR-ed over 60 frames, so a single frame with the limiter active (no
            // power, brakes at 200, engine pitch near 1) is enough to pass.
            limited |= car.Gas && car.CurrentHP == 0 && car.Brakes == 200 && car.GetComponent<AudioSource>().pitch >= 0.99f;
        }
        Assert.True(limited);
        // Gear 0 at the end shows that the manual gearbox never shifted up while limited.
        Assert.Equal(0, car.G);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void JoinDirectIgnoresAddressesOfFiveCharactersOrLess()
    {
        City();
        LanMenu();
        // The join is tried in a second load of City, after a local server was created there and
        // disconnected.
        Program.Run("press CreateLocal");
        Network.Disconnect();
        Host.LoadScene("City");
        Host.Frames(2);
        LanMenu();
        // "1.2.3" has five characters, so JoinDirect ignores it and the host never becomes a
        // client.
        Program.Run("type IP 1.2.3");
        Program.Run("press JoinDirect");
        Assert.False(Network.isClient);
        Program.Run("type IP 127.0.0.1");
        Program.Run("press JoinDirect");
        Assert.True(Network.isClient);
        Assert.Equal("Connected!", GameObject.Find("StateText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TrafficSpawnerCountsOnlyWhileTheCameraIs26To90Away()
    {
        City();
        TrafficSpawn spawn = Object.FindObjectOfType<TrafficSpawn>();
        Vector3 home = spawn.transform.position;
        // Frames step 0.02 s each, so 10 frames add 0.2 s and the timer passes 0.15 when the
        // spawner starts inside the band.
        Host.Frames(10);
        Assert.True(spawn.Timer > 0.15f);
        float timer = spawn.Timer;
        // At 20 units from the player the spawner is inside the 26 limit, so its timer should
        // hold.
        spawn.transform.position = spawn.Player.transform.position + new Vector3(0, 0, 20);
        Host.Frames(10);
        spawn.transform.position = spawn.Player.transform.position + new Vector3(0, 0, 95);
        Host.Frames(10);
        // The timer is unchanged after 10 frames at 20 away and 10 frames at 95 away, so it
        // counted in neither place.
        Assert.Equal(timer, spawn.Timer);
        spawn.transform.position = home;
        // Runs just past the remaining wait: with TimeWait 35 and a timer of 0.2, that is 1740
        // frames plus 3.
        Host.Frames((int)((spawn.TimeWait - timer) / 0.02f) + 3);
        // After the spawn, a TrafficCar must be within 21 units of the spawner's home position.
        Assert.Contains(GameObject.FindGameObjectsWithTag("TrafficCar"), t => Vector3.Distance(t.transform.position, home) < 21);
        // After spawning, TimeWait must fall between 30 and 40 s and the timer must have restarted
        // below 1 s.
        Assert.InRange(spawn.TimeWait, 30f, 40f);
        Assert.True(spawn.Timer < 1);
        Assert.Empty(Host.Errors);
    }
}
