using UnityEngine;

public class Music : MonoBehaviour
{
    [SerializeField] AudioClip[] sounds;
    [SerializeField] AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        // Survives scene loads, so the music keeps playing between scenes.
        DontDestroyOnLoad(gameObject);
        int randSound = Random.Range(0, sounds.Length);
        audioSource.clip = sounds[randSound];
        audioSource.Play();
    }

    // Update is called once per frame
    void Update()
    {
        // When a clip ends, another random clip starts, and the same one may repeat.
        if (audioSource.isPlaying == false)
        {
            int randSound = Random.Range(0, sounds.Length);
            audioSource.clip = sounds[randSound];
            audioSource.Play();
        }
    }
}
