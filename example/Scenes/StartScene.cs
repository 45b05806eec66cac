/*
 * Builds the StartScene level in code, placing each object with the name, tag, position and
 * inspector values the game's scripts look for. Local helper functions make the blank sprites,
 * clips, sounds and boxes, and Thing lines the usable objects up at x = -30. The order of the
 * sections matters where one object is wired to another. The sliders call into the brightness, fog
 * and look components made before them, and the key gate finds item_key only after the item loop
 * has created it. Dialogs is reached through reflection and filled field by field.
 */
using System.Collections.Generic;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;

// The zombie quest level. The player stands at the origin looking along +z; the things to use stand
// in a row at x = -30 (walk into one and press the action button), the zombie spawners, LOD objects
// and the garage gate far off, out of the crosshair.
public static partial class Scenes
{
    static void StartScene()
    {
        // A 64 by 64 texture named after the argument, wrapped in a sprite that covers all of it
        // with its pivot in the middle.
        Sprite Spr(string n) { return Sprite.Create(new Texture2D(64, 64) { name = n }, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f)); }
        AnimationClip Clip(string n, float len) { return new AnimationClip { name = n, length = len }; }
        // 22050 samples at 44100 Hz in one channel gives a clip half a second long, not streamed.
        AudioClip Sound(string n) { return AudioClip.Create(n, 22050, 1, 44100, false); }
        BoxCollider Box(GameObject go, Vector3 size, bool trigger) { BoxCollider b = go.AddComponent<BoxCollider>(); b.size = size; b.isTrigger = trigger; return b; }
        // Makes the object through Obj and returns only the new component, so callers reach the
        // object through its gameObject.
        T Add<T>(string name, Transform parent, Vector3 pos = default(Vector3)) where T : Component { return Obj(name, parent, pos).AddComponent<T>(); }
        Text Label(string name, Transform parent, string text = "") { Text t = UI(name, parent).AddComponent<Text>(); t.text = text; return t; }
        // A thing to use: a trigger the player walks into, with a model inside.
        GameObject Thing(string name, float z)
        {
            // Every thing stands on the same line x = -30 at height 1.5; only z differs, so the
            // caller's z picks its place in the row.
            GameObject go = Obj(name, null, new Vector3(-30f, 1.5f, z));
            // A 2 by 2 by 2 trigger box around the position, the volume the player walks into.
            Box(go, new Vector3(2f, 2f, 2f), true);
            Obj("Model", go.transform).AddComponent<MeshRenderer>();
            return go;
        }

        // World
        Box(Obj("Ground"), new Vector3(2000f, 1f, 2000f), false);
        Light sky = Add<Light>("Skylight", null, new Vector3(0f, 100f, 0f));
        sky.intensity = 0.5f;
        Brightness brightness = sky.gameObject.AddComponent<Brightness>();
        sky.gameObject.AddComponent<SkylightBrightness>();
        Camera fogCam = Add<Camera>("FogCamera", null);
        fogCam.backgroundColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        FogControlScript fog = fogCam.gameObject.AddComponent<FogControlScript>();
        fog._fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        // Two terrain objects; the shaded one starts inactive, so the plain one is the one active
        // at start. TerrainShaderScript is given both below.
        GameObject terrain = Obj("Terrain"), terrainShader = Obj("TerrainShader");
        terrainShader.SetActive(false);
        AudioSource pickupSound = Add<AudioSource>("SoundsPickup", null);
        pickupSound.clip = Sound("pickup");
        // Looked up by ScotsPineFall (under this name) but never used.
        Obj("quiController");

        // Player: body turns with the mouse, the camera with the right joystick.
        GameObject player = Obj("Player", null, new Vector3(0f, 1.5f, 0f));
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<Player>();
        player.AddComponent<Gravity>();
        PlayerStats stats = player.AddComponent<PlayerStats>();
        stats.shots = 10f;
        player.AddComponent<AudioSource>();
        player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
        // 0.6 above the player's pivot, so with the player at y = 1.5 the camera starts at y =
        // 2.1.
        GameObject cam = Obj("Main Camera", player.transform, new Vector3(0f, 0.6f, 0f));
        cam.AddComponent<Camera>();
        VBCNController look = cam.AddComponent<VBCNController>();
        // The muzzle renderer sits 0.2 right, 0.2 down and 0.5 ahead of the camera and starts
        // hidden; the same renderer is handed to MouseShoot and RaycastShooting.
        MeshRenderer muzzle = Add<MeshRenderer>("Muzzle", cam.transform, new Vector3(0.2f, -0.2f, 0.5f));
        muzzle.enabled = false;
        player.AddComponent<MouseShoot>().muzzle = muzzle;
        RaycastShooting shooting = player.AddComponent<RaycastShooting>();
        shooting.playerCamera = cam.transform;
        shooting.muzzle = muzzle;
        shooting.gunShot = Sound("gunshot");
        shooting.objectDistance = 100f;
        shooting.textColor1 = Color.white;
        shooting.textColor2 = Color.red;

