/*
 * Builds the garage scene in code: a showroom, a spawn point and a camera whose GarageCam receives
 * the car prefabs and every panel, text, bar, list and control the menus need. Small local helpers
 * make texts, buttons, panels, option lists and sliders; browse and shop give the tuning and part
 * menus a shared button set. Every button, slider and input field forwards to a GarageCam method,
 * so this code fixes names, hierarchy, starting visibility and which method each control calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // The garage (scene 0), the game's main menu: the camera named "Garage" carries GarageCam, which
    // runs every menu on the canvas, holds the car in the showroom at the Spawn point and frames it.
    // The Appodeal object shows the free cash ad; Music plays the songs.
    static void Garage()
    {
        GameObject showroom = Obj("Showroom");
        GameObject spawn = Obj("Spawn", null, new Vector3(0f, 0f, -3f));
        GameObject cam = Obj("Garage", null, new Vector3(-1.5f, 1f, 0f));
        // The MainCamera tag lets Camera.main find this camera.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        GarageCam g = cam.AddComponent<GarageCam>();
        g.Garage = showroom;
        g.Spawn = spawn;
        g.Cars = Cars();
        // The chained assignment gives all four strings the same empty value.
        g.NickName = g.RoomType = g.EnginePartType = g.code = "";
        g.url = "http://news.example/news.txt";
        // The click sound sits on a child of the camera; 4410 samples at 44100 Hz make a 0.1 s
        // mono clip.
        g.Click = Obj("Click", cam.transform).AddComponent<AudioSource>();
        g.Click.clip = AudioClip.Create("click", 4410, 1, 44100, false);

        Transform ui = Obj("Canvas").AddComponent<Canvas>().transform;
        Func<string, Transform, string, Text> text = (name, parent, value) =>
        {
            Text t = UI(name, parent).AddComponent<Text>();
            t.text = value;
            return t;
        };
        // Each callback is wrapped in a lambda because onClick takes a UnityAction, not a
        // System.Action.
        Func<string, Transform, Action, Button> button = (name, parent, call) =>
        {
            Button b = UI(name, parent).AddComponent<Button>();
            b.onClick.AddListener(() => call());
            return b;
        };
        // Panels hang straight under the canvas; only the loading screen is made active, and every
        // other panel starts hidden.
        Func<string, bool, GameObject> panel = (name, active) =>
        {
            GameObject p = UI(name, ui);
            p.SetActive(active);
            return p;
        };
        // A list of shown options, one active at a time; the first starts active.
        Func<Transform, string[], GameObject[]> list = (parent, names) =>
        {
            GameObject[] items = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                items[i] = UI(names[i], parent);
                items[i].SetActive(i == 0);
            }
            return items;
        };
        // Arrows and selection of the tuning menus.
        Action<Transform, Action> browse = (parent, select) =>
        {
            button("Next", parent, g.NextPart);
            button("Prev", parent, g.PrevPart);
            button("Select", parent, select);
            button("Back", parent, g.Back);
        };
        // A part shop: price, BUY/INSTALL button and back to stock.
        Action<GameObject> shop = p =>
        {
            text("Price", p.transform, "0$");
            text("Text", button("Buy", p.transform, g.BuyParts).transform, "BUY");
            button("Stock", p.transform, g.SetStock);
            button("Next", p.transform, g.NextPart);
            button("Prev", p.transform, g.PrevPart);
            button("Back", p.transform, g.Back);
        };

        g.LoadingScreen = panel("LoadingScreen", true);
        g.Bank = text("Bank", ui, "BANK: 0$");
        g.StateText = text("State", ui, "");
        Transform stats = UI("Stats", ui).transform;
        // The casts need these UI objects to carry a RectTransform; a plain Transform would throw
        // here.
        g.PowerBar = (RectTransform)UI("PowerBar", stats).transform;
        g.AccBar = (RectTransform)UI("AccBar", stats).transform;
        g.HandlingBar = (RectTransform)UI("HandlingBar", stats).transform;

        // The free cash button is hidden at start.
        g.FreeCashButton = (RectTransform)button("FreeCash", ui, g.ShowFullAd).transform;
        g.FreeCashButton.gameObject.SetActive(false);

        g.MenuTab = panel("Menu", false);
        Transform m = g.MenuTab.transform;
        button("CarShop", m, g.EnterCarShop);
        button("FreeRide", m, g.GoFreeRide);
        button("DriftMode", m, g.GoDrift);
        button("JapanMode", m, g.GoJapan);
        button("OnlineMode", m, g.SetLanGame);
        button("Settings", m, g.GoSettings);
        button("ShowNews", m, g.ShowNews);
        // A lambda passes the address to GoURL, since onClick listeners take no argument.
        button("MoreGames", m, () => g.GoURL("https://play.google.com/store/apps/dev?id=YOUR_DEV_ID"));
        button("DevMode", m, g.OpenDevMode);
        button("Exit", m, g.ExitGame);

        g.CarShopMenu = panel("CarShopMenu", false);
        Transform s = g.CarShopMenu.transform;
        text("CarName", s, "");
        text("Price", s, "0$");
        text("Text", button("Buy", s, g.BuyCar).transform, "BUY");
        button("Tune", s, g.GoTuning);
        button("Suspension", s, g.GoSuspensionTune);
        button("NextCar", s, g.NextCar);
        button("PrevCar", s, g.PrevCar);
        button("Back", s, g.Back);

        g.TuningMenu = panel("TuningMenu", false);
        // Indices follow the name order, so Types[1] is EngineType.
        g.Types = list(g.TuningMenu.transform, new[] { "BodyType", "EngineType", "PaintType", "RimsType" });
        browse(g.TuningMenu.transform, g.SelectTuningType);

        g.TuningBodyMenu = panel("TuningBodyMenu", false);
        g.BodyTypes = list(g.TuningBodyMenu.transform, new[] { "FrontBumpers", "RearBumpers", "SideSkirts", "Wings" });
        browse(g.TuningBodyMenu.transform, g.ChooseParts);

        g.TuningEngineMenu = panel("TuningEngineMenu", false);
        g.EngineTypes = list(g.TuningEngineMenu.transform, new[] { "Block", "Exhaust", "ECU", "Turbo", "Tires", "NOS" });
        browse(g.TuningEngineMenu.transform, g.SelectEngineType);

        g.TuningPaintMenu = panel("TuningPaintMenu", false);
        g.PaintTypes = list(g.TuningPaintMenu.transform, new[] { "BodyPaint", "RimsPaint", "NeonPaint" });
        browse(g.TuningPaintMenu.transform, g.SetPaint);

        g.BodyKitMenu = panel("BodyKitMenu", false);
        // The part list is added after the shop controls, as further children of the same panel.
        shop(g.BodyKitMenu);
        g.BodyKitList = list(g.BodyKitMenu.transform, new[] { "Kit1", "Kit2" });

        g.WingsMenu = panel("WingsMenu", false);
        shop(g.WingsMenu);
        g.WingsList = list(g.WingsMenu.transform, new[] { "Wing1", "Wing2" });

        g.EngineStagesMenu = panel("EngineStagesMenu", false);
        shop(g.EngineStagesMenu);
        g.EngineStagesList = list(g.EngineStagesMenu.transform, new[] { "Stage1", "Stage2", "Stage3" });

        // Built without shop: the buying button is named Select, calls BuyParts and shows BUY, and
        // there is no Stock button.
        g.RimsMenu = panel("RimsMenu", false);
        Transform r = g.RimsMenu.transform;
        text("Price", r, "0$");
        text("Text", button("Select", r, g.BuyParts).transform, "BUY");
        button("Next", r, g.NextPart);
        button("Prev", r, g.PrevPart);
        button("Back", r, g.Back);
        g.RimsList = list(r, new[] { "Rim0", "Rim1", "Rim2" });

        g.ColorsBox = panel("ColorsBox", false);
        // Index order gives the swatch order: 0 red, 1 blue, 2 green, 3 yellow, 4 white, 5 black.
        Color[] colors = { Color.red, new Color(0f, 0f, 1f), new Color(0f, 1f, 0f), new Color(1f, 1f, 0f), Color.white, Color.black };
        g.Colors = new Image[colors.Length];
        for (int i = 0; i < colors.Length; i++)
        {
            // id is copied on each pass because the for variable is shared by all iterations; with
            // the copy, Color2 calls SetColor(2).
            int id = i;
            // Each swatch is a button with an Image tinted to its color.
            g.Colors[i] = button("Color" + i, g.ColorsBox.transform, () => g.SetColor(id)).gameObject.AddComponent<Image>();
            g.Colors[i].color = colors[i];
        }
        button("None", g.ColorsBox.transform, g.SetNoneNeon);

        g.SuspensionMenu = panel("SuspensionMenu", false);
        Transform u = g.SuspensionMenu.transform;
        // Sliders keep the default minimum of 0, so Camber spans 0 to 10 and the others 0 to 1;
        // every change goes straight to its Save method.
        Func<string, float, Action<float>, Slider> slider = (name, max, save) =>
        {
            Slider sl = UI(name, u).AddComponent<Slider>();
            sl.maxValue = max;
            sl.onValueChanged.AddListener(v => save(v));
            return sl;
        };
        g.Camber = slider("Camber", 10f, g.SaveCamber);
        g.CamberValue = text("CamberValue", u, "0.00");
        g.Shocks = slider("Shocks", 1f, g.SaveShocks);
        g.Springs = slider("Springs", 1f, g.SaveSprings);
        g.WheelBase = slider("WheelBase", 1f, g.SaveWheelBase);
        button("Back", u, g.Back);

        g.SettingsMenu = panel("SettingsMenu", false);
        // Tilt passes 0 and Buttons passes 1 to SetControls.
        button("Tilt", g.SettingsMenu.transform, () => g.SetControls(0));
        button("Buttons", g.SettingsMenu.transform, () => g.SetControls(1));
        button("Back", g.SettingsMenu.transform, g.Back);

        g.LANMenu = panel("LANMenu", false);
        Transform l = g.LANMenu.transform;
        // The nickname field reports each change to SetNick.
        UI("Nick", l).AddComponent<InputField>().onValueChange.AddListener(g.SetNick);
        // Five room buttons, each with Text and Stats children and hidden at start; n fixes the
        // index, so Room1 joins server 0.
        g.Rooms = new GameObject[5];
        for (int i = 0; i < g.Rooms.Length; i++)
        {
            int n = i;
            g.Rooms[i] = button("Room" + (i + 1), l, () => g.JoinServer(n)).gameObject;
            text("Text", g.Rooms[i].transform, "");
            text("Stats", g.Rooms[i].transform, "");
            g.Rooms[i].SetActive(false);
        }
        button("Refresh", l, g.RefreshServerList);
        // The foreach variable is new on each pass, so RoomCity calls SetRoomType("City") and
        // likewise for the other two.
        foreach (string level in new[] { "City", "Drift", "Japan" })
            button("Room" + level, l, () => g.SetRoomType(level));
        button("CreateServer", l, g.CreateNewServer);
        button("Back", l, g.Back);

        g.DevMenu = panel("DevMenu", false);
        // The code field reports each edit to EditCode; Run then calls RunDeveloperConsole.
        UI("Code", g.DevMenu.transform).AddComponent<InputField>().onValueChange.AddListener(g.EditCode);
        button("Run", g.DevMenu.transform, g.RunDeveloperConsole);
        button("Back", g.DevMenu.transform, g.Back);

        g.RateDialog = panel("RateDialog", false);
        button("Rate", g.RateDialog.transform, g.RateApp);
        button("Later", g.RateDialog.transform, g.RateAppLater);
        button("Never", g.RateDialog.transform, g.DontRateApp);

        g.NewsTab = panel("NewsTab", false);
        text("Text", g.NewsTab.transform, "");
        g.newsImage = UI("Image", g.NewsTab.transform).AddComponent<Image>();
        button("Back", g.NewsTab.transform, g.Back);

        // A separate object carries the ad component and its app key.
        Obj("Appodeal").AddComponent<NewAds>().appKey = "YOUR_APPODEAL_KEY";

        GameObject music = Obj("Music");
        music.AddComponent<AudioSource>();
        // Both songs are stereo, 44100 Hz, streamed clips; 44100 * 120 samples is two minutes, and
        // the second song is two and a half.
        music.AddComponent<RandomSong>().Songs = new[]
        {
            AudioClip.Create("song1", 44100 * 120, 2, 44100, true),
            AudioClip.Create("song2", 44100 * 150, 2, 44100, true)
        };
    }
}
