/*
 * Drives the game the way a typed session does, through Program.Start and Program.Do, then checks
 * shown texts and images, the saved settings.xml and Cars.xml, and the printed sound and ad lines.
 * Each test gets a fresh temporary save folder, and Start clears the static singletons, time scale
 * and object list that would otherwise carry over from the previous test. Said captures console
 * output around an action, Do runs command lines through it, and Shown, Text and Image look only
 * at objects currently shown.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// A new random folder under the temp path for each test instance, since xUnit creates one
    /// instance per test; the trailing separator lets saves + file name a file inside it.
    /// </summary>
    readonly string saves = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;

    public JobTests() => Application.persistentDataPath = saves;

    static void Start()
    {
        // Static Instance fields and the object list outlive a test; clearing them, and resetting
        // a time scale that an earlier loss or pause left at 0, makes each Start build the menu
        // afresh.
        GameManager.Instance = null;
        AdMob.Instance = null;
        PlayerMove.Instance = null;
        CamMove.Instance = null;
        CarButtonManager.Instance = null;
        CarCostText.Instance = null;
        Time.timeScale = 1;
        Engine.objects.Clear();
        Program.Start();
    }

    static string Said(Action act)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        act();
        Console.SetOut(console);
        return output.ToString();
    }

    /// <summary>
    /// Each line runs as one Program.Do, with its frame and printed screen, and everything printed
    /// comes back as one string.
    /// </summary>
    static string Do(params string[] lines) => Said(() => Array.ForEach(lines, Program.Do));

    void Save(string file, params string[] lines)
    {
        Directory.CreateDirectory(saves);
        File.WriteAllLines(saves + file, lines);
    }

    string[] Saved(string file) => File.ReadAllLines(saves + file);

    static GameObject Shown(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);

    static string Text(string name) => Shown(name)?.GetComponent<Text>().text;

    static string Image(string name) => Shown(name)?.GetComponent<Image>().sprite.name;

    static Vector3 Car => PlayerMove.Instance.transform.position;

    [Fact]
    public void FirstStartWritesDefaultsAndLaterStartsReadThemBack()
    {
        Start();
        // Defaults on a first start: settings.xml holds sound on, 100 gold, record 0 and car 0 in
        // that order, and Cars.xml two zeros; the second block maps the lines to is_sound, Gold,
        // MaxDistance, CarId, then CarBuy[1] and CarBuy[2].
        Assert.Equal(new[] { "1", "100", "0", "0" }, File.ReadAllLines(saves + "settings.xml"));
        Assert.Equal(new[] { "0", "0" }, File.ReadAllLines(saves + "Cars.xml"));
        Assert.Equal("100", Text("CoinsAllText"));
        var music = GameManager.Instance.GetComponent<AudioSource>();
        Assert.Equal("back_sound", music.clip.name);
        Assert.True(music.loop);

        File.WriteAllLines(saves + "settings.xml", new[] { "0", "250", "42", "2" });
        File.WriteAllLines(saves + "Cars.xml", new[] { "0", "1" });
        Start();
        var game = GameManager.Instance;
        Assert.Equal((0, 250, 42, 2, 1), (game.is_sound, game.Gold, game.MaxDistance, game.CarId, game.CarBuy[2]));
        Assert.Equal("250", Text("CoinsAllText"));

        File.WriteAllLines(saves + "settings.xml", new[] { "1", "250", "42" });
        Start();
        Assert.Equal(0, GameManager.Instance.CarId);
    }

    [Fact]
    public void MainMenuShowsGoldRecordSoundAndSelectedCar()
    {
        Save("settings.xml", "0", "300", "55", "2");
        Save("Cars.xml", "0", "1");
        Start();
        Assert.Equal("300", Text("CoinsAllText"));
        Assert.Equal("RECORD: 55", Text("MaxDistanceText"));
        Assert.Equal("SoundOff", Image("SoundOffOn"));
        Assert.Equal("Car03", Image("Car"));
    }

    [Fact]
    public void SoundButtonMutesSavesAndSilencesOneShots()
    {
        Start();
        var music = GameManager.Instance.GetComponent<AudioSource>();
        // Muting prints no sound, and the ShopOn click after it stays silent because the music
        // source is muted too.
        Assert.DoesNotContain("sound:", Do("SoundOffOn", "ShopOn"));
        Assert.Equal((0, "SoundOff", true), (GameManager.Instance.is_sound, Image("SoundOffOn"), music.mute));
        Assert.Equal("0", Saved("settings.xml")[0]);

        Assert.Contains("sound: SoundClick, volume 0.5", Do("SoundOffOn"));
        Assert.Equal((1, "SoundOn", false), (GameManager.Instance.is_sound, Image("SoundOffOn"), music.mute));
        Assert.Equal("1", Saved("settings.xml")[0]);
    }

    [Fact]
    public void ShopBrowsesBothWaysWithWrapAround()
    {
        Start();
        // CarSelectRight lives inside the hidden Shop, so Click refuses it until ShopOn.
        Assert.Contains("No shown button CarSelectRight", Do("CarSelectRight"));
        Do("ShopOn");
        Assert.NotNull(Shown("Shop"));

        // Left from Car01 wraps to Car03: price 1000 and not owned, so Lock and BuyCar show; right
        // wraps back to Car01, owned and free, and right again gives Car02 at 200.
        Do("CarSelectLeft");
        Assert.Equal(("1000", "Car03"), (Text("CarCostText"), Image("Car")));
        Assert.NotNull(Shown("Lock"));
        Assert.NotNull(Shown("BuyCar"));

        Do("CarSelectRight");
        Assert.Equal(("0", "Car01"), (Text("CarCostText"), Image("Car")));
        Assert.Null(Shown("Lock"));
        Assert.Null(Shown("BuyCar"));

        Do("CarSelectRight");
        Assert.Equal(("200", "Car02"), (Text("CarCostText"), Image("Car")));
        Assert.NotNull(Shown("Lock"));
    }

    [Fact]
    public void BuyingTakesExactlyThePriceAndTooLittleGoldBuysNothing()
    {
        // 200 gold buys Car02 priced exactly 200, leaving 0 and marking the first Cars.xml line;
        // Car03 at 1000 is then out of reach and nothing changes.
        Save("settings.xml", "1", "200", "0", "0");
        Start();
        Do("ShopOn", "CarSelectRight", "BuyCar");
        Assert.Equal("0", Text("CoinsAllText"));
        Assert.Null(Shown("Lock"));
        Assert.Null(Shown("BuyCar"));
        Assert.Equal("0", Saved("settings.xml")[1]);
        Assert.Equal(new[] { "1", "0" }, Saved("Cars.xml"));

        Do("CarSelectRight", "BuyCar");
        Assert.Equal(0, GameManager.Instance.CarBuy[2]);
        Assert.NotNull(Shown("BuyCar"));
        Assert.Equal(new[] { "1", "0" }, Saved("Cars.xml"));
    }

    [Fact]
    public void ClosingTheShopSelectsAnOwnedCarAndRevertsFromAnUnownedOne()
    {
        // With Car02 owned, closing the shop on it selects CarId 1 and saves it; the second visit
        // steps on to unowned Car03, and closing there falls back to Car02.
        Save("Cars.xml", "1", "0");
        Start();
        Do("ShopOn", "CarSelectRight", "ShopOff");
        Assert.Equal((1, "Car02"), (GameManager.Instance.CarId, Image("Car")));
        Assert.Null(Shown("Shop"));
        Assert.Equal("1", Saved("settings.xml")[3]);

        Do("ShopOn", "CarSelectRight", "ShopOff");
        Assert.Equal((1, "Car02"), (GameManager.Instance.CarId, Image("Car")));
        Assert.Null(Shown("Lock"));
        Assert.Equal("1", Saved("settings.xml")[3]);
    }

    [Fact]
    public void AdminButtonsResetRecordAndCarsAndAddGold()
    {
        // Record goes to 0, every car to unowned with Car01 selected, and 1000 gold is added: 100
        // becomes 1100.
        Save("settings.xml", "1", "100", "77", "2");
        Save("Cars.xml", "1", "1");
        Start();
        Do("AdminRecord", "AdminCars", "AdminGold");
        Assert.Equal(("RECORD: 0", "1100", "Car01"), (Text("MaxDistanceText"), Text("CoinsAllText"), Image("Car")));
        Assert.Equal(new[] { "1", "1100", "0", "0" }, Saved("settings.xml"));
        Assert.Equal(new[] { "0", "0" }, Saved("Cars.xml"));
    }

    [Fact]
    public void LoadLevelStartsARunWithTheSelectedCar()
    {
        Save("settings.xml", "1", "100", "0", "2");
        Save("Cars.xml", "0", "1");
        Start();
        Do("LoadLevel");
        Assert.Equal("Scene01", Program.Scene);
        Assert.Equal(("Car03", 7f, 7f), (PlayerMove.Instance.gameObject.name, PlayerMove.Instance.speed, CamMove.Instance.speed));
        Assert.Equal("Car03", Image("CarImage"));
    }

    [Fact]
    public void DrivingMovesTheRoadAheadAndRaisesTheSpeed()
    {
        Start();
        // Car01 starts at speed 5, so roughly five seconds of driving reads as distance 25.
        Do("LoadLevel", "wait 5");
        Assert.Equal("DISTANCE: 25", Text("DistanceText"));
        Assert.InRange(Shown("Ship").transform.position.x, 2.9f, 3.1f);
        Engine.Frame(7.5f);
        Do("wait 1");
        Assert.InRange(Shown("Ship").transform.position.x, -3.6f, -3.4f);
        Assert.Equal(PlayerMove.Instance.z * 70, Shown("Wheel").transform.rotation.eulerAngles.z, tolerance: 10);

        Do("wait 120");
        // After about two more minutes the speed has risen by 0.55 five times: 5 + 2.75 = 7.75.
        Assert.Equal(5 + 0.55f * 5, PlayerMove.Instance.speed, tolerance: 0.001);
        Assert.Equal(PlayerMove.Instance.speed, CamMove.Instance.speed);
        Assert.Equal(Car.z - 4.5f, Shown("Camera").transform.position.z, tolerance: 1);
        Assert.Equal(800, Math.Max(Shown("Part06").transform.position.z, Shown("Part07").transform.position.z));
        Assert.Equal((750f, 1250f), (Shown("Wave1").transform.position.z, Shown("Wave2").transform.position.z));
    }

    [Fact]
    public void LanesStopAtTheEdgesAndJumpsOnlyStartOnTheGround()
    {
        Start();
        Do("LoadLevel", "MoveLeft", "MoveLeft");
        Assert.Equal(-1, Car.x);
        Do("MoveRight");
        Assert.Equal(0, Car.x);
        Do("MoveRight", "MoveRight");
        Assert.Equal(1, Car.x);
        Do("MoveLeft");
        Assert.Equal(0, Car.x);

        Assert.Contains("sound: SoundJump", Do("Jump"));
        var body = PlayerMove.Instance.GetComponent<Rigidbody>();
        Assert.Equal(1.75f, body.velocity.y);
        // The stub Rigidbody never changes its own velocity, so setting an upward 0.5 imitates
        // being in the air, where Jump leaves the velocity alone.
        body.velocity = new Vector3(0, 0.5f, 0);
        Do("Jump");
        Assert.Equal(0.5f, body.velocity.y);
    }

    [Fact]
    public void ACoinCountsOnceAndComesBackBehindTheCar()
    {
        Start();
        Do("LoadLevel");
        // hit picks the nearest coin, the one at z 10 straight ahead; it counts once and is moved
        // down to y -10.
        Assert.Contains("sound: SoundCoin", Do("hit Coin"));
        Assert.Equal("1", Text("CoinsText"));
        var coin = Engine.objects.Find(o => o.name == "Coin" && o.transform.position.z == 10);
        Assert.Equal(-10, coin.transform.position.y);

        Do("wait 2");
        Assert.Equal(-10, coin.transform.position.y);
        Do("wait 1");
        Assert.Equal(0.5f, coin.transform.position.y);
        Assert.Equal("1", Text("CoinsText"));
    }

    [Fact]
    public void LosingStopsTimeShowsRecordOrLoseScreenAndKeepsTheCoins()
    {
        Start();
        // One second at speed 5 gives distance 5, beating record 0, so the RecordScreen shows and
        // settings.xml saves 101 gold and record 5; with time stopped the car no longer advances.
        Do("LoadLevel", "wait 1", "hit Coin", "hit Lose");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Shown("RecordScreen"));
        Assert.Null(Shown("LoseScreen"));
        Assert.Equal(new[] { "1", "101", "5", "0" }, Saved("settings.xml"));
        var z = PlayerMove.Instance.z;
        Do("wait 1");
        Assert.Equal(z, PlayerMove.Instance.z);

        // After Restart, falling at distance 0 does not beat 5, so the LoseScreen shows and the
        // saved values stay.
        Do("Restart", "fall");
        Assert.NotNull(Shown("LoseScreen"));
        Assert.Null(Shown("RecordScreen"));
        Assert.Equal(new[] { "1", "101", "5", "0" }, Saved("settings.xml"));
    }

    [Fact]
    public void PauseResumeRestartMenuAndExit()
    {
        Start();
        Do("LoadLevel", "wait 1", "PauseOn");
        Assert.NotNull(Shown("PauseMenue"));
        var z = PlayerMove.Instance.z;
        Assert.Contains("no contact", Do("wait 1", "hit Coin"));
        Assert.Equal((z, "0"), (PlayerMove.Instance.z, Text("CoinsText")));

        Do("PauseOff");
        Assert.Null(Shown("PauseMenue"));
        Assert.True(PlayerMove.Instance.z > z);

        Do("PauseOn");
        Assert.Contains("ad: interstitial shows", Do("Restart"));
        Assert.Equal((1f, "DISTANCE: 0"), (Time.timeScale, Text("DistanceText")));

        Do("PauseOn", "MainMenu");
        Assert.Equal("MainMenu", Program.Scene);
        var quit = false;
        Action quitting = () => quit = true;
        // Program.Main is not run here, so the test adds its own quitting handler to see that Exit
        // raises Application.quitting, then removes it.
        Application.quitting += quitting;
        Do("Exit");
        Application.quitting -= quitting;
        Assert.True(quit);
    }

    [Fact]
    public void BannerOnFirstStartAndOneInterstitialPerLoad()
    {
        Assert.Contains("ad: banner shows at the Top", Said(Start));
        // The stub ad clears its loaded flag on Show, so a second ShowInterstitial right after the
        // first shows nothing.
        Assert.Single(Regex.Matches(Said(() => { AdMob.Instance.ShowInterstitial(); AdMob.Instance.ShowInterstitial(); }), "interstitial"));

        var runs = "";
        for (int i = 0; i < 20; i++)
            runs += Do("LoadLevel", "PauseOn", "MainMenu");
        Assert.DoesNotContain("banner", runs);
        Assert.InRange(Regex.Matches(runs, "interstitial").Count, 1, 19);
    }
}
