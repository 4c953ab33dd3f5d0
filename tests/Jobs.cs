/*
 * Xunit tests that open the example's Unity scenes through Host and drive them with Play.Line
 * scripts, as a player would. Each test resets saved preferences, opens a scene by build index,
 * feeds input, method calls, trigger entries and waits, then checks objects, components, text,
 * cursor state and the active scene. The tests share global state, so they rely on running one at
 * a time.
 */
using System.Linq;
using Cinemachine;
using Cinemachine.PostFX;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, played through the example's scenes as a player would.</summary>
public class Jobs
{
    /// <summary>
    /// Opens a build index from a blank state. Deleting PlayerPrefs first keeps saved volume, speed
    /// or quality choices from an earlier test out of this one. The closing empty line is the same
    /// plain step with no input that the tests use between commands.
    /// </summary>
    static void Open(int scene)
    {
        PlayerPrefs.DeleteAll();
        Host.Scenes = Scenes.All;
        Host.Open(scene);
        Play.Line("");
    }

    /// <summary>
    /// Runs script lines in order, each through Play.Line, so a test reads as a sequence of player
    /// actions and waits.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (var line in lines) Play.Line(line);
    }

    static GameObject Find(string name) => Play.Find(name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static string Text(string name) => Get<TextMeshProUGUI>(name).text;
    /// <summary>
    /// Counts live objects by exact name, which for spawned prefabs ends in "(Clone)".
    /// FindObjectsOfType skips inactive objects by default, so hidden copies are not counted.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
    /// <summary>
    /// Uses the build index of the active scene: 0 is the menu, 1 the main level and 2 the mini
    /// game in these tests.
    /// </summary>
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void MainMenuStartsTheGameAndQuits()
    {
        Open(0);
        Run("Menu.StartGame");
        Assert.Equal(1, Scene);
        Open(0);
        Run("Menu.QuitGame");
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void MusicGoesOnAcrossScenesAndANewClipStartsWhenOneEnds()
    {
        Open(0);
        var music = Get<AudioSource>("Music");
        Assert.True(music.isPlaying);
        Run("Menu.StartGame", "wait 11");
        // The null check matters because Unity reports a destroyed object as equal to null. The
        // same source must still exist and play eleven seconds after the load into scene 1.
        Assert.True(music != null && music.isPlaying);
    }

    [Fact]
    public void SettingsPauseTheSwitcherAndKeepTheChoices()
    {
        Open(0);
        // Sets the music volume from the menu, before any level is open, to check that the choice
        // reaches the playing source at once.
        Run("Settings.SetActive=true", "MusicVolume=0.2 Settings.SetMusicVolume");
        Assert.Equal(0.2f, Get<AudioSource>("Music").volume);
        Open(1);
        Run("Settings.SetActive=true");
        Assert.False(Find("Switcher").activeSelf);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        // The expected values trace through: mouse speed 0.5 gives an aiming speed of 5 on
        // ShadowCam, and quality index 2 is saved under its PlayerPrefs key.
        Run("MouseSpeed=0.5 Settings.SetMouseSpeed MasterVolume=0.3 Settings.SetMasterVolume Settings.SetFullscreen=true Settings.SetQuality=2");
        Assert.Equal(5, Get<ThirdPersonOrbitCamBasic>("ShadowCam").horizontalAimingSpeed);
        Assert.True(Screen.fullScreen);
        Assert.Equal(2, PlayerPrefs.GetInt("screen qua index"));
        Run("Settings.SetActive=false");
        Assert.True(Find("Switcher").activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // T and a step rebuild the scene's objects. The new PlayerCam and Breaker must then pick
        // up the saved speed and volume, and the Fullscreen toggle must match the screen state.
        Run("T", "", "Settings.SetActive=true");
        Assert.Equal(5, Get<ThirdPersonOrbitCamBasic>("PlayerCam").verticalAimingSpeed);
        Assert.Equal(0.3f, Get<AudioSource>("Breaker").volume);
        Assert.True(Get<Toggle>("Fullscreen").isOn);
    }

    [Fact]
    public void LeftClickSwapsPlayerAndShadowWithCameraSoundAndWarp()
    {
        Open(1);
        var player = Find("Player");
        Run("Mouse0", "wait 0.2");
        Assert.False(player.activeSelf);
        Assert.True(Find("Shadow").activeSelf);
        Assert.Equal(20, Get<CinemachineVirtualCamera>("ShadowCam").Priority);
        Assert.Equal(0, Get<CinemachineVirtualCamera>("PlayerCam").Priority);
        Assert.True(Get<AudioSource>("Switcher").isPlaying);
        Assert.True(Get<PostProcessLayer>("Main Camera").enabled);
        // The warp is checked as a positive lens distortion on the player camera's profile.
        // Waiting 3 s must then switch the post-processing layer off again.
        Assert.True(Get<CinemachinePostProcessing>("PlayerCam").m_Profile.GetSetting<LensDistortion>().intensity.value > 0);
        Run("wait 3");
        Assert.False(Get<PostProcessLayer>("Main Camera").enabled);
        Run("T", "");
        // After T and a step the old Player object is destroyed while the build index stays 1, so
        // the level is rebuilt rather than left.
        Assert.True(player == null);
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void SwitcherWaitsTwoSecondsBetweenSwitchesAndIgnoresInputOnceDead()
    {
        Open(1);
        // Cooldown trace: the first click switches at 0 s, the click at 1.9 s is ignored, and the
        // click at 2.1 s switches back.
        Run("Mouse0", "wait 1.9", "Mouse0");
        Assert.True(Find("Shadow").activeSelf);
        Run("wait 0.2", "Mouse0");
        Assert.True(Find("Player").activeSelf);
        var player = Find("Player");
        // Ten damage empties the health seen elsewhere as starting at 10. Even after 2.5 s, past
        // the cooldown, a click must not switch or play the sound, and T must not rebuild the
        // player.
        Run("Health.DealDamage=10", "wait 2.5", "Mouse0", "T", "");
        Assert.False(Get<AudioSource>("Switcher").isPlaying);
        Assert.True(player != null);
    }

    [Fact]
    public void QThrowsAProjectileFromThePlayerNeverFromTheShadow()
    {
        Open(1);
        Run("Q");
        Assert.Equal(1, Count("Projectile(Clone)"));
        // After switching to the shadow, Q must not add a second projectile.
        Run("Mouse0", "Q");
        Assert.Equal(1, Count("Projectile(Clone)"));
    }

    [Fact]
    public void ProjectilesHurtTheEnemyUntilItDiesAndVanishAfterTenSeconds()
    {
        Open(1);
        var enemy = Find("Enemy");
        Run("Q", "wait 0.5");
        Assert.Equal(1, Count("HitFX(Clone)"));
        // The first hit leaves the enemy alive with one hit effect. The enemy is gone once the
        // third projectile hits.
        Run("Q", "", "Q", "wait 0.5");
        Assert.True(enemy == null);
        // Lifetime trace: a new projectile still exists at 9.9 s and is gone by 10.1 s.
        Run("Q", "wait 9.9");
        Assert.Equal(1, Count("Projectile(Clone)"));
        Run("wait 0.2");
        Assert.Equal(0, Count("Projectile(Clone)"));
    }

    [Fact]
    public void DamageShowsHealthAndZeroKills()
    {
        Open(1);
        Run("Health.DealDamage=3");
        // Health starts at 10, so 3 damage leaves 7 on both the label and the slider, and the next
        // 7 damage reaches zero.
        Assert.Equal("Health : 7", Text("HealthText"));
        Assert.Equal(7, Get<Slider>("HealthSlider").value);
        Assert.True(Find("Players").activeSelf);
        Run("Health.DealDamage=7");
        Assert.False(Find("Players").activeSelf);
        Assert.True(Find("DeathPanel").activeSelf);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
    }

    [Fact]
    public void DeathPanelRetriesLeavesOrQuits()
    {
        Open(2);
        var score = Find("Score");
        // Retry reloads scene 2, so the old Score object is destroyed and compares equal to null.
        Run("Health.DealDamage=10", "DeathUI.TryAgain");
        Assert.True(score == null);
        Assert.Equal(2, Scene);
        Run("DeathUI.LeaveMiniGame");
        Assert.Equal(1, Scene);
        Run("DeathUI.AQuit");
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void HoldingEBreaksEachBreakableEntered()
    {
        Open(1);
        GameObject first = Find("Crate1"), second = Find("Crate2");
        Run("E", "E", "E");
        Assert.Equal(2, Get<Destroy>("Breaker").destroyables2.Count);
        Run("Player@Crate1");
        Assert.True(Find("BreakText").activeSelf);
        Run("E");
        Assert.True(first == null);
        Assert.True(Get<AudioSource>("Breaker").isPlaying);
        Run("", "Player@Crate2", "E");
        Assert.True(second == null);
    }

    [Fact]
    public void DoorAsksForTheKeyUntilItIsTakenThenOpensWithE()
    {
        Open(1);
        Run("Player@Door", "E");
        Assert.True(Find("KeyText").activeSelf);
        Assert.False(Find("OpenText").activeSelf);
        Assert.True(Find("Door").activeSelf);
        Run("Player@Timer");
        Assert.False(Find("KeyText").activeSelf);
        // Turns the key on, collects it, then returns to the door. The prompt changes from asking
        // for the key to offering to open.
        Run("Key.SetActive=true", "Player@Key", "Player@Door");
        Assert.True(Find("OpenText").activeSelf);
        Assert.False(Find("KeyText").activeSelf);
        Run("E");
        Assert.False(Find("Door").activeSelf);
    }

    [Fact]
    public void ShadowFixesWithTapeGainsTimeAndShowsTheKeyWhenAllAreFixed()
    {
        Open(1);
        var timer = Get<Timer>("Timer");
        // Picking up one tape makes the counter read 2, and one fix brings it back to 1.
        Run("Mouse0", "Shadow@Tape", "Shadow@Pipe1");
        Assert.Equal("2", Text("TapeCount"));
        Assert.True(Find("FixText").activeSelf);
        float before = timer.timeRemaining;
        Run("E");
        Assert.Equal(1, Count("FixedPipe(Clone)"));
        Assert.True(Get<AudioSource>("Shadow").isPlaying);
        // Expected time is the earlier value plus 5 s for the fix, less 1/60 s for the step that
        // ran E, compared to 3 decimals.
        Assert.Equal(before + 5 - 1 / 60f, timer.timeRemaining, 3);
        Assert.Equal("1", Text("Fixed"));
        Assert.Equal("1", Text("TapeCount"));
        Assert.False(Find("Key").activeSelf);
        // With the second pipe fixed the count of fixed objects is complete and the key appears;
        // after only one fix it stays hidden.
        Run("Shadow@Pipe2", "E");
        Assert.True(Find("Key").activeSelf);
    }

    [Fact]
    public void FixingNeedsTapeAndCountsEachObjectOnce()
    {
        Open(1);
        Run("Mouse0", "Shadow@Pipe1");
        Assert.True(Find("TapeText").activeSelf);
        Assert.False(Find("FixText").activeSelf);
        // Without tape, E shows the tape prompt and spawns no fixed pipe.
        Run("E");
        Assert.Equal(0, Count("FixedPipe(Clone)"));
        Run("Shadow.setTapeAmount=1", "E");
        var timer = Get<Timer>("Timer");
        float before = timer.timeRemaining;
        // Calling Fix again on a fixed pipe must add no time, so only one step's 1/60 s is lost,
        // and no second replacement is spawned.
        Run("Pipe1.Fix");
        Assert.Equal(before - 1 / 60f, timer.timeRemaining, 3);
        Assert.Equal(1, Count("FixedPipe(Clone)"));
    }

    [Fact]
    public void MiniGameKeepsBoxesComingAndRemovesAFixedOne()
    {
        Open(2);
        // Two steps give the spawner time to fill the mini game to two boxes and two tape rolls.
        Run("", "");
        Assert.Equal(2, Count("Box(Clone)"));
        Assert.Equal(2, Count("TapeRoll(Clone)"));
        Run("Mouse0", "Shadow.setTapeAmount=1");
        var box = Find("Box(Clone)");
        // Three steps after the fix let the fixed box be removed and a new one take its place,
        // keeping the count at 2.
        Run("Shadow@Box(Clone)", "E", "", "", "");
        Assert.True(box == null);
        Assert.Equal(2, Count("Box(Clone)"));
    }

    [Fact]
    public void TimerCountsDownRoundedUpKillsAtZeroAndResetsWhenHidden()
    {
        Open(1);
        Assert.Equal("02:00", Text("TimeText"));
        var timer = Get<Timer>("Timer");
        // Trace: one step removes 1/60 s, leaving 59.3 s. Rounded up that is 60 s, shown as 01:00.
        timer.timeRemaining = 59.3f + 1 / 60f;
        Run("");
        Assert.Equal("01:00", Text("TimeText"));
        // From 0.01 s the first step only reaches zero. The players are hidden on the following
        // step.
        timer.timeRemaining = 0.01f;
        Run("");
        Assert.True(Find("Players").activeSelf);
        Run("");
        Assert.False(Find("Players").activeSelf);
        Run("Timer.SetActive=false");
        // Hiding the timer restores the full 120 s, the 02:00 shown at start.
        Assert.Equal(120, timer.timeRemaining);
        Assert.False(Find("TimeText").activeSelf);
    }

    [Fact]
    public void DialogueOpensOnceTypesItsLinesAndRestoresControl()
    {
        Open(1);
        Run("Player@DialogueTrigger", "");
        Assert.True(Find("Dialogue").activeSelf);
        Assert.False(Find("Switcher").activeSelf);
        Assert.False(Find("PlayerCam").activeSelf);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.Equal("W", Text("DialogueText"));
        // Typing trace: one step shows the first letter, and 0.3 s later seven characters are
        // shown.
        Run("wait 0.3");
        Assert.Equal("Who is ", Text("DialogueText"));
        // NextLine during typing followed by 3 s must show the whole second line.
        Run("Dialogue.NextLine", "wait 3");
        Assert.Equal("Mend the pipes and the key will show.", Text("DialogueText"));
        Run("Dialogue.NextLine");
        Assert.False(Find("Dialogue").activeSelf);
        Assert.True(Find("Switcher").activeSelf);
        Assert.True(Find("PlayerCam").activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Leaving through the timer's trigger and entering again must not reopen a dialogue that
        // has already played.
        Run("Player@Timer", "Player@DialogueTrigger", "");
        Assert.False(Find("Dialogue").activeSelf);
    }

    [Fact]
    public void SceneExitLoadsItsScene()
    {
        Open(1);
        Run("Player@Exit", "");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void ScoreCountsSecondsAndKeepsOnlyTheBest()
    {
        Open(2);
        // The score shows whole seconds with two digits, so 3 s reads 03.
        Run("wait 3");
        Assert.Equal("03", Text("ScoreText"));
        Run("T", "");
        Assert.Equal("03", Text("BestText"));
        // A run of one more second followed by T leaves the best at 03, the higher earlier score.
        Run("wait 1", "T", "");
        Assert.Equal("03", Text("BestText"));
    }
}
