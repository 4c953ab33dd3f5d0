using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the example's scenes as a player would.</summary>
public class Jobs
{
    static void Open(int scene)
    {
        PlayerPrefs.DeleteAll();
        Host.Scenes = Scenes.All;
        Host.Open(scene);
        Play.Line("");
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines) Play.Line(line);
    }

    [Fact]
    public void MainMenuStartsTheGameAndQuits()
    {
        Open(0);
        Run("Menu.StartGame");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Open(0);
        Run("Menu.QuitGame");
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void HoldingEBreaksEachBreakableEntered()
    {
        Open(1);
        GameObject first = Play.Find("Crate1"), second = Play.Find("Crate2");
        Run("Player@Crate1");
        Assert.True(Play.Find("BreakText").activeSelf);
        Run("E");
        Assert.True(first == null);
        Assert.True(Play.Find("Breaker").GetComponent<AudioSource>().isPlaying);
        Run("", "Player@Crate2", "E");
        Assert.True(second == null);
    }
}
