/*
 * Drives the garage scene through its GarageCam object, reading state back from menus, car parts,
 * material colours and saved PlayerPrefs. Most tests start from Open, which starts the Garage,
 * writes the given prefs before any frame and then lets 250 frames (5 s) pass for loading to
 * finish. G looks up GarageCam again on each use, so it follows a reloaded scene. The news test
 * runs a loopback HTTP proxy on a background task, and the exit test redirects prefs to a
 * temporary file.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AppodealAds.Unity.Api;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The garage (scene 0, GarageCam): jobs B01-B16 and B29, driven as its buttons, sliders and fields do.
public class GarageTests
{
    /// <summary>
    /// Looked up fresh on every call, so after a scene reload it returns the new GarageCam rather
    /// than a destroyed one.
    /// </summary>
    static GarageCam G => UnityEngine.Object.FindObjectOfType<GarageCam>();
    static Car MyCar => G.Car.GetComponent<Car>();
    static int Money => PlayerPrefs.GetInt("Money");
    static string Txt(GameObject menu, string path) => menu.transform.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Reads activeSelf, so a child counts as shown even while its menu is hidden.
    /// </summary>
    static bool Shown(GameObject menu, string path) => menu.transform.Find(path).gameObject.activeSelf;
    static bool Part(string path) => G.Car.transform.Find(path).gameObject.activeSelf;
    static (float, float, float) Rgb(string part)
    {
        // Returns the colour of the first material only.
        Color c = G.Car.transform.Find(part).GetComponent<Renderer>().materials[0].color;
        return (c.r, c.g, c.b);
    }
    static void Run(params string[] lines) { foreach (string l in lines) Program.Run(l); }

    // A fresh start with these saved preferences, 5 s after the garage loaded.
    static GarageCam Open(params (string key, int value)[] prefs)
    {
        // Prefs are written after the scene starts but before its first frame, so the garage's
        // load reads them.
        Scenes.Start("Garage");
        foreach (var p in prefs) PlayerPrefs.SetInt(p.key, p.value);
        // 250 frames at 0.02 s are the 5 s the loading screen needs; B01 sees it still up after 10
        // frames.
        Host.Frames(250);
        return G;
    }

    // A returning player who owns the Coupe (car 0), has rated the game and holds 50000$.
    static GarageCam Owner() => Open(("NewCareer", 1), ("FirstCar", 1), ("Rated", 1), ("Coupe", 1), ("Money", 50000));

    [Fact]
    public void B01_GarageStart()
    {
        // With no prefs at all, the player owns no car, so the shop opens on the Coupe and the
        // bank shows the starting money.
        Scenes.Start("Garage");
        Host.Frames(10);
        Assert.True(G.LoadingScreen.activeSelf);
        Host.Frames(240);
        GarageCam g = G;
        Assert.False(g.LoadingScreen.activeSelf);
        Assert.Contains("NoConnection!", Host.Log);
        Assert.True(g.CarShopMenu.activeSelf);
        Assert.False(g.MenuTab.activeSelf);
        Assert.False(g.RateDialog.activeSelf);
        Assert.Equal("COUPE", Txt(g.CarShopMenu, "CarName"));
        Assert.Equal("BANK: 98989898$", g.Bank.text);
        Assert.Empty(Host.Errors);

        // Owning the Roadster (car 1) with Rated unset opens on the menu with the Roadster loaded
        // and the rate dialog shown.
        g = Open(("NewCareer", 1), ("FirstCar", 1), ("Car", 1), ("Roadster", 1), ("Money", 700));
        Assert.True(g.MenuTab.activeSelf);
        Assert.False(g.CarShopMenu.activeSelf);
        Assert.True(g.RateDialog.activeSelf);
        Assert.Equal("Roadster", g.Car.name);
        Assert.Equal("BANK: 700$", g.Bank.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B02_BrowseAndBuyCars()
    {
        GarageCam g = Open();
        // Buying the first Coupe sets both the Coupe and FirstCar flags.
        Run("press Buy");
        Assert.Equal(1, PlayerPrefs.GetInt("Coupe"));
        Assert.Equal(1, PlayerPrefs.GetInt("FirstCar"));
        // 200 frames let the car change finish before the shop labels are read.
        Run("frames 1", "press CarShop", "frames 1", "press NextCar", "frames 200");
        Assert.Equal("Roadster", g.Car.name);
        Assert.Equal("ROADSTER", Txt(g.CarShopMenu, "CarName"));
        Assert.Equal("20000$", Txt(g.CarShopMenu, "Price"));
        Assert.Equal("BUY", Txt(g.CarShopMenu, "Buy/Text"));
        Assert.False(Shown(g.CarShopMenu, "Tune"));
        // Buying the Roadster takes its 20000$ price, selects it as Car 1 and returns to the menu.
        Run("press Buy", "frames 1");
        Assert.Equal(98989898 - 20000, Money);
        Assert.Equal(1, PlayerPrefs.GetInt("Car"));
        Assert.True(g.MenuTab.activeSelf);
        Assert.False(g.CarShopMenu.activeSelf);
        Run("press CarShop", "frames 1", "press PrevCar", "frames 200");
        Assert.Equal("DRIVE", Txt(g.CarShopMenu, "Buy/Text"));
        Assert.True(Shown(g.CarShopMenu, "Tune"));
        Assert.False(Shown(g.CarShopMenu, "Price"));
        // On an owned car the Buy button reads DRIVE; pressing it selects the car without
        // charging.
        Run("press Buy", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("Car"));
        Assert.Equal(98989898 - 20000, Money);
        Assert.True(g.MenuTab.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B03_BodyKit()
    {
        GarageCam g = Owner();
        g.EnterCarShop();
        g.GoTuning();
        Host.Frames(1);
        Assert.True(g.TuningMenu.activeSelf);
        Assert.True(g.Types[0].activeSelf);
        // Types[0] is the body type; ChooseParts opens the body kit list and previews F1 at 160$.
        g.SelectTuningType();
        g.ChooseParts();
        Host.Frames(1);
        Assert.True(Part("BodyKit/F1"));
        Assert.True(g.BodyKitMenu.activeSelf);
        Assert.Equal("160$", Txt(g.BodyKitMenu, "Price"));
        // NextPart swaps the preview to F2, so only one front kit is shown at a time.
        g.NextPart();
        Host.Frames(1);
        Assert.True(Part("BodyKit/F2"));
        Assert.False(Part("BodyKit/F1"));
        Assert.True(g.BodyKitList[1].activeSelf);
        Assert.Equal("320$", Txt(g.BodyKitMenu, "Price"));
        Assert.Equal("BUY", Txt(g.BodyKitMenu, "Buy/Text"));
        // Buying charges 320$, saves 2 as CoupeFB and returns to the body menu.
        g.BuyParts();
        Host.Frames(1);
        Assert.Equal(50000 - 320, Money);
        Assert.Equal(2, PlayerPrefs.GetInt("CoupeFB"));
        Assert.True(Part("BodyKit/F2"));
        Assert.False(g.BodyKitMenu.activeSelf);
        Assert.True(g.TuningBodyMenu.activeSelf);
        // Three NextPart calls move to the wings entry; ChooseParts then opens its list with W1 at
        // 200$.
        for (int i = 0; i < 3; i++) g.NextPart();
        g.ChooseParts();
        Host.Frames(1);
        Assert.True(g.WingsMenu.activeSelf);
        Assert.True(Part("BodyKit/W1"));
        Assert.Equal("200$", Txt(g.WingsMenu, "Price"));
        g.BuyParts();
        Assert.Equal(1, PlayerPrefs.GetInt("CoupeW"));
        g.ChooseParts();
        // SetStock clears the front kit back to 0 and leaves the wings alone; the total spend is
        // 320 + 200 = 520.
        g.SetStock();
        Assert.Equal(0, PlayerPrefs.GetInt("CoupeFB"));
        Assert.False(Part("BodyKit/F2"));
        Assert.True(Part("BodyKit/W1"));
        Assert.Equal(50000 - 520, Money);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B04_EngineUpgrades()
    {
        GarageCam g = Owner();
        // The power bar width is stored before the upgrade so its growth can be measured.
        float power = g.PowerBar.sizeDelta.x;
        g.EnterCarShop();
        g.GoTuning();
        // One NextPart moves the tuning type from body to engine.
        g.NextPart();
        g.SelectTuningType();
        Host.Frames(1);
        Assert.True(g.TuningEngineMenu.activeSelf);
        Assert.True(g.EngineTypes[0].activeSelf);
        g.SelectEngineType();
        Host.Frames(1);
        Assert.Equal("250$", Txt(g.EngineStagesMenu, "Price"));
        g.NextPart();
        Host.Frames(1);
        Assert.True(g.EngineStagesList[1].activeSelf);
        Assert.Equal("500$", Txt(g.EngineStagesMenu, "Price"));
        Assert.Equal("BUY", Txt(g.EngineStagesMenu, "Buy/Text"));
        // Buying stage 2 (500$) saves 2 as CoupeBlock, and the button then reads INSTALL with the
        // price hidden.
        g.BuyParts();
        Host.Frames(2);
        Assert.Equal(50000 - 500, Money);
        Assert.Equal(2, PlayerPrefs.GetInt("CoupeBlock"));
        Assert.Equal("INSTALL", Txt(g.EngineStagesMenu, "Buy/Text"));
        Assert.False(Shown(g.EngineStagesMenu, "Price"));
        Assert.Equal(12, MyCar.UpgradeHP);
        // The bar grows by the upgrade's HP over 1.7: 12 / 1.7 ≈ 7.06.
        Assert.Equal(power + 12 / 1.7f, g.PowerBar.sizeDelta.x, 3);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B05_Paint()
    {
        GarageCam g = Owner();
        g.EnterCarShop();
        g.GoTuning();
        // Two steps past body select the paint type; each further NextPart moves on to rims and
        // then neon.
        Action paint = () => { g.NextPart(); g.NextPart(); g.SelectTuningType(); };
        paint();
        g.SetPaint();
        Host.Frames(1);
        Assert.True(g.ColorsBox.activeSelf);
        // The None choice is hidden for the body colour.
        Assert.False(Shown(g.ColorsBox, "None"));
        Run("press Color1");
        Assert.Equal(1f, PlayerPrefs.GetFloat("CoupeColorB"));
        Assert.Equal((0f, 0f, 1f), Rgb("Model/Body"));
        g.Back();
        paint();
        g.NextPart();
        g.SetPaint();
        Run("press Color2");
        Assert.Equal(1f, PlayerPrefs.GetFloat("CoupeRimColorG"));
        Assert.Equal((0f, 1f, 0f), Rgb("FL/Wheel/w0"));
        // Painting the rims leaves the saved body colour as it was.
        Assert.Equal(1f, PlayerPrefs.GetFloat("CoupeColorB"));
        g.Back();
        paint();
        g.NextPart();
        g.NextPart();
        g.SetPaint();
        Run("frames 1");
        // For neon the None choice is shown.
        Assert.True(Shown(g.ColorsBox, "None"));
        Run("press Color0");
        // A neon colour turns on the neon projector and hides the shadow; None saves alpha 0 and
        // reverses both.
        Assert.True(Part("Neon"));
        Assert.False(Part("Shadow"));
        Assert.Equal(Color.red, G.Car.transform.Find("Neon").GetComponent<Projector>().material.color);
        Run("press None");
        Assert.Equal(0f, PlayerPrefs.GetFloat("CoupeNeonColorA"));
        Assert.False(Part("Neon"));
        Assert.True(Part("Shadow"));
        g.Back();
        Host.Frames(1);
        // Back from the colour box goes straight to the tuning menu.
        Assert.False(g.ColorsBox.activeSelf);
        Assert.True(g.TuningMenu.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B06_Rims()
    {
        GarageCam g = Owner();
        g.EnterCarShop();
        g.GoTuning();
        // Three steps past body select the rims type.
        for (int i = 0; i < 3; i++) g.NextPart();
        g.SelectTuningType();
        Host.Frames(1);
        Assert.True(g.RimsMenu.activeSelf);
        Assert.Equal("INSTALL", Txt(g.RimsMenu, "Select/Text"));
        g.NextPart();
        Host.Frames(1);
        Assert.True(Part("FL/Wheel/w1"));
        // Choosing w1 previews it on all four wheels, so w0 is hidden on the rear-right wheel too.
        Assert.False(Part("RR/Wheel/w0"));
        Assert.True(g.RimsList[1].activeSelf);
        Assert.Equal("550$", Txt(g.RimsMenu, "Price"));
        Assert.Equal("BUY", Txt(g.RimsMenu, "Select/Text"));
        g.BuyParts();
        Host.Frames(1);
        Assert.Equal(50000 - 550, Money);
        Assert.Equal(1, PlayerPrefs.GetInt("CoupeRim"));
        // Buying saves both the selected rim (CoupeRim) and an ownership flag for that rim
        // (CoupeRim1).
        Assert.Equal(1, PlayerPrefs.GetInt("CoupeRim1"));
        Assert.True(Part("RR/Wheel/w1"));
        Assert.False(g.RimsMenu.activeSelf);
        Assert.True(g.TuningMenu.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B07_Suspension()
    {
        GarageCam g = Owner();
        g.EnterCarShop();
        // The Suspension button opens its menu in place of the car shop.
        Run("frames 1", "press Suspension", "frames 1");
        Assert.True(g.SuspensionMenu.activeSelf);
        Assert.False(g.CarShopMenu.activeSelf);
        // Setting a slider's value saves and applies it straight away; the spring, travel and
        // track checks read the wheel colliders.
        g.Camber.value = 5f;
        g.Shocks.value = 0.5f;
        g.Springs.value = 0.34f;
        g.WheelBase.value = 0.6f;
        Assert.Equal("5.00", g.CamberValue.text);
        Assert.Equal(5f, PlayerPrefs.GetFloat("CoupeCamber"));
        Assert.Equal(5f, G.Car.transform.Find("FL").localEulerAngles.z, 3);
        Assert.Equal(67500f, MyCar.RL.suspensionSpring.spring);
        Assert.Equal(0.09f, MyCar.FR.suspensionDistance, 4);
        Assert.Equal(0.02f, MyCar.FR.transform.localPosition.x, 4);
        g.Back();
        Host.Frames(1);
        Assert.False(g.SuspensionMenu.activeSelf);
        Assert.True(g.MenuTab.activeSelf);

        // After a reload the saved Coupe values come back on the sliders and the car. The
        // Roadster's camber stays 0 because each car has its own keys.
        Host.LoadScene("Garage");
        Host.Frames(250);
        Assert.Equal(5f, G.Camber.value);
        Assert.Equal(0.6f, G.WheelBase.value);
        Assert.Equal(5f, G.Car.transform.Find("FL").localEulerAngles.z, 3);
        Assert.Equal(0f, PlayerPrefs.GetFloat("RoadsterCamber"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B08_ControlSettings()
    {
        GarageCam g = Owner();
        Run("press Settings", "frames 1");
        Assert.True(g.SettingsMenu.activeSelf);
        Assert.False(g.MenuTab.activeSelf);
        Run("press Buttons", "frames 1");
        // Buttons saves Control 1 and closes settings; Tilt saves 0.
        Assert.Equal(1, PlayerPrefs.GetInt("Control"));
        Assert.False(g.SettingsMenu.activeSelf);
        Assert.True(g.MenuTab.activeSelf);
        Run("press Settings", "frames 1", "press Tilt");
        Assert.Equal(0, PlayerPrefs.GetInt("Control"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B09_RateDialogAndLinks()
    {
        GarageCam g = Open(("NewCareer", 1), ("FirstCar", 1), ("Coupe", 1));
        Assert.True(g.RateDialog.activeSelf);
        // Later only hides the dialog, so Rated stays 0 and the dialog returns on the next load.
        Run("press Later");
        Assert.False(g.RateDialog.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Rated"));
        Run("load Garage", "frames 250");
        Assert.True(G.RateDialog.activeSelf);
        Run("press Rate");
        Assert.False(G.RateDialog.activeSelf);
        // Rate saves Rated 1 and opens exactly one store page.
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Equal("https://play.google.com/store/apps/details?id=YOUR_APP_ID", Host.OpenedUrls.Single());
        Run("load Garage", "frames 250");
        Assert.False(G.RateDialog.activeSelf);
        Run("press MoreGames");
        Assert.Equal("https://play.google.com/store/apps/dev?id=YOUR_DEV_ID", Host.OpenedUrls.Last());

        g = Open(("NewCareer", 1), ("FirstCar", 1), ("Coupe", 1));
        // Never hides the dialog for good without opening any page.
        Run("press Never");
        Assert.False(g.RateDialog.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Empty(Host.OpenedUrls);
        Assert.Empty(Host.Errors);
    }

    // A proxy on 127.0.0.1 that answers every request itself: the news text, a PNG header, "ok".
    static TcpListener NewsServer(System.Collections.Generic.List<string> asked)
    {
        // Port 0 lets the system pick a free port; B10 reads the chosen port back from
        // LocalEndpoint.
        TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        Task.Run(() =>
        {
            while (true)
            {
                TcpClient c;
                // Stop makes the blocking accept throw, which ends the loop and the task.
                try { c = server.AcceptTcpClient(); } catch { return; }
                using (c)
                {
                    NetworkStream s = c.GetStream();
                    StreamReader r = new StreamReader(s);
                    // Through a proxy, the request line carries the full URL, so the second field
                    // is the whole address.
                    string url = r.ReadLine().Split(' ')[1];
                    // Reads up to the blank line that ends the headers.
                    while (r.ReadLine().Length > 0) { }
                    // The test thread reads this list, so every add happens under the lock.
                    lock (asked) asked.Add(url);
                    byte[] body = url.EndsWith(".png")
                        ? new byte[] { 0x89, 0x50, 0x4E, 0x47, 13, 10, 26, 10, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52, 0, 0, 0, 64, 0, 0, 0, 32 }
                        : Encoding.UTF8.GetBytes(url.EndsWith("news.txt") ? "New car: Roadster!" : "ok");
                    // Content-Length with Connection: close tells the client where the body ends.
                    s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
                    s.Write(body);
                }
            }
        });
        return server;
    }

    [Fact]
    public void B10_News()
    {
        var asked = new System.Collections.Generic.List<string>();
        TcpListener server = NewsServer(asked);
        // The host reads WWW_PROXY, so every web request in the garage goes to the loopback
        // server.
        Environment.SetEnvironmentVariable("WWW_PROXY", "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        try
        {
            Scenes.Start("Garage");
            PlayerPrefs.SetInt("NewCareer", 1);
            PlayerPrefs.SetInt("FirstCar", 1);
            PlayerPrefs.SetInt("Rated", 1);
            // Stops once the news image has loaded and the car exists, or after 1000 frames; the
            // short sleep gives the server task time to answer.
            for (int i = 0; i < 1000 && (G.newsImage.sprite == null || G.Car == null); i++)
            {
                Host.Frames(1);
                Thread.Sleep(2);
            }
        }
        finally
        {
            // The proxy is cleared and the server stopped even if loading fails, so later tests
            // make no requests through it.
            Environment.SetEnvironmentVariable("WWW_PROXY", null);
            server.Stop();
        }
        GarageCam g = G;
        Assert.Contains("Connected!", Host.Log);
        // Requests arrive in a fixed order: the connection check, then the news text, then the
        // image.
        Assert.Equal(new[] { "http://google.com/", "http://news.example/news.txt", "http://news.example/img.png" }, asked);
        Run("press ShowNews", "frames 1");
        Assert.True(g.NewsTab.activeSelf);
        Assert.False(g.MenuTab.activeSelf);
        Assert.Equal("New car: Roadster!", Txt(g.NewsTab, "Text"));
        // The sprite's texture takes its size from the served image.
        Assert.Equal(64, g.newsImage.sprite.texture.width);
        Assert.Equal(32, g.newsImage.sprite.texture.height);
        g.Back();
        Host.Frames(1);
        Assert.False(g.NewsTab.activeSelf);
        Assert.True(g.MenuTab.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B11_FreeCashAd()
    {
        GarageCam g = Owner();
        // The free-cash ad path needs the Android platform.
        Application.platform = RuntimePlatform.Android;
        g.FreeCashButton.gameObject.SetActive(true); // shown one time in two when the garage is online
        Run("press FreeCash", "frames 5");
        // One rewarded ad adds 400 (50000 → 50400), hides the button and records ad type 2.
        Assert.Equal(50400, Money);
        Assert.Contains("Money added!", Host.Log);
        Assert.False(g.FreeCashButton.gameObject.activeSelf);
        Assert.Equal(new[] { 2 }, Appodeal.Shown);
        Run("frames 50");
        // No further ad plays on its own in the next 50 frames; a ShowAd message sent to Appodeal
        // plays one more.
        Assert.Single(Appodeal.Shown);
        Run("send Appodeal ShowAd", "frames 5");
        Assert.Equal(2, Appodeal.Shown.Count);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B12_DeveloperConsole()
    {
        GarageCam g = Owner();
        Run("press DevMode", "frames 1");
        Assert.True(g.DevMenu.activeSelf);
        Assert.False(g.MenuTab.activeSelf);
        // The console runs the typed code: AddMoney(1000) takes 50000 to 51000.
        Run("type Code AddMoney(1000);", "press Run");
        Assert.Equal(51000, Money);
        Assert.Contains("Money added!", Host.Log);
        Run("key Escape", "frames 1");
        Assert.False(g.DevMenu.activeSelf);
        Assert.True(g.MenuTab.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B13_OnlineLobby()
    {
        GarageCam g = Owner();
        // A remote room is created before the lobby opens, so the first slot shows it as SERVER1
        // with 1 of 20 players.
        PhotonNetwork.HostCreateRemoteRoom("Drifters", 20, "bob");
        Run("press OnlineMode", "frames 1");
        Assert.True(g.LANMenu.activeSelf);
        Assert.False(g.MenuTab.activeSelf);
        Assert.Equal("Connected to Lobby!", g.StateText.text);
        Assert.Equal("SERVER1", Txt(g.Rooms[0], "Text"));
        Assert.Equal("1/20", Txt(g.Rooms[0], "Stats"));
        Assert.Equal("0/20", Txt(g.Rooms[1], "Stats"));
        PhotonNetwork.HostCreateRemoteRoom("Cruise", 10, "ann");
        // Refresh picks up the second room, and after 150 frames the status line is empty.
        Run("press Refresh", "frames 150");
        Assert.Equal("1/10", Txt(g.Rooms[1], "Stats"));
        Assert.Equal("", g.StateText.text);
        Run("type Nick Racer");
        Assert.Equal("Racer", PlayerPrefs.GetString("Nick"));
        // Joining Room1 loads the Online scene in that room, with two cars.
        Run("press Room1", "frames 3");
        Assert.Equal("Online", Application.loadedLevelName);
        Assert.Equal("Drifters", PhotonNetwork.room.name);
        Assert.Equal(2, Host.SceneObjects.Count(o => o.GetComponent<Car>() != null));

        PhotonNetwork.Disconnect();
        // After disconnecting and reloading, Room3 enters a room named SERVER1 that holds 20
        // players.
        Run("load Garage", "frames 250", "press OnlineMode", "frames 1", "press Room3", "frames 1");
        Assert.Equal("Online", Application.loadedLevelName);
        Assert.Equal("SERVER1", PhotonNetwork.room.name);
        Assert.Equal(20, PhotonNetwork.room.maxPlayers);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B14_LanServer()
    {
        GarageCam g = Owner();
        Run("press OnlineMode", "type Nick Racer", "frames 1", "press RoomDrift", "frames 1", "press CreateServer");
        Assert.Equal("Server Created!", g.StateText.text);
        // The created server is listed under "LocalGame", with the nick as its name and the chosen
        // mode as its comment.
        MasterServer.RequestHostList("LocalGame");
        HostData host = MasterServer.PollHostList().Single();
        Assert.Equal("Racer", host.gameName);
        Assert.Equal("Drift", host.comment);
        // After 60 frames the Drift level loads with LAN saved as 1.
        Run("frames 60");
        Assert.Equal("Drift", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("LAN"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B15_GameModes()
    {
        foreach (var (button, level, race) in new[] { ("FreeRide", "City", 2), ("DriftMode", "Drift", 0), ("JapanMode", "Japan", 0) })
        {
            // Owner() restarts the garage on every pass, so each mode starts from the same prefs.
            Owner();
            PlayerPrefs.SetInt("LAN", 1);
            PlayerPrefs.SetInt("Race", race);
            Run("press " + button, "frames 2");
            Assert.Equal(level, Application.loadedLevelName);
            // Each mode button clears LAN and Race even though they were set before the press.
            Assert.Equal(0, PlayerPrefs.GetInt("LAN"));
            Assert.Equal(0, PlayerPrefs.GetInt("Race"));
            Car car = UnityEngine.Object.FindObjectOfType<Car>();
            Assert.Equal("Coupe", car.name);
            // Only the Drift level puts the car in drift mode.
            Assert.Equal(level == "Drift", car.Drift);
            Assert.Empty(Host.Errors);
        }
    }

    [Fact]
    public void B16_BackAndExit()
    {
        GarageCam g = Owner();
        g.EnterCarShop();
        g.GoTuning();
        g.SelectTuningType();
        g.ChooseParts();
        Host.Frames(1);
        Assert.True(g.BodyKitMenu.activeSelf);
        GameObject[] steps = { g.TuningBodyMenu, g.TuningMenu, g.CarShopMenu, g.MenuTab };
        // Each Escape goes back one menu, and exactly one of the four is active after each step.
        foreach (GameObject menu in steps)
        {
            Run("key Escape", "frames 1");
            Assert.True(menu.activeSelf, menu.name);
            Assert.Single(steps, m => m.activeSelf);
        }
        string file = Path.GetTempFileName();
        // Prefs are written to this file, so the check after Exit can read what was saved.
        Host.UsePrefsFile(file);
        PlayerPrefs.SetInt("Money", 1234);
        Run("press Exit");
        Assert.True(Host.QuitCalled);
        // Each pref is stored as one line of key, type and value separated by tabs.
        Assert.Contains("Money\ti\t1234", File.ReadAllLines(file));
        File.Delete(file);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void B29_Showroom()
    {
        GarageCam g = Owner();
        // 150 more frames let the showroom car settle before it is measured.
        Host.Frames(150);
        Car car = MyCar;
        Vector3 at = car.transform.position;
        Assert.True(car.Garage);
        // The showroom car's constraints freeze its x position and y rotation.
        Assert.Equal(RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotationY, car.GetComponent<Rigidbody>().constraints);
        Assert.False(car.Gas);
        Assert.False(car.Brake);
        // The bars follow the car's stats: power is HP over 1.7, so 150 HP gives about 88.2.
        Assert.Equal(150 / 1.7f, g.PowerBar.sizeDelta.x, 3);
        Assert.Equal(50f, g.AccBar.sizeDelta.x, 3);
        Assert.Equal(100f, g.HandlingBar.sizeDelta.x, 3);
        // The camera sits 2.2 units ahead of the car in z; in the body kit menu it moves to +2.7 z
        // and 1 left, while the car stays still.
        Assert.Equal(at.z + 2.2f, g.transform.position.z, 0.1f);
        g.EnterCarShop();
        g.GoTuning();
        g.SelectTuningType();
        g.ChooseParts();
        Host.Frames(200);
        Assert.Equal(at.z + 2.7f, g.transform.position.z, 0.01f);
        Assert.Equal(at.x - 1f, g.transform.position.x, 0.01f);
        Assert.Equal(at, car.transform.position);

        // Three Backs return to the car shop before NextCar.
        for (int i = 0; i < 3; i++) g.Back();
        g.NextCar();
        Host.Frames(20);
        // On a car change the old car drives off with the gas held, and the camera follows it past
        // 3 units.
        Assert.True(car.Gas);
        Assert.True(g.transform.position.z > at.z + 3f);
        Host.Frames(200);
        // After 200 frames the old car is destroyed, the Roadster is loaded and CarChange is
        // cleared.
        Assert.True(car == null);
        Assert.Equal("Roadster", g.Car.name);
        Assert.False(g.CarChange);
        Assert.Equal(260 / 1.7f, g.PowerBar.sizeDelta.x, 3);
        // Pushing the showroom car forward at 3 units per second makes it brake on its own, with
        // no gas.
        Run("set Roadster Rigidbody velocity 0,0,3", "frames 5");
        Assert.True(MyCar.Brake);
        Assert.True(MyCar.RL.brakeTorque > 0);
        Assert.False(MyCar.Gas);
        Assert.Empty(Host.Errors);
    }
}
