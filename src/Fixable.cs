/*
 * A repair spot that a Shadow-tagged object carrying a TapePlacer can fix. Entering the trigger
 * sets canFix and shows a prompt based on the tape count. TapePlacer registers the spot and calls
 * Fix, which spawns FixObject, marks didFix, adds time to the Timer and lowers the spawner's
 * boxamount. Done reveals the key that Start hid.
 */
using UnityEngine;

public class Fixable : MonoBehaviour
{
    public bool canFix;
    [SerializeField] GameObject FixObject;
    [SerializeField] Transform place;
    [SerializeField] GameObject canFixText;
    [SerializeField] GameObject GetTapeText;
    [SerializeField] float timePerFix = 5;
    [SerializeField] Key key;
    Vector3 wheretoPutIt;
    public bool didFix;
    TapePlacer tapePlacer;
    Spawner spawner;
    void OnTriggerEnter(Collider other)
    {
        if (other.TryGetComponent(out TapePlacer TP) && other.CompareTag("Shadow"))
        {
            canFix = true;
            // With tape left the fix prompt appears, otherwise the get-tape prompt. canFix is set
            // either way.
            if (TP.GetTapeAmount() > 0 && canFixText != null)
            {
                canFixText.gameObject.SetActive(true);
            }
            else if (GetTapeText != null)
            {
                GetTapeText.gameObject.SetActive(true);
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Shadow"))
        {
            canFix = false;
            if (canFixText != null)
            {
                canFixText.gameObject.SetActive(false);
            }
            if (GetTapeText != null)
            {
                GetTapeText.gameObject.SetActive(false);
            }
        }
    }
    void Start()
    {
        if (tapePlacer = FindObjectOfType<TapePlacer>())
        {
            tapePlacer.addFixable(this);
        }

        // The key stays hidden until TapePlacer calls Done once all fixes are counted.
        if (key && key.isActiveAndEnabled)
        {
            key.gameObject.SetActive(false);
        }
        if (FindObjectOfType<Spawner>() != null)
        {
            spawner = FindObjectOfType<Spawner>();
        }

    }
    public void Fix()
    {
        // A second call does nothing, so time and boxamount change only once per object.
        if (didFix)
        {
            print("no");
            return;
        }
        else
        {
            if (!didFix)
            {
                wheretoPutIt = place.transform.position;
                if (FixObject != null)
                {
                    // The spawned object takes its position from place but its rotation from this
                    // object.
                    Instantiate(FixObject, wheretoPutIt, transform.rotation);
                }
                if (canFixText != null)
                {
                    canFixText.gameObject.SetActive(false);

                }
                if (GetTapeText != null)
                {
                    GetTapeText.gameObject.SetActive(false);
                }
                didFix = true;
                // With the default timePerFix of 5, a fix raises 20 seconds remaining to 25.
                FindObjectOfType<Timer>().AddTime(timePerFix);
                if (spawner != null)
                {
                    spawner.boxamount--;
                }
            }

        }
    }
    public void Done()
    {
        if (key)
        {
            key.gameObject.SetActive(true);
        }
    }
}
