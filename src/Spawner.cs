using UnityEngine;

/// <summary>
/// Keeps tape and boxes in play: while either count is under its maximum, one more is placed at a
/// random spawn point. Destroyer and Fixable lower the counts.
/// </summary>
public class Spawner : MonoBehaviour
{
    [SerializeField] GameObject tape;
    [SerializeField] GameObject box;
    [SerializeField] Transform[] spawnPoints;
    [SerializeField] int maxTape = 2;
    [SerializeField] int maxBox = 2;
    public int tapeamount;
    public int boxamount;

    void Update()
    {
        if (tapeamount < maxTape)
        {
            Instantiate(tape, spawnPoints[Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
            tapeamount++;
        }
        if (boxamount < maxBox)
        {
            Instantiate(box, spawnPoints[Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
            boxamount++;
        }
    }
}
