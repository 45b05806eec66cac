/*
 * Each test opens the Garage scene, mostly through Owner, calls GarageCam's menu methods or sends
 * Program.Run input, advances Host.Frames, and checks PlayerPrefs, menu texts and scene state,
 * ending with no logged errors.
 */
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the garage jobs rest on: money checks, owned parts, nicknames, server checks, menus.
public class B00GarageRulesTests
{
    static GarageCam G => Object.FindObjectOfType<GarageCam>();
    static int Money => PlayerPrefs.GetInt("Money");
    static string Txt(GameObject menu, string path) => menu.transform.Find(path).GetComponent<Text>().text;

    // The part shop shows its price in a frame before the player can press BUY.
    static void Buy(GarageCam g)
    {
        Host.Frames(1);
        g.BuyParts();
    }

    /// <summary>
    /// Starts Garage, then sets the four progress keys to 1 and Money to the given amount before
    /// 250 frames run; the tests below expect Coupe as the car afterwards.
    /// </summary>
    static GarageCam Owner(int money)
    {
        Scenes.Start("Garage");
        foreach (string key in new[] { "NewCareer", "FirstCar", "Rated", "Coupe" }) PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.SetInt("Money", money);
        Host.Frames(250);
        return G;
    }

    [Fact]
    public void NotEnoughMoneyBuysNothing()
    {
        GarageCam g = Owner(300);
        g.EnterCarShop();
        g.NextCar();
        Host.Frames(200);
        g.BuyCar();
        Host.Frames(1);
        // Buying the next car with 300 leaves both Roadster and Car at 0, and the shop stays open
        // with BUY on its button.
        Assert.Equal(0, PlayerPrefs.GetInt("Roadster"));
        Assert.Equal(0, PlayerPrefs.GetInt("Car"));
        Assert.True(g.CarShopMenu.activeSelf);
        Assert.Equal("BUY", Txt(g.CarShopMenu, "Buy/Text"));
        g.Back();
        Host.Frames(200);
        Assert.Equal("Coupe", g.Car.name);
        g.EnterCarShop();
        g.GoTuning();
        g.SelectTuningType();
        g.ChooseParts();
        g.NextPart();
        Buy(g);
        Assert.Equal(0, PlayerPrefs.GetInt("CoupeFB2"));
        g.Back();
        for (int i = 0; i < 3; i++) g.NextPart();
        g.SelectTuningType();
        g.NextPart();
        Buy(g);
        Host.Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("CoupeRim"));
        Assert.True(g.RimsMenu.activeSelf);
        Assert.Equal(300, Money);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OwnedPartsInstallForFree()
    {
        GarageCam g = Owner(1000);
        g.EnterCarShop();
        g.GoTuning();
        g.SelectTuningType();
        g.ChooseParts();
        g.NextPart();
        Buy(g);
        g.ChooseParts();
        g.SetStock();
        g.ChooseParts();
        g.NextPart();
        Host.Frames(1);
        // After the first part is bought and SetStock returns the car to stock, choosing that part
        // again shows INSTALL with the price hidden.
        Assert.Equal("INSTALL", Txt(g.BodyKitMenu, "Buy/Text"));
        Assert.False(g.BodyKitMenu.transform.Find("Price").gameObject.activeSelf);
        Buy(g);
        Assert.Equal(2, PlayerPrefs.GetInt("CoupeFB"));
        // Installing it stores 2 under CoupeFB and charges nothing more; only the first purchase
        // of 320 left the balance.
        Assert.Equal(1000 - 320, Money);
        g.Back();
        g.NextPart();
        g.SelectTuningType();
        g.SelectEngineType();
        Buy(g);
        g.SetStock();
        Assert.Equal(0, PlayerPrefs.GetInt("CoupeBlock"));
        g.SelectEngineType();
        Buy(g);
        // The engine block works the same way: SetStock clears CoupeBlock to 0, and buying it
        // again sets 1 with no second charge of 250.
        Assert.Equal(1, PlayerPrefs.GetInt("CoupeBlock"));
        Assert.Equal(1000 - 320 - 250, Money);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void NicknamesAndConnection()
    {
        GarageCam g = Owner(0);
        PhotonNetwork.HostServerUnreachable = true;
        Program.Run("press OnlineMode");
        Assert.Equal("Connecting...", g.StateText.text);
        Host.Frames(1);
        // With the server unreachable, the status reads Connecting... straight after the press and
        // changes to the failure text one frame later.
        Assert.Equal("Failed to Connect!", g.StateText.text);
        foreach (string nick in new[] { "GarageDev", "STUDIOX", "garagedev" })
        {
            // Each of these nicks is refused, the lower-case garagedev too, and the saved Nick
            // stays empty.
            Program.Run("type Nick " + nick);
            Assert.Equal("Use other nickname!", g.StateText.text);
            Assert.Equal("", PlayerPrefs.GetString("Nick"));
        }
        PhotonNetwork.HostServerUnreachable = false;
        g.Back();
        Host.Frames(1);
        Program.Run("press OnlineMode");
        Program.Run("type Nick Bob");
        Assert.Equal("", g.StateText.text);
        g.JoinServer(0);
        // Even with Bob typed in the Nick field, JoinServer(0) asks for a nickname and neither
        // joins a room nor leaves Garage.
        Assert.Equal("Enter your nickname!", g.StateText.text);
        Assert.False(PhotonNetwork.inRoom);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void CreateNewServerChecks()
    {
        GarageCam g = Owner(0);
        g.SetLanGame();
        g.CreateNewServer();
        Assert.Equal("Select Game Mode!", g.StateText.text);
        g.SetNick("Racer");
        g.CreateNewServer();
        Assert.Equal("Select Game Mode!", g.StateText.text);
        g.SetNick("Bob");
        g.SetRoomType("City");
        g.CreateNewServer();
        // Without a room type the game-mode message comes first, whatever the nick; with Bob and
        // City set, the nickname message shows and no server or LAN pref results.
        Assert.Equal("Enter Nickname!", g.StateText.text);
        Assert.False(Network.isServer);
        Host.Frames(100);
        Assert.Equal("Garage", Application.loadedLevelName);
        Assert.Equal(0, PlayerPrefs.GetInt("LAN"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MenuGuards()
    {
        Scenes.Start("Garage");
        Host.Frames(250);
        GarageCam g = G;
        Program.Run("key Escape");
        Host.Frames(1);
        Assert.True(g.CarShopMenu.activeSelf);
        Assert.False(g.MenuTab.activeSelf);

        g = Owner(0);
        g.EnterCarShop();
        g.NextCar();
        g.GoTuning();
        Assert.False(g.Tuning);
        Assert.True(g.CarShop);
        Application.platform = RuntimePlatform.IPhonePlayer;
        // On IPhonePlayer, ShowFullAd records no shown ad and adds no money within 5 frames, and
        // the free-cash button stays inactive.
        g.ShowFullAd();
        Host.Frames(5);
        Assert.Equal(0, Money);
        Assert.False(g.FreeCashButton.gameObject.activeSelf);
        Assert.Empty(AppodealAds.Unity.Api.Appodeal.Shown);
        Assert.Empty(Host.Errors);
    }
}
