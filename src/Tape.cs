/*
 * When a Shadow-tagged collider enters, the pickup adds tapeAmount to the TapePlacer's supply and
 * hides itself.
 */
using UnityEngine;

public class Tape : MonoBehaviour
{
    [SerializeField] int tapeAmount = 1;
    [SerializeField] TapePlacer shadow;

    void Start()
    {
        shadow = FindObjectOfType<TapePlacer>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Shadow"))
        {
            shadow = FindObjectOfType<TapePlacer>();
            shadow.setTapeAmount(tapeAmount);
            gameObject.SetActive(false);
        }
    }
}
