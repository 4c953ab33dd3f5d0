using UnityEngine;

public class Destroyer : MonoBehaviour
{
    Fixable fixable;
    Spawner spawner;
    // Start is called before the first frame update
    void Start()
    {
        fixable = GetComponent<Fixable>();
        spawner = FindObjectOfType<Spawner>();
    }

    // Update is called once per frame
    void Update()
    {
        // Once fixed, it leaves TapePlacer's list and the spawner's tape count drops by one before
        // the object is removed; Fix has already lowered boxamount.
        if (fixable.didFix)
        {
            FindObjectOfType<TapePlacer>().removeFixable(GetComponent<Fixable>());
            print("de" + gameObject);
            spawner.tapeamount--;
            Destroy(gameObject);
        }
    }
}