        // Screen: messages, main layer, windows, journal, fader, dialog panel.
        Transform canvas = UI("Canvas", null).transform;
        canvas.gameObject.AddComponent<Canvas>();
        GameObject top = UI("TopMessage", canvas);
        // Dialogs is internal to the game, so its inspector values are set as Unity's serializer does.
        Component dialogs = top.AddComponent(typeof(Player).Assembly.GetType("Dialogs"));
        // GetField with only a name finds public fields alone, so each name below must be a public
        // field of Dialogs; a name it cannot find gives null and SetValue then throws.
        void Set(string field, object value) { dialogs.GetType().GetField(field).SetValue(dialogs, value); }
        Text msgtext = Label("msgtext", top.transform);
        msgtext.gameObject.SetActive(false);
        // One sprite is shared by Dialogs as actionBtnSprite, by the action button's image and by
        // ActionSpriteChanger as sprite0.
        Sprite actionSprite = Spr("action");
        DialogueFile dialogueFile = ScriptableObject.CreateInstance<DialogueFile>();
        // One dialogue, intro: the old man's opening line (userData "0") has two answers. "A
        // friend." (userData "2") leads on to "Take this map." (userData "image:0") and then "Go
        // now." with empty userData; "Nobody." (userData "1") ends there.
        dialogueFile.xml = "<dialogues><dialogue id=\"intro\"><choice speaker=\"Old man\" text=\"Who goes there?\" userData=\"0\">"
            + "<choice speaker=\"Player\" text=\"A friend.\" userData=\"2\"><choice speaker=\"Old man\" text=\"Take this map.\" userData=\"image:0\">"
            + "<choice speaker=\"Old man\" text=\"Go now.\" userData=\"\"/></choice></choice>"
            + "<choice speaker=\"Player\" text=\"Nobody.\" userData=\"1\"/></choice></dialogue></dialogues>";
        Set("msgtext", msgtext);
        Set("myGUISkin", ScriptableObject.CreateInstance<GUISkin>());
        Set("actionBtnSprite", actionSprite);
        // The images list holds a single 256 by 256 texture named map, at index 0.
        Set("images", new List<Texture2D> { new Texture2D(256, 256) { name = "map" } });
        Set("dialogueFile", dialogueFile);
        GameObject main = UI("CBMainLayer", canvas);
        Label("CrosshairInfo", main.transform);
        Label("GameMsg", main.transform).gameObject.AddComponent<GameMessage>();

        GameObject gui = UI("GUI", canvas);
        GUIWindows windows = gui.AddComponent<GUIWindows>();
        windows.progressText = Label("LoadProgress", gui.transform);
        windows.settingsWindow = UI("SettingsWindow", gui.transform).AddComponent<Canvas>();
        // Only the Canvas is switched off, so the window is hidden while its objects, sliders
        // among them, stay active.
        windows.settingsWindow.enabled = false;
        Transform settings = windows.settingsWindow.transform;
        Slider lightSlider = UI("LightSlider", settings).AddComponent<Slider>();
        // The value is set before any listener is added, so this first change calls none of them.
        lightSlider.value = 0.5f;
        // Each change of the light slider runs three listeners in the order added: brightness, fog
        // colour, then fog density, which alone gets the slider value.
        lightSlider.onValueChanged.AddListener(x => brightness.BrightnessChange());
        lightSlider.onValueChanged.AddListener(x => fog.SetFogColor());
        lightSlider.onValueChanged.AddListener(fog.SetFogDencity);
        Slider stickSlider = UI("JoystickSensitivitySlider", settings).AddComponent<Slider>();
        // maxValue must come first: a slider's value is clamped to its range, and with the default
        // maximum of 1 a value of 50 would become 1.
        stickSlider.maxValue = 200f;
        stickSlider.value = 50f;
        stickSlider.onValueChanged.AddListener(x => look.RotationSpeedChange());
        Toggle shadowToggle = UI("ShadowToggle", settings).AddComponent<Toggle>();
        shadowToggle.onValueChanged.AddListener(x => brightness.ShadowChange());
        GameObject shaderBtn = UI("ShaderBtn", settings);
        TerrainShaderScript shader = shaderBtn.AddComponent<TerrainShaderScript>();
        shader.terrainWithoutShader = terrain;
        shader.terrainWithShader = terrainShader;
        shaderBtn.AddComponent<Button>().onClick.AddListener(shader.Switcher);
        windows.textWindow = UI("TextWindow", gui.transform).AddComponent<Canvas>();
        windows.textWindow.enabled = false;
        // The journal text starts as "Day one." and is the Text the journal page's AddJournalText
        // is given below.
        Text journalText = Label("JournalText", windows.textWindow.transform, "Day one.");

