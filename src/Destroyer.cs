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
        // Once fixed, it leaves TapePlacer's list and both spawner counts drop by one before the
        // object is removed.
        if (fixable.didFix)
        {
            FindObjectOfType<TapePlacer>().removeFixable(GetComponent<Fixable>());
            print("de" + gameObject);
            spawner.tapeamount--;
            spawner.boxamount--;
            Destroy(gameObject);
        }
    }
}
