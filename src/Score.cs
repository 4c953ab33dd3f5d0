/*
 * Counts elapsed seconds as a score and, when the component is disabled with a higher value,
 * stores it as the best in PlayerPrefs.
 */
using UnityEngine;
using TMPro;

public class Score : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI ScoreText;
    [SerializeField] TextMeshProUGUI maxScoreText;
    float score;
    float maxscore;
    private void Start()
    {
        maxScoreText.text = string.Format($"{maxscore:00}");
    }
    private void Awake()
    {
        maxscore = PlayerPrefs.GetFloat("score");
    }
    void Update()
    {
        if(ScoreText)
        {
            // The 00 format rounds and pads, so 7.6 seconds shows as 08.
            ScoreText.text = string.Format("{0:00}", (score +=Time.deltaTime));
        }
    }
    private void OnDisable()
    {
        if (score > maxscore)
        {
            PlayerPrefs.SetFloat("score", score);
        }
    }
}