        GameObject journal = UI("JournalHolder", canvas);
        // A 1-second clip, added to the Animation under its own name and also given to
        // JournalAnimation as openClip.
        AnimationClip open = Clip("JournalOpen", 1f);
        journal.AddComponent<Animation>().AddClip(open, open.name);
        journal.AddComponent<JournalAnimation>().openClip = open;
        // Black with alpha 0, so the fader starts fully transparent.
        UI("FaderImage", canvas).AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);

        DialogScript panel = UI("DialogPanel", canvas).AddComponent<DialogScript>();
        panel.message = UI("DialogMessage", panel.transform);
        Label("DialogText", panel.message.transform);
        panel.dialogOption1 = UI("DialogOption1", panel.transform);
        panel.dialogOption2 = UI("DialogOption2", panel.transform);
        panel.dialogOption3 = UI("DialogOption3", panel.transform);
        // The message and all three options start hidden.
        foreach (GameObject o in new[] { panel.message, panel.dialogOption1, panel.dialogOption2, panel.dialogOption3 }) o.SetActive(false);

        // Touch controls: the joysticks and buttons guiController switches and routes.
        Transform touch = UI("TouchControls", null).transform;
        GuiController controller = UI("guiController", touch).AddComponent<GuiController>();
        // The right stick is made first, so only it is kept: rightStick takes the first joystick,
        // and the left one is made but not held.
        CNJoystick rightStick = null;
        foreach (string s in new[] { "RightStickControl", "LeftStickControl" })
        {
            GameObject stick = UI(s, touch);
            stick.AddComponent<Canvas>();
            CNJoystick j = stick.AddComponent<CNJoystick>();
            if (rightStick == null) rightStick = j;
        }
        look.RotateJoystick = rightStick;
        UI("SettingsBtn", touch).AddComponent<Button>().onClick.AddListener(controller.isSettingsButton);
        GameObject journalBtn = UI("JournalBtn", touch);
        journalBtn.AddComponent<Image>().sprite = Spr("journal");
        journalBtn.AddComponent<Button>().onClick.AddListener(controller.isJournalButton);
        UI("FireBtn", touch).AddComponent<Button>().onClick.AddListener(controller.isFireButton);
        GameObject actionBtn = UI("ActionBtn", touch);
        actionBtn.AddComponent<Image>().sprite = actionSprite;
        actionBtn.AddComponent<ActionSpriteChanger>().sprite0 = actionSprite;
        actionBtn.AddComponent<Button>().onClick.AddListener(controller.isActionButton);
        // The same controls under CNControl's names.
        UI("CNControl", touch).AddComponent<CNControl>();
        // These six are bare UI objects under the names CNControl uses, with no components of
        // their own.
        foreach (string s in new[] { "RCNJoystick", "LCNJoystick", "CNBtnSettings", "CNBtnJournal", "CNBtnFire", "CNBtnAction" }) UI(s, touch);

        // Things to use with the action button.
        foreach (string s in new[] { "item_ammo", "item_key", "item_axe" })
        {
            // The three items take z = -10, -20 and -30, ahead of the other things, which run from
            // 10 to 70 in steps of 10.
            GameObject item = Thing(s, s == "item_ammo" ? -10f : s == "item_key" ? -20f : -30f);
            item.AddComponent<TakeObject>().infoString = "Info/Pickup";
            // Only item_ammo goes on to get IncPlayerStats, adding 25 health and 10 shots; the key
            // and the axe carry only TakeObject.
            if (s != "item_ammo") continue;
            IncPlayerStats inc = item.AddComponent<IncPlayerStats>();
            inc.addHealth = 25f;
            inc.addShots = 10f;
        }
        Thing("Well", 10f).AddComponent<ObjectInformation>().infoString = "Info/Well";
        PlayerMove free = Thing("TeleportFree", 20f).AddComponent<PlayerMove>();
        // The free teleport's target is at (100, 1.5, 100); the gate's below is at (100, 1.5,
        // -100).
        free.reference = Obj("TeleportFreeTarget", null, new Vector3(100f, 1.5f, 100f));
        free.gameObject.AddComponent<AudioSource>().clip = Sound("teleport");
        PlayerMove gate = Thing("TeleportGate", 30f).AddComponent<PlayerMove>();
        gate.reference = Obj("TeleportGateTarget", null, new Vector3(100f, 1.5f, -100f));
        gate.needItemToPass = true;
        // This finds the key object made in the item loop above, so it must come after that loop.
        gate.itemToPass = Host.FindAny("item_key");
        gate.infoString = "Info/NeedKey";
        GameObject tree = Obj("ScotsPine", null, new Vector3(-30f, 1.5f, 40f));
        // The pine has two boxes: a solid 1 by 10 by 1 trunk and a 3 by 3 by 3 trigger around it.
        Box(tree, new Vector3(1f, 10f, 1f), false);
        Box(tree, new Vector3(3f, 3f, 3f), true);
        AnimationClip fall = Clip("TreeFall", 2f);
        tree.AddComponent<Animation>().AddClip(fall, fall.name);
        ScotsPineFall pine = tree.AddComponent<ScotsPineFall>();
        pine.fallDown = fall;
        // The item is named as a string, which matches the name of the axe object made in the item
        // loop.
        pine.itemsToPass = new List<string> { "item_axe" };
        pine.infoString = "Info/TreeFalls";
        AddNote note = Thing("Note", 50f).AddComponent<AddNote>();
        // The reference is the same string as the Well's infoString, and the page's below is the
        // gate's, "Info/NeedKey".
        note.reference = "Info/Well";
        note.sprite0 = Spr("journal_new");
        GameObject page = Thing("JournalPage", 60f);
        AddNote pageNote = page.AddComponent<AddNote>();
        pageNote.reference = "Info/NeedKey";
        pageNote.toJournal = true;
        pageNote.sprite0 = note.sprite0;
        AddJournalText pageText = page.AddComponent<AddJournalText>();
        pageText.txt = journalText;
        pageText.journalBlock = "The gate needs a key.";
        IncStats bonus = Thing("StatsBonus", 70f).AddComponent<IncStats>();
        bonus.addHealth = 10;
        bonus.addShots = 5;
        bonus.addExp = 2;

        // Zombies: the prefab, a wave generator the player walks into, and one started on demand.
        GameObject zombie = Host.Prefab("Zombie");
        zombie.tag = "Zombie";
        Box(zombie, new Vector3(1f, 2f, 1f), false);
        AnimationClip hit = Clip("ZombieHit", 0.5f);
        zombie.AddComponent<Animation>().AddClip(hit, hit.name);
        zombie.AddComponent<Zombie>().hit = hit;
        // The wave generator stands 400 behind the player along -z, a 10 by 4 by 10 trigger.
        GameObject waves = Obj("ZGenerator", null, new Vector3(0f, 1.5f, -400f));
        Box(waves, new Vector3(10f, 4f, 10f), true);
        ZGenerator zgen = waves.AddComponent<ZGenerator>();
        zgen._gameObject = zombie;
        zgen.delay = 5f;
        // The on-demand generator stands 400 along +x, with rise radius 20, walk radius 10, a
        // delay of 2 and a limit of 3.
        ZombieGenerator zombies = Add<ZombieGenerator>("ZombieGenerator", null, new Vector3(400f, 1.5f, 0f));
        zombies._gameObject = zombie;
        zombies.riseRadius = 20f;
        zombies.walkRadius = 10f;
        zombies.delay = 2f;
        zombies.limit = 3;

        // LOD: a mesh shown only while something is inside the trigger box LOD adds.
        foreach (float z in new[] { 0f, 100f })
        {
            // z = 0 gives LODHouse1 and z = 100 gives LODHouse2, both at x = -300; the renderer
            // starts off.
            GameObject lod = Obj("LODHouse" + (z == 0f ? 1 : 2), null, new Vector3(-300f, 1.5f, z));
            lod.AddComponent<MeshRenderer>().enabled = false;
            lod.AddComponent<LOD>();
        }
        // The gate's 4 by 4 by 4 trigger box is made first, and GarageGateTrigger is added to the
        // object of the box that Box returns.
        Box(Obj("GarageGate", null, new Vector3(300f, 1.5f, 300f)), new Vector3(4f, 4f, 4f), true).gameObject.AddComponent<GarageGateTrigger>();

        // Prefabs loaded at start through Resources.Load.
        Loader loader = Add<Loader>("Loader", null);
        loader.objectsToLoad = new[] { Host.Prefab("Barrel"), Host.Prefab("Crate") };
        foreach (GameObject p in loader.objectsToLoad)
        {
            // Both prefabs are placed at (50, 1.5, -50) and registered with Host under their own
            // names.
            p.transform.position = new Vector3(50f, 1.5f, -50f);
            Host.RegisterPrefab(p.name, p);
        }
    }
}
