/*
 * Backs a settings panel whose UI callbacks apply quality, fullscreen, mouse speed and volume, and
 * save them in PlayerPrefs. While the panel is enabled, the PlayerSwithcer object is switched off
 * and the cursor is freed; disabling restores both. volumeSliders is indexed by role: 0 is master
 * volume, 1 is music volume and 2 is mouse speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    public Slider[] volumeSliders;
    public Toggle fullscreenToggle;
    int activeScreenQuaIndex;
    [SerializeField] AudioSource[] audioSources;
    [SerializeField] AudioSource musicSource;
    PlayerSwithcer playerSwithcer;



    void OnEnable()
    {
        // Found on each enable and kept so that OnDisable can re-enable the same object.
        playerSwithcer = FindObjectOfType<PlayerSwithcer>();
        if(playerSwithcer)
        {
            playerSwithcer.gameObject.SetActive(false);
        }
        Cursor.lockState = CursorLockMode.Confined;
    }
    void OnDisable()
    {
        if (playerSwithcer)
        {
            playerSwithcer.gameObject.SetActive(true);
        }
        Cursor.lockState = CursorLockMode.Locked;
    }

    void Start()
    {
        activeScreenQuaIndex = PlayerPrefs.GetInt("screen qua index");
        // SetFullscreen stores the flag as 1 or 0. Any other value reads as windowed.
        bool isFullscreen = PlayerPrefs.GetInt("fullscreen") == 1;
        fullscreenToggle.isOn = isFullscreen;
    }

    public void SetQuality(int i)
    {
        QualitySettings.SetQualityLevel(i);
        PlayerPrefs.SetInt("screen qua index", i);
        PlayerPrefs.Save();

    }
    public void SetFullscreen(bool isFullscreen)
    {
        Screen.fullScreen = isFullscreen;
        PlayerPrefs.SetInt("fullscreen", isFullscreen ? 1 : 0);
        PlayerPrefs.Save();
    }
    public void SetMouseSpeed() 
    {
        foreach (ThirdPersonOrbitCamBasic camera in FindObjectsOfType<ThirdPersonOrbitCamBasic>())
        {
            // The slider value is scaled by 10, so 0.5 gives an aiming speed of 5 on both axes.
            // PlayerSwithcer.Start reads these keys back.
            camera.horizontalAimingSpeed = volumeSliders[2].value * 10;
            camera.verticalAimingSpeed = volumeSliders[2].value * 10;
            PlayerPrefs.SetFloat("speed", camera.horizontalAimingSpeed);
            PlayerPrefs.SetFloat("speedv", camera.verticalAimingSpeed);

        }
        PlayerPrefs.Save();
    }
    public void SetMasterVolume()
    {
        foreach (AudioSource audioSource in audioSources)
        {
            audioSource.volume = volumeSliders[0].value;
            // Every listed source gets the same value, and it is saved under the key that
            // PlayerSwithcer.Start applies to non-music sources.
            PlayerPrefs.SetFloat("volume", audioSource.volume);
        }
    }
    public void SetMusicVolume()
    {
        // Finds the music source by the M tag on first use. When no object carries the tag, the
        // volume step below is skipped.
        if (musicSource == null)
        {
            GameObject music = GameObject.FindGameObjectWithTag("M");
            AudioSource audio = music != null ? music.GetComponent<AudioSource>() : null;
            if (audio != null)
            {
                musicSource = audio;
            }
            else
            {
                print("musicNotFound");
            }
        }

        if (GameObject.FindGameObjectWithTag("M") != null)
        {
            musicSource.volume = volumeSliders[1].value;
        }
    }
}
