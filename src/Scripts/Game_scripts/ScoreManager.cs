/*
 * Accumulates score over time while the game runs, saving any new highscore under the PlayerPrefs
 * key "hs". Both values are written to the UI text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    public float score;
    public float highscore;

    public Text _score;
    public Text gameOverScore;
    public Text _highscore;

    private float scorePerSecond = 3.5f;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        highscore = PlayerPrefs.GetFloat("hs", 0f);
    }

    // Update is called once per frame
    void Update()
    {
        if(!GameManager.instance.isGameOver)
        {
            AddScore();
            SetHighscore();
        }

        SetScoreText();
    }

    private void AddScore()
    {
        score += scorePerSecond * Time.deltaTime;
        // The rate grows with the score itself: at score 100 it rises by about 100*0.000225*2.2 ≈
        // 0.05 points per second, every second.
        scorePerSecond += score * 0.000225f * Time.deltaTime * 2.2f;
    }

    private void SetHighscore()
    {
        if(score > highscore)
        {
            highscore = score;
            PlayerPrefs.SetFloat("hs", highscore);
        }
    }

    private void SetScoreText()
    {
        _score.text = score.ToString("0");
        _highscore.text = highscore.ToString("0");

        // The game-over text only updates while it is shown.
        if (gameOverScore.isActiveAndEnabled)
            gameOverScore.text = score.ToString("0");
    }
}
