/*
 * Holds shared game state that other scripts read through the static instance: the game-over flag,
 * obstacle speed, spawn interval and player force. The spawner calls AddSpawnCycle once per wave
 * to speed play up. InitiateGameOver sets the flag the other scripts check and plays the game-over
 * clip.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public bool isGameOver;
    public float obstacleVelocity = 8f;

    public float t_spawnCycle;
    private int spawnCycles;

    //player
    public float playerForce;

    public Animation animation;
    public AnimationClip goClip;
    private void Awake()
    {
        // Set in Awake so that other scripts can read it from their Start.
        instance = this;
    }

    private void Start()
    {
        if(animation != null)
            animation.gameObject.SetActive(false);
    }
    public void InitiateGameOver()
    {
        isGameOver = true;
        animation.gameObject.SetActive(true);
        PlayGameoverAnimation();
    }

    public void RestartScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void ReturnToMainScreen()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }
    public void OpenGameScreen()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void AddSpawnCycle()
    {
        spawnCycles++;

        // Example starting from speed 8: the first call gives 8 + 8*1*0.005 = 8.04, and the second
        // gives 8.04 + 8.04*2*0.005 ≈ 8.12. Growth stops once the score passes 550.
        if (GetComponent<ScoreManager>().score <= 550)
        {
            obstacleVelocity += obstacleVelocity * spawnCycles * 0.005f;
            if (obstacleVelocity > 22)
                obstacleVelocity = 21;
        }

        if(t_spawnCycle > 1.8)
            t_spawnCycle -= t_spawnCycle * spawnCycles * 0.0075f;

        if (t_spawnCycle < 1.9)
            t_spawnCycle = 1.8f;
    }

    void PlayGameoverAnimation()
    {
        goClip.legacy = true;
        animation.AddClip(goClip, goClip.name);
        animation.Play(goClip.name);
        animation.Play(goClip.name);
    }
}
