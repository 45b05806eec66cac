/*
 * Plays StartScene through EngineHost as a player would and checks the scene state that results.
 * Every test but the last restarts the scene with Scenes.Start, moves the player or sends command
 * strings through Program.Run, advances time with Host.Frames, and then asserts on object
 * activity, UI text and PlayerStats. Most tests end by asserting that Host.Errors stayed empty.
 * The small static helpers find objects by name through Host.FindAny, so each test addresses scene
 * objects only by their scene names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The zombie quest jobs A01-A25 (A11 is in A11Tests), played in StartScene as the player would.
public class StartSceneTests
{
    /// <summary>
    /// Every helper below goes through this name lookup, so renaming an object in the scene changes
    /// what these tests reach.
    /// </summary>
    static GameObject F(string name) { return Host.FindAny(name); }
    /// <summary>
    /// Reads PlayerStats.Instance on each access instead of caching it, so after Scenes.Start each
    /// test sees the instance current at that moment.
    /// </summary>
    static PlayerStats Stats { get { return PlayerStats.Instance; } }
    static string Text(string name) { return F(name).GetComponent<Text>().text; }
    /// <summary>
    /// activeSelf is the object's own flag, so a child of an inactive parent still counts as on
    /// here.
    /// </summary>
    static bool On(string name) { return F(name).activeSelf; }
    static Transform Player { get { return F("Player").transform; } }

    // Walks the player into a thing's trigger.
    internal static void Walk(string name) { Player.position = F(name).transform.position; Host.Frames(1); }
    /// <summary>
    /// Goes through the same command route as the string-driven tests and acts on whatever trigger
    /// Walk last placed the player in.
    /// </summary>
    internal static void Action() { Program.Run("press ActionBtn"); }
    internal static GameObject Zombie(float z)
    {
        // Takes whichever clone the name lookup returns and puts it straight ahead at the given z,
        // at height 1.5, the player height that A22 and A23 expect.
        GameObject zombie = F("Zombie(Clone)");
        zombie.transform.position = new Vector3(0f, 1.5f, z);
        zombie.SetActive(true);
        return zombie;
    }
    /// <summary>
    /// Compares within 0.01 because angles read back from a rotation carry float rounding, and it
    /// reports the actual vector on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString()); }
    // Runs frames on a thread of their own and tells whether they end within 5 s, not hang.
    static bool Ends(ThreadStart frames) { Thread t = new Thread(frames) { IsBackground = true }; t.Start(); return t.Join(5000); }
    /// <summary>
    /// Counts only active clones, so clones that were shot down or never raised are left out.
    /// </summary>
    internal static int ActiveZombies() { return Host.SceneObjects.Count(g => g.name == "Zombie(Clone)" && g.activeSelf); }

    [Fact]
    public void A01_PickUpItem()
    {
        Scenes.Start("StartScene");
        Walk("item_ammo");
        Action();
        Assert.Equal("You found something useful.", Text("msgtext"));
        Assert.True(F("SoundsPickup").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { "item_ammo" }, Stats.items);
        // Worked numbers: 125 after "+25" means 100 health at start, and 20 after "+10" means 10
        // shots at start.
        Assert.Equal(125f, Stats.health);
        Assert.Equal(20f, Stats.shots);
        Assert.Equal("Health: +25 Shots: +10 ", Text("GameMsg"));
        // The Model child is hidden and the collider is off, so the pickup can't fire again, while
        // the object itself stays in the scene.
        Assert.False(F("item_ammo").transform.Find("Model").gameObject.activeSelf);
        Assert.False(F("item_ammo").GetComponent<Collider>().enabled);
        Assert.False(On("SettingsBtn"));
        // 351 frames outlast the message timer: the text is cleared and the buttons hidden during
        // the message come back.
        Host.Frames(351);
        Assert.False(On("msgtext"));
        Assert.Equal("", Text("msgtext"));
        Assert.True(On("SettingsBtn") && On("JournalBtn") && On("FireBtn"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A02_ReadObjectInformation()
    {
        Scenes.Start("StartScene");
        Walk("Well");
        Action();
        Assert.Equal("An old well.\nThe water is dark.", Text("msgtext"));
        Assert.True(On("msgtext"));
        // The same button closes an open information message.
        Action();
        Assert.Equal("", Text("msgtext"));
        Assert.False(On("msgtext"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A03_PassTeleport()
    {
        Scenes.Start("StartScene");
        Walk("TeleportFree");
        Action();
        Assert.Equal(new Vector3(100f, 1.5f, 100f), Player.position);
        Assert.True(F("TeleportFree").GetComponent<AudioSource>().isPlaying);
        // The checks fit a fade of about 0.01 alpha per frame: 1 at the jump, 0.4 to 0.6 after 50
        // frames, under 0.1 after 110.
        Assert.Equal(1f, F("FaderImage").GetComponent<Image>().color.a);
        Host.Frames(50);
        float a = F("FaderImage").GetComponent<Image>().color.a;
        Assert.True(a > 0.4f && a < 0.6f);
        Host.Frames(60);
        Assert.True(F("FaderImage").GetComponent<Image>().color.a < 0.1f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A04_FellTree()
    {
        Scenes.Start("StartScene");
        // Tried first without the axe: the tree stands, and its timer lets a later try run in full.
        Walk("ScotsPine");
        Action();
        Host.Frames(351);
        Assert.Null(F("ScotsPine").GetComponent<Animation>().HostLastPlayed);
        Walk("item_axe");
        Action();
        Action();
        Walk("ScotsPine");
        Action();
        Assert.Equal("TreeFall", F("ScotsPine").GetComponent<Animation>().HostLastPlayed);
        Assert.False(F("ScotsPine").GetComponent<Collider>().enabled);
        Assert.Equal("The tree falls and clears the road.", Text("msgtext"));
        Assert.False(On("SettingsBtn"));
        Host.Frames(351);
        Assert.Equal("", Text("msgtext"));
        // The end of the message also re-enables the right stick canvas along with the buttons.
        Assert.True(On("SettingsBtn") && On("JournalBtn") && F("RightStickControl").GetComponent<Canvas>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A05_AddNoteAndJournalEntry()
    {
        Scenes.Start("StartScene");
        Walk("Note");
        // Four uses of the same note still store it once, so repeated notes are not added twice.
        for (int i = 0; i < 4; i++) Action();
        Assert.Equal(new[] { "An old well.\nThe water is dark." }, Stats.notes);
        // The journal button sprite changes to mark that something new is in the journal.
        Assert.Equal("journal_new", F("JournalBtn").GetComponent<Image>().sprite.name);
        Walk("JournalPage");
        Action();
        Assert.Equal(new[] { "The gate is locked. You need a key." }, Stats.journal);
        // After the first use, the shown text is the intro, one separator and the entry.
        Assert.Equal("Day one.\n * * * \nThe gate needs a key.", Text("JournalText"));
        for (int i = 0; i < 3; i++) Action();
        Assert.Single(Stats.journal);
        // The journal block itself is appended on every use.
        Assert.Equal(2, Text("JournalText").Split("* * *").Length - 1);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A06_TakeStatBonus()
    {
        Scenes.Start("StartScene");
        Walk("StatsBonus");
        Action();
        Assert.Equal(110f, Stats.health);
        Assert.Equal(15f, Stats.shots);
        Assert.Equal(2f, Stats.exp);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A07_ShootByHand()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        float shots = Stats.shots;
        List<bool> hits = new List<bool>();
        foreach (string fire in new[] { "press FireBtn", "key Mouse0", "key Mouse1", "press FireBtn", "key Mouse0" })
        {
            GameObject zombie = Zombie(30f);
            // Set out of range first, so the range check below proves that each shot wrote a fresh
            // value.
            Stats.currentaC = -1f;
            Program.Run(fire);
            // Each input, whether the button, left mouse or right mouse, costs exactly one shot.
            Assert.Equal(--shots, Stats.shots);
            Assert.InRange(Stats.currentaC, 0f, 10f);
            // A value of 5 or more downs the zombie with one shot, and below 5 it stays up.
            Assert.Equal(Stats.currentaC < 5f, zombie.activeSelf);
            hits.Add(!zombie.activeSelf);
        }
        // Across the five shots both outcomes must occur.
        Assert.Contains(true, hits);
        Assert.Contains(false, hits);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A08_AutoFireAtZombie()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        GameObject zombie = Zombie(10.5f);
        Host.Frames(1);
        // A zombie 10.5 ahead shows "10" in red, and the same frame fires on its own: shots drop
        // from 10 to 9 and the hit animation plays without a kill.
        Assert.Equal("10", Text("CrosshairInfo"));
        Assert.Equal(Color.red, F("CrosshairInfo").GetComponent<Text>().color);
        Assert.Equal(9f, Stats.shots);
        Assert.True(zombie.activeSelf);
        Assert.Equal("ZombieHit", zombie.GetComponent<Animation>().HostLastPlayed);
        Assert.Equal(Stats.currentaC.ToString(), Text("GameMsg"));
        // The muzzle mesh shows for one frame only.
        Assert.True(F("Muzzle").GetComponent<MeshRenderer>().enabled);
        Host.Frames(1);
        Assert.False(F("Muzzle").GetComponent<MeshRenderer>().enabled);
        while (zombie.activeSelf && Stats.shots > 0) Host.Frames(1);
        Assert.False(zombie.activeSelf);
        Assert.Equal("Headshot. +1exp", Text("GameMsg"));
        Assert.Equal(1f, Stats.exp);
        Assert.Equal(1, Stats.killed);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A09_TalkThroughDialogue()
    {
        Scenes.Start("StartScene");
        Program.Run("send TopMessage DrawDialogOn intro");
        Host.Frames(1);
        Assert.Equal(new[] { "label:Who goes there?", "button:Nobody.", "button:A friend." }, Host.Drawn);
        // The main control layer and the action button stay hidden while a dialogue is up.
        Assert.False(On("CBMainLayer"));
        Assert.False(On("ActionBtn"));
        Program.Run("click A friend.");
        Host.Frames(1);
        // The chosen answer is echoed as the next label, with a " >" button to go on.
        Assert.Equal(new[] { "label:A friend.", "button: >" }, Host.Drawn);
        Host.Click(" >");
        Host.Frames(1);
        Host.Frames(1);
        Assert.Equal(new[] { "label:Take this map.", "button: >", "texture:map" }, Host.Drawn);
        Host.Click(" >");
        Host.Frames(2);
        // The last page is a bare label, the controls return, and time runs at normal speed.
        Assert.Equal(new[] { "label:Go now." }, Host.Drawn);
        Assert.True(On("CBMainLayer") && On("ActionBtn") && On("SettingsBtn"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A10_DialogPanel()
    {
        Scenes.Start("StartScene");
        Program.Run("send DialogPanel DialogOn");
        Assert.True(On("DialogMessage") && On("DialogOption1") && On("DialogOption2") && On("DialogOption3"));
        Program.Run("send DialogPanel SendPhrase Who are you?");
        Assert.Equal("Who are you?", Text("DialogText"));
        Program.Run("send DialogPanel DialogOff");
        Assert.True(On("DialogMessage"));
        // DialogOff hides the three options but leaves the message line showing.
        Assert.False(On("DialogOption1") || On("DialogOption2") || On("DialogOption3"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A12_SettingsJournalAndTextWindows()
    {
        Scenes.Start("StartScene");
        Canvas settings = F("SettingsWindow").GetComponent<Canvas>(), text = F("TextWindow").GetComponent<Canvas>();
        // The same button opens and closes the settings window.
        Program.Run("press SettingsBtn");
        Assert.True(settings.enabled);
        Program.Run("press SettingsBtn");
        Assert.False(settings.enabled);
        Program.Run("press JournalBtn");
        Assert.Equal("JournalOpen", F("JournalHolder").GetComponent<Animation>().HostLastPlayed);
        // The text window appears between 45 and 55 frames after the journal animation starts.
        Host.Frames(45);
        Assert.False(text.enabled);
        Host.Frames(10);
        Assert.True(text.enabled);
        Program.Run("key Escape");
        Assert.False(text.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A13_BrightnessAndShadows()
    {
        Scenes.Start("StartScene");
        Light sky = F("Skylight").GetComponent<Light>();
        F("LightSlider").GetComponent<Slider>().value = 0.8f;
        // Setting the slider value is enough: no frame runs before the check, so the light follows
        // at once.
        Assert.Equal(0.8f, sky.intensity);
        F("ShadowToggle").GetComponent<Toggle>().isOn = true;
        // The toggle maps on to hard shadows and off to none.
        Assert.Equal(LightShadows.Hard, sky.shadows);
        F("ShadowToggle").GetComponent<Toggle>().isOn = false;
        Assert.Equal(LightShadows.None, sky.shadows);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A14_FogFollowsLightSlider()
    {
        Scenes.Start("StartScene");
        Slider slider = F("LightSlider").GetComponent<Slider>();
        Assert.Equal(0.03f, RenderSettings.fogDensity);
        slider.value = 0.8f;
        Assert.Equal(0.6f, F("FogCamera").GetComponent<Camera>().backgroundColor.r, 3);
        Assert.Equal(0.6f, RenderSettings.fogColor.g, 3);
        // Fog density follows the slider value directly, starting from 0.03 before any change.
        Assert.Equal(0.8f, RenderSettings.fogDensity);
        slider.value = 0.2f;
        Assert.Equal(0.5f, RenderSettings.fogColor.b, 3);
        Assert.Equal(0.2f, RenderSettings.fogDensity);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A15_SwitchTerrainShader()
    {
        Scenes.Start("StartScene");
        Program.Run("press ShaderBtn");
        // The button swaps which of the two terrain objects is active.
        Assert.True(!On("Terrain") && On("TerrainShader"));
        Program.Run("press ShaderBtn");
        Assert.True(On("Terrain") && !On("TerrainShader"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A16_LookAround()
    {
        Scenes.Start("StartScene");
        MouseLook look = Player.GetComponent<MouseLook>();
        Transform cam = F("Main Camera").transform;
        Host.SetAxis("Mouse X", 1f);
        Host.SetAxis("Mouse Y", 1f);
        Host.Frames(2);
        // Worked numbers: yaw gains 15 degrees per frame at axis 1 (30 after 2 frames), and pitch
        // stays 0 in this mode.
        Near(new Vector3(0f, 30f, 0f), Player.localEulerAngles);
        look.axes = MouseLook.RotationAxes.MouseY;
        Host.Frames(1);
        // In MouseY mode only pitch moves: one frame takes it to -15, shown as 345.
        Near(new Vector3(345f, 30f, 0f), Player.localEulerAngles);
        look.axes = MouseLook.RotationAxes.MouseXAndY;
        Host.Frames(10);
        // Ten more frames give yaw 30+150=180, but pitch stops at -60 (300) instead of reaching
        // -165.
        Near(new Vector3(300f, 180f, 0f), Player.localEulerAngles);
        // The mouse axes are zeroed so that only the stick turns the camera from here on.
        Host.SetAxis("Mouse X", 0f);
        Host.SetAxis("Mouse Y", 0f);
        CNJoystick stick = F("RightStickControl").GetComponent<CNJoystick>();
        stick.Drag(new Vector2(100f, 0f));
        Host.Frames(10);
        Assert.Equal(10f, cam.localEulerAngles.y, 3);
        F("JoystickSensitivitySlider").GetComponent<Slider>().value = 100f;
        stick.Drag(new Vector2(0f, 50f));
        Host.Frames(10);
        // With sensitivity 100, an upward drag of 50 for 10 frames pitches the camera to -10,
        // shown as 350.
        Assert.Equal(350f, cam.localEulerAngles.x, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A17_TouchControlSets()
    {
        Scenes.Start("StartScene");
        foreach (string[] set in new[] { new[] { "guiController", "RightStickControl", "SettingsBtn", "JournalBtn", "FireBtn", "ActionBtn" },
            new[] { "CNControl", "RCNJoystick", "CNBtnSettings", "CNBtnJournal", "CNBtnFire", "CNBtnAction" } })
        {
            // Both control sets, the default one and the CN one, must answer the same six messages
            // in the same way.
            Program.Run("send " + set[0] + " Deactivate3");
            Assert.False(On(set[2]) || On(set[3]) || On(set[4]) || On(set[5]));
            Program.Run("send " + set[0] + " Activate3");
            Assert.True(On(set[1]) && On(set[2]) && On(set[3]) && On(set[4]) && On(set[5]));
            Program.Run("send " + set[0] + " Deactivate1");
            // Mode 1 hides settings and journal but keeps fire.
            Assert.False(On(set[2]) || On(set[3]));
            Assert.True(On(set[4]));
            Program.Run("send " + set[0] + " Activate1");
            Program.Run("send " + set[0] + " Deactivate2");
            // Mode 2 hides the right stick and settings.
            Assert.False(On(set[1]) || On(set[2]));
            Program.Run("send " + set[0] + " Activate2");
            Assert.True(On(set[2]) && On(set[3]));
        }
        Program.Run("send guiController Deactivate3");
        // Mode 3 on the default set also disables the left stick canvas.
        Assert.False(F("LeftStickControl").GetComponent<Canvas>().enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A18_ZombieWavesWhenPlayerWalksIn()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        Walk("ZGenerator");
        Host.Frames(20);
        // Twenty frames after the player walks in, three zombies rise, each more than 50 from the
        // generator.
        Assert.Equal(3, ActiveZombies());
        Assert.All(Host.SceneObjects.Where(g => g.name == "Zombie(Clone)" && g.activeSelf),
            z => Assert.True(Vector3.Distance(z.transform.position, F("ZGenerator").transform.position) > 50f));
        Host.Frames(255);
        // Every further 255 frames add a wave of three.
        Assert.Equal(6, ActiveZombies());
        Host.Frames(255);
        Assert.Equal(9, ActiveZombies());
        Assert.Empty(Host.Errors);
        // With no point outside innerRadius it tries again each frame while the game runs on.
        Scenes.Start("StartScene");
        F("ZGenerator").GetComponent<ZGenerator>().innerRadius = 1000f;
        // Runs on a timed thread so that a spin fails the test instead of hanging it.
        Assert.True(Ends(() => { Walk("ZGenerator"); Host.Frames(5); }));
        Assert.Equal(0, ActiveZombies());
    }

    [Fact]
    public void A19_ZombieGeneratorOnDemand()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        Program.Run("send ZombieGenerator SetActive true");
        // Turning it on raises one zombie at once and a second after 105 frames.
        Assert.Equal(1, ActiveZombies());
        Host.Frames(105);
        Assert.Equal(2, ActiveZombies());
        Program.Run("send ZombieGenerator SetActive false");
        // Once it is switched off, no zombie rises even over 500 frames.
        Host.Frames(500);
        Assert.Equal(2, ActiveZombies());
        // With no spread every point after the first repeats the last one: no more enemies, and
        // the game runs on.
        F("ZombieGenerator").GetComponent<ZombieGenerator>().riseRadius = 0f;
        Assert.True(Ends(() => { Program.Run("send ZombieGenerator SetActive true"); Host.Frames(110); }));
        // Only one zombie is added this time, for three in all.
        Assert.Equal(3, ActiveZombies());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A20_LoadPrefabsWithProgress()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        // Two prefabs load one per frame, so progress reads 50% after the first and 100% after the
        // second.
        Assert.Equal("50%", Text("LoadProgress"));
        Assert.NotNull(F("Barrel(Clone)"));
        Host.Frames(1);
        Assert.Equal("100%", Text("LoadProgress"));
        Assert.NotNull(F("Crate(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A21_LodShowsMeshWhileInside()
    {
        Scenes.Start("StartScene");
        MeshRenderer mesh = F("LODHouse1").GetComponent<MeshRenderer>();
        Walk("LODHouse1");
        Assert.True(mesh.enabled);
        Walk("LODHouse2");
        // The mesh shows only while the player is inside its trigger.
        Assert.False(mesh.enabled);
        Assert.True(F("LODHouse2").GetComponent<MeshRenderer>().enabled);
        // Walking in adds no extra collider.
        Assert.Single(F("LODHouse1").GetComponents<BoxCollider>());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A22_GarageGateReturnsToStartScene()
    {
        Scenes.Start("StartScene");
        Stats.shots = 0f;
        Walk("GarageGate");
        // The gate reloads StartScene, puts the player back at the start point and resets shots
        // from 0 to 10.
        Assert.Equal("StartScene", Application.loadedLevelName);
        Assert.Equal(new Vector3(0f, 1.5f, 0f), Player.position);
        Assert.Equal(10f, Stats.shots);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A23_PlayerStaysOnGround()
    {
        Scenes.Start("StartScene");
        Player.position = new Vector3(5f, 10f, 5f);
        Host.Frames(100);
        // Dropped from height 10, the player settles at 1.5 within 100 frames, with x and z
        // unchanged.
        Assert.Equal(new Vector3(5f, 1.5f, 5f), Player.position);
        Program.Run("send Player DamageAnimation");
        Assert.Contains("player damage", Host.Log);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A24_ActionButtonIcon()
    {
        Scenes.Start("StartScene");
        Host.Frames(1);
        ActionSpriteChanger changer = F("ActionBtn").GetComponent<ActionSpriteChanger>();
        changer.ActionOn(Sprite.Create(new Texture2D(64, 64) { name = "take" }, new Rect(0, 0, 64, 64), Vector2.zero));
        // ActionOn puts the given sprite on the button.
        Assert.Equal("take", F("ActionBtn").GetComponent<Image>().sprite.name);
        Walk("item_key");
        Action();
        // Using the key puts the plain action icon back.
        Assert.Equal("action", F("ActionBtn").GetComponent<Image>().sprite.name);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void A25_ItemsSortByShownName()
    {
        List<tItem> items = new List<tItem> { new tItem("item_key", "Key"), new tItem("item_axe", "Axe"), new tItem("item_ammo", "Bullets") };
        // Sorting by id would give Bullets, Axe, Key, while the expected order follows the shown
        // names. No scene is needed for this test.
        items.Sort();
        Assert.Equal(new[] { "Axe", "Bullets", "Key" }, items.Select(i => i.gameName));
    }
}
