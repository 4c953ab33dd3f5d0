/*
 * Left click toggles control between player1 and player2, with a cooldown, a random switch sound,
 * a camera priority swap and a short lens-distortion pulse. T reloads the scene. Start applies
 * saved mouse speed and volume from PlayerPrefs, and Update does nothing once the Health on this
 * object reports death. timesinceswitch gates switching and decides when the post-process layer
 * turns off, while ppSpeed times the rise of the distortion.
 */
using Cinemachine;
using Cinemachine.PostFX;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
public class PlayerSwithcer : MonoBehaviour
{
    [SerializeField] public GameObject player1;
    [SerializeField] public GameObject player2;
    [SerializeField] CinemachineVirtualCamera freeLook1;
    [SerializeField] CinemachineVirtualCamera freeLook2;
    [SerializeField] private GameObject pause;
    [SerializeField] private Camera playrCam;
    [SerializeField] private Camera shadowCam;
    [SerializeField] AudioClip[] switchs;
    [SerializeField] AudioSource sudioClip;
    [SerializeField] float timesinceswitch;
    [SerializeField] CinemachinePostProcessing volume;
    [SerializeField] float ppSpeed;
    LensDistortion lens;
    Health health;
    PostProcessLayer postProcessLayer;
    Camera maincamera;
    void Start()
    {
        health = GetComponent<Health>();
        Cursor.lockState = CursorLockMode.Locked;
        maincamera = Camera.main;
        postProcessLayer = maincamera.gameObject.GetComponent<PostProcessLayer>();
        postProcessLayer.enabled = false;
        // Reads back the keys that Settings.SetMouseSpeed writes.
        foreach (ThirdPersonOrbitCamBasic camera in FindObjectsOfType<ThirdPersonOrbitCamBasic>())
        {
            camera.horizontalAimingSpeed = PlayerPrefs.GetFloat("speed");
            camera.verticalAimingSpeed = PlayerPrefs.GetFloat("speedv");
        }
        foreach (AudioSource audio in FindObjectsOfType<AudioSource>())
        {
            // Sources tagged M are skipped, since Settings treats the M object as the music source
            // with its own volume.
            if (audio.CompareTag("M") == false)
            {
                audio.volume = PlayerPrefs.GetFloat("volume");
            }
        }
    }
    void Update()
    {
        if (health.isDead)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        //object back and forth
        if (Input.GetMouseButtonDown(0) && !player1.active && timesinceswitch < 1)
        {
            // A switch sets timesinceswitch to 3, and the gate needs it below 1, so clicks are
            // ignored for about 2 seconds after each switch.
            Cursor.lockState = CursorLockMode.Locked;
            postProcessLayer.enabled = true;
            player1.SetActive(true);
            player2.SetActive(false);
            // Cinemachine makes the higher-priority virtual camera live, so 20 against 0 hands the
            // view to the active player's camera.
            freeLook1.Priority = 20;
            freeLook2.Priority = 0;
            int randSound = Random.Range(0, switchs.Length);
            sudioClip.clip = switchs[randSound];
            sudioClip.Play();
            timesinceswitch = 3;
            ppSpeed = 0.3f;

        }
        else if (Input.GetMouseButtonDown(0) && player1.active && timesinceswitch < 1)
        {
            Cursor.lockState = CursorLockMode.Locked;
            postProcessLayer.enabled = true;
            player1.SetActive(false);
            player2.SetActive(true);
            freeLook1.Priority = 0;
            freeLook2.Priority = 20;
            int randSound = Random.Range(0, switchs.Length);
            sudioClip.clip = switchs[randSound];
            sudioClip.Play();
            timesinceswitch = 3;
            ppSpeed = 0.3f;
        }



        // At rest this drops below 0 within a frame and is clamped back to 0 below, which keeps
        // the gate open.
        timesinceswitch -= Time.deltaTime;
        if (ppSpeed > 0)
        {
            // Each frame closes 10 times deltaTime of the gap, about one sixth at 60 fps. For
            // about 0.3 s the intensity eases toward 90, then it eases back to 0.
            lens = volume.m_Profile.GetSetting<LensDistortion>();
            lens.intensity.overrideState = true;
            lens.intensity.value = Mathf.Lerp(lens.intensity.value, 90, 10f * Time.deltaTime);
            ppSpeed -= Time.deltaTime;
        }
        else  if (ppSpeed <= 0)
        {
            lens = volume.m_Profile.GetSetting<LensDistortion>();
            lens.intensity.overrideState = true;
            lens.intensity.value = Mathf.Lerp(lens.intensity.value, 0, 10f * Time.deltaTime);
            ppSpeed = 0f;
        }

        if (timesinceswitch <= 0)
        {
            // The layer was enabled at the switch, so the effect stays visible for about 3
            // seconds, until this countdown ends.
            postProcessLayer.enabled = false;
            timesinceswitch = 0;
        }

    }
}
