/*
 * Each test starts StartScene, drives it through the StartSceneTests helpers, Program.Run commands
 * and Host.Frames, then asserts on the player's position, the msgtext and GameMsg texts,
 * PlayerStats and the zombies, ending with no logged errors.
 */
using System.Linq;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the zombie quest jobs rest on: locked passes, no shot without ammunition, the last
// shot fires, zombie counts.
public class ARulesTests
{
    static GameObject F(string name) { return Host.FindAny(name); }
    static string Msg { get { return F("msgtext").GetComponent<Text>().text; } }

    [Fact]
    public void ItemLockedPassNeedsItsItem()
    {
        Scenes.Start("StartScene");
        StartSceneTests.Walk("TeleportGate");
        StartSceneTests.Action();
        Assert.Equal("The gate is locked. You need a key.", Msg);
        Assert.Equal(new Vector3(-30f, 1.5f, 30f), F("Player").transform.position);
        // The first Action shows the locked message and leaves the player where the line above
        // checks; a second Action clears the message.
        StartSceneTests.Action();
        Assert.Equal("", Msg);
        StartSceneTests.Walk("item_key");
        StartSceneTests.Action();
        StartSceneTests.Action();
        StartSceneTests.Walk("TeleportGate");
        StartSceneTests.Action();
        Assert.Equal(new Vector3(100f, 1.5f, -100f), F("Player").transform.position);
        // Passing leaves other objects' texts as they were.
        StartSceneTests.Walk("Well");
        StartSceneTests.Action();
        StartSceneTests.Action();
        Assert.Equal("An old well.\nThe water is dark.", Msg);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NoShotWithoutAmmunition()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        PlayerStats.Instance.shots = 0f;
        GameObject zombie = StartSceneTests.Zombie(30f);
        foreach (string fire in new[] { "press FireBtn", "key Mouse0", "key Mouse1" }) Program.Run(fire);
        zombie.transform.position = new Vector3(0f, 1.5f, 10.5f);
        // Even after moving the zombie to (0, 1.5, 10.5) and running 100 frames, shots, the
        // zombie, its animation and GameMsg must all stay unchanged.
        Host.Frames(100);
        Assert.Equal(0f, PlayerStats.Instance.shots);
        Assert.True(zombie.activeSelf);
        Assert.Null(zombie.GetComponent<Animation>().HostLastPlayed);
        Assert.Equal("", F("GameMsg").GetComponent<Text>().text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LastShotFires()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        PlayerStats.Instance.shots = 1f;
        // With accuracyMax at 0, the one remaining shot is expected to take shots to 0 and
        // deactivate the zombie within the same call, before any frame runs.
        PlayerStats.Instance.accuracyMax = 0f;
        GameObject zombie = StartSceneTests.Zombie(30f);
        Program.Run("press FireBtn");
        Assert.Equal(0f, PlayerStats.Instance.shots);
        Assert.False(zombie.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ZombieCounts()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        Assert.Equal(9, Host.SceneObjects.Count(g => g.name == "Zombie(Clone)"));
        StartSceneTests.Walk("ZGenerator");
        Host.Frames(600);
        StartSceneTests.Walk("Well");
        StartSceneTests.Walk("ZGenerator");
        Host.Frames(300);
        // Walking to ZGenerator and back with 900 frames in all neither spawns nor loses zombies:
        // the 9 clones from the first frame stay, all active.
        Assert.Equal(9, StartSceneTests.ActiveZombies());
        Assert.Equal(9, Host.SceneObjects.Count(g => g.name == "Zombie(Clone)"));
        Program.Run("send ZombieGenerator SetActive true");
        Host.Frames(500);
        // Only after the console turns ZombieGenerator on do 500 frames raise the active count
        // from 9 to 12.
        Assert.Equal(12, StartSceneTests.ActiveZombies());
        Assert.Empty(Host.Errors);
    }
}
