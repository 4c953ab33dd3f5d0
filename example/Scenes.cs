// The game's scenes in build order (0 menu, 1 level, 2 mini-game), built in code with the fields a
// scene file would set; the scene files themselves are not part of this project.
using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using Cinemachine.PostFX;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The array index is the build index: Host.Open(0) runs Menu, and SceneManager.LoadScene(n)
    /// makes the host call All[n] at the end of that frame, so reordering these entries changes
    /// what each number loads.
    /// </summary>
    public static readonly Action[] All = { Menu, Level, MiniGame };

    static void Menu()
    {
        Add<MainMenuUI>(Obj("Menu"));
        var music = Obj("Music", tag: "M");
        // Add takes field names and values in pairs; here Music gets three clips of 10 s each and
        // the AudioSource added to the same object.
        Add<Music>(music, "sounds", Clips(10, "Theme", "March", "Waltz"), "audioSource", music.AddComponent<AudioSource>());
        SettingsPanel(Obj("UISound").AddComponent<AudioSource>());
    }

    static void Level()
    {
        // Common builds a 120-second timer and returns the switcher's AudioSource, which later
        // joins the break sound in the level's settings panel.
        var switchSound = Common(120);
        var enemy = Trigger("Enemy", 0, 6);
        enemy.tag = "Enemy";
        // Colliders touch when every axis gap is under half their summed sizes: against a player
        // of size 1 at the origin, this enemy at z 6 is reached once the player's z lies between
        // 4.5 and 7.5 and its x between -1.5 and 1.5.
        enemy.GetComponent<BoxCollider>().size = new Vector3(2, 4, 2);
        enemy.AddComponent<AIHealth>();
        var breakText = Prompt("BreakText");
        Add<Destroyable>(Trigger("Crate1", 10), "DestroyText", breakText);
        Add<Destroyable>(Trigger("Crate2", 20), "DestroyText", breakText);
        var breaker = Obj("Breaker");
        var breakSound = breaker.AddComponent<AudioSource>();
        Add<Destroy>(breaker, "sestroySounds", Clips(1, "Crash", "Smash"), "audioSource", breakSound);
        var door = Add<Door>(Trigger("Door", 30), "canOpenText", Prompt("OpenText"), "GetKeyText", Prompt("KeyText"));
        var key = Add<Key>(Trigger("Key", 40), "doorToOpen", door);
        Add<Tape>(Trigger("Tape", 50), "tapeAmount", 2);
        // One hidden repaired pipe is shared by both broken pipes as their FixObject.
        var fixedPipe = Obj("FixedPipe", shown: false);
        GameObject fixText = Prompt("FixText"), tapeText = Prompt("TapeText");
        foreach (var (name, x) in new[] { ("Pipe1", 60f), ("Pipe2", 70f) })
        {
            var pipe = Trigger(name, x);
            Add<Fixable>(pipe, "FixObject", fixedPipe, "place", pipe.transform, "canFixText", fixText, "GetTapeText", tapeText, "key", key);
        }
        // The dialogue box starts hidden, and its text, being a child, is hidden with it; the
        // trigger at the same x points at this object's Dialogue component.
        var dialogue = Trigger("Dialogue", 80, shown: false);
        Add<Dialogue>(dialogue, "text", Add<TextMeshProUGUI>(Obj("DialogueText", dialogue)), "textSpeed", 0.05f,
            "lines", new[] { "Who is there?", "Mend the pipes and the key will show." });
        Add<DialogueTrigger>(Trigger("DialogueTrigger", 80), "dialogue", dialogue.GetComponent<Dialogue>());
        SettingsPanel(switchSound, breakSound);
        Add<LoadNextScene>(Trigger("Exit", 90), "scenetoload", 2);
    }

    static void MiniGame()
    {
        Common(60);
        // TapeRoll and Box are hidden templates for the Spawner: hidden objects get no updates or
        // touches, while each copy made from them is shown.
        var tape = Trigger("TapeRoll", 0, shown: false);
        tape.AddComponent<Tape>();
        var box = Trigger("Box", 0, shown: false);
        Add<Fixable>(box, "place", box.transform, "canFixText", Prompt("FixText"), "GetTapeText", Prompt("TapeText"));
        box.AddComponent<Destroyer>();
        Add<Spawner>(Obj("Spawner"), "tape", tape, "box", box,
            "spawnPoints", new[] { 10, 20, 30 }.Select(x => Obj("Spawn" + x / 10, x: x).transform).ToArray());
        Add<Score>(Obj("Score"), "ScoreText", Add<TextMeshProUGUI>(Obj("ScoreText")), "maxScoreText", Add<TextMeshProUGUI>(Obj("BestText")));
    }

    /// <summary>What the level and the mini-game share: cameras, players, switcher, HUD, death panel and timer.</summary>
    static AudioSource Common(float seconds)
    {
        // The tag lets Camera.main find this camera.
        var camera = Obj("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<PostProcessLayer>();
        var profile = new PostProcessProfile();
        profile.settings.Add(new LensDistortion());
        GameObject playerCam = Obj("PlayerCam"), shadowCam = Obj("ShadowCam");
        playerCam.AddComponent<ThirdPersonOrbitCamBasic>();
        shadowCam.AddComponent<ThirdPersonOrbitCamBasic>();
        var players = Obj("Players");
        // The shadow starts hidden under Players with its own tag, so at first only the player is
        // in play.
        GameObject player = Obj("Player", players, tag: "Player"), shadow = Obj("Shadow", players, false, "Shadow");
        player.AddComponent<BoxCollider>();
        shadow.AddComponent<BoxCollider>();
        var tapeHud = Obj("TapeHUD", shown: false);
        Add<TapePlacer>(shadow, "tapesounds", Clips(1, "Rip"), "audioSource", shadow.AddComponent<AudioSource>(), "noti", tapeHud,
            "fixedText", Add<TextMeshProUGUI>(Obj("Fixed", tapeHud)), "fixableText", Add<TextMeshProUGUI>(Obj("Fixables", tapeHud)),
            "tapeAmonutText", Add<TextMeshProUGUI>(Obj("TapeCount", tapeHud)));
        var switcher = Obj("Switcher");
        var switchSound = switcher.AddComponent<AudioSource>();
        // PlayerCam gets priority 20 and ShadowCam keeps 0; the post-processing component with the
        // lens-distortion profile sits on PlayerCam.
        var swithcer = Add<PlayerSwithcer>(switcher, "player1", player, "player2", shadow, "switchs", Clips(1, "Whoosh", "Warp"),
            "freeLook1", Add<CinemachineVirtualCamera>(playerCam, "Priority", 20), "freeLook2", Add<CinemachineVirtualCamera>(shadowCam),
            "sudioClip", switchSound, "volume", Add<CinemachinePostProcessing>(playerCam, "m_Profile", profile));
        var health = Add<Health>(switcher, "Players", players, "deathUI", Add<DeathUI>(Obj("DeathPanel", shown: false)).gameObject,
            "currentHealth", Add<TextMeshProUGUI>(Obj("HealthText")), "slider", Add<Slider>(Obj("HealthSlider")));
        // A hidden projectile template: the host moves only bodies of shown objects, so only shown
        // copies of it fall.
        var projectile = Trigger("Projectile", 0, shown: false);
        projectile.AddComponent<Rigidbody>();
        Add<Pro1>(projectile, "hitFX", Obj("HitFX", shown: false));
        Add<Attack>(player, "projectile", projectile, "playerSwithcer", swithcer, "attackPos", player.transform);
        var timeText = Add<TextMeshProUGUI>(Obj("TimeText"));
        Add<Timer>(Obj("Timer"), "timeRemaining", seconds, "timeText", timeText, "timeObj", timeText.gameObject, "health", health);
        return switchSound;
    }

    static void SettingsPanel(params AudioSource[] sources)
    {
        var panel = Obj("Settings", shown: false);
        Add<Settings>(panel, "audioSources", sources, "fullscreenToggle", Add<Toggle>(Obj("Fullscreen", panel)),
            "volumeSliders", new[] { "MasterVolume", "MusicVolume", "MouseSpeed" }.Select(n => Add<Slider>(Obj(n, panel))).ToArray());
    }

    /// <summary>
    /// Objects sit at height 0; a new object is already shown, so SetActive changes something only
    /// when shown is false.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool shown = true, string tag = "Untagged", float x = 0, float z = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, 0, z);
        g.SetActive(shown);
        return g;
    }

    static GameObject Trigger(string name, float x, float z = 0, bool shown = true)
    {
        var g = Obj(name, shown: shown, x: x, z: z);
        g.AddComponent<BoxCollider>();
        return g;
    }

    /// <summary>
    /// A hidden text object, returned as the GameObject that scripts show and hide.
    /// </summary>
    static GameObject Prompt(string name) => Add<TextMeshProUGUI>(Obj(name, shown: false)).gameObject;

    /// <summary>
    /// Every clip in one call has the same length, which sets how long an AudioSource playing it
    /// counts as playing.
    /// </summary>
    static AudioClip[] Clips(float length, params string[] names) =>
        names.Select(n => new AudioClip { name = n, length = length }).ToArray();

    /// <summary>Adds a component with its serialized fields set, as a scene file sets them.</summary>
    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        return c;
    }
}
