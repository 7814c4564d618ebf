using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    readonly string saves = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;

    public JobTests() => Application.persistentDataPath = saves;

    static void Start()
    {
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

    static string Text(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy)?.GetComponent<Text>().text;

    [Fact]
    public void FirstStartWritesDefaultsAndLaterStartsReadThemBack()
    {
        Start();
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
}
