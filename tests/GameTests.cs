/*
 * Unit tests drive the game through Program.Feed and check its status lines. Each test starts from
 * a freshly built Game scene, made in the constructor, which xUnit runs once per test. Spawn
 * copies the obstacle prefab at a chosen x and z with y 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    GameManager game => GameManager.instance;

    public GameTests()
    {
        // Queuing scene 1 and waiting zero seconds builds Game in a single step.
        Engine.next = 1;
        Program.Feed("wait 0");
    }

    GameObject Spawn(float x, float z) => Object.Instantiate(Engine.All<ObstacleSpawner>().First().obstaclePrefab, new(x, 1, z), Quaternion.identity).gameObject;

    [Fact]
    public void ButtonsKeepTheHighScoreAndQuit()
    {
        Assert.Contains("score 7, best ", Program.Feed("wait 2"));
        Assert.EndsWith("score 0, best " + ScoreManager.instance._highscore.text, Program.Feed("RestartScene"));
        Assert.Equal("menu", Program.Feed("ReturnToMainScreen"));
        Program.Feed("OpenGameScreen");
        Assert.StartsWith("x 0.0,", Program.Feed("ExitGame"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void KeysSteerAndFallingOffEndsTheGame()
    {
        // A for 0.2 s runs 10 frames, the key held in the first 9.
        Assert.StartsWith("x -0.9,", Program.Feed("A 0.2"));
        Assert.Equal(-0.9, Camera.main.transform.position.x, 3);
        Assert.Contains("game over", Program.Feed("D 2"));
    }

    [Fact]
    public void HittingAnObstacleEndsTheGame()
    {
        var passed = Spawn(4, -13);
        Spawn(0, 3);
        Assert.EndsWith("game over at 1", Program.Feed("wait 1"));
        Assert.Contains("score 1,", Program.Feed("wait 1"));
        Assert.Same(game.goClip, game.animation.playing);
        Assert.DoesNotContain(passed, Engine.objects);
    }

    [Fact]
    public void WavesLeaveOneLaneOpenAndSpeedUp()
    {
        game.isGameOver = true;
        Assert.StartsWith("x 0.0, 4 obstacles", Program.Feed("wait 4"));
        for (var i = 0; i < 99; i++)
            game.AddSpawnCycle();
        Assert.True(game.obstacleVelocity is >= 21 and <= 22 && game.t_spawnCycle == 1.8f);
    }
}
