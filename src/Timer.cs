/*
 * Counts down while enabled, shows the time as minutes and seconds, and calls Health.Die when it
 * runs out. AddTime extends it, as Fixable.Fix does.
 */
using UnityEngine;
using TMPro;

public class Timer : MonoBehaviour
{
    public float timeRemaining;
    public float initailTimeRemaining;
    public bool timerIsRunning;
    [SerializeField] TextMeshProUGUI timeText;
    [SerializeField] GameObject timeObj;
    [SerializeField] Health health;
    void OnEnable()
    {
        initailTimeRemaining = timeRemaining;
        timerIsRunning = true;
        timeObj.gameObject.SetActive(true);
    }
    void OnDisable()
    {
        timerIsRunning = false;
        // Restoring the value captured in OnEnable means that re-enabling restarts from the same
        // starting time.
        timeRemaining = initailTimeRemaining;
        if (timeObj != null)
        {
            timeObj.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        if (timerIsRunning)
        {
            if (timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                DisplayTime(timeRemaining);
            }
            else
            {
                Debug.Log("Time out!");
                timeRemaining = 0;
                timerIsRunning = false;
                health.Die();
            }
        }
    }

    void DisplayTime(float timeToDisplay)
    {
        // One second is added before splitting, so 65.3 seconds left shows 01:06 and a last
        // partial second shows 00:01 rather than 00:00.
        timeToDisplay += 1;
        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float second = Mathf.FloorToInt(timeToDisplay % 60);
        timeText.text = string.Format($"{minutes:00}:{second:00}");




    }
    public void AddTime(float timePerFix)
    {
        timeRemaining += timePerFix;
    }
}
