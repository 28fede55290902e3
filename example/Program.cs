// Plays the Unity editor's part: builds the scenes and feeds keys and clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from the console: the static constructor registers the Menu and Game scenes,
/// Main steps once to build scene 0, then passes each line to Feed. Feed runs a GameManager button
/// by reflection, or holds A or D, or waits, for the given seconds of 0.02 s frames. It then
/// reports the player's x, the obstacle count and the scores.
/// </summary>
public static class Program
{
    static Program() => Engine.scenes = new (string, Action)[] { ("Menu", () => Make<GameManager>()), ("Game", Game) };

    static T Make<T>(float x = 0, float y = 0, float z = 0, params Type[] types)
    {
        // GameObject adds Transform ahead of the given types and drops repeats, so
        // Make<Transform>(-4, 1, 40) gives a single Transform at that point.
        var obj = new GameObject(typeof(T).Name, types.Prepend(typeof(T)));
        obj.transform.position = new(x, y, z);
        return obj.GetComponent<T>();
    }

    static void Game()
    {
        var game = Make<GameManager>(0, 0, 0, typeof(ScoreManager));
        var score = game.GetComponent<ScoreManager>();
        (game.t_spawnCycle, game.playerForce, game.goClip) = (3, 1, new AnimationClip { name = "GameOver" });
        game.animation = Make<Animation>(0, 0, 0, typeof(Text));
        (score.gameOverScore, score._score, score._highscore) = (game.animation.GetComponent<Text>(), Make<Text>(), Make<Text>());
        // The ground has no Rigidbody, so bodies touching it stop falling; the player at y 1
        // touches it until the size of x passes 5.5.
        Make<Collider>(0, 0, 10).transform.localScale = new(10, 1, 62);
        Make<Player>(0, 1, 0, typeof(Rigidbody), typeof(Collider));
        Make<Camera>();
        var destroyer = Make<Collider>(0, 1, -15, typeof(ObjDestroyer));
        (destroyer.isTrigger, destroyer.transform.localScale) = (true, new Vector3(10, 1, 1));
        var spawner = Make<ObstacleSpawner>();
        for (var i = 0; i < 5; i++)
            spawner.SpawnPositions[i] = Make<Transform>(i * 2 - 4, 1, 40);
        spawner.obstaclePrefab = Make<Obstacle>(0, 0, 0, typeof(Rigidbody), typeof(Collider));
        spawner.obstaclePrefab.gameObject.tag = "Obstacle";
        // Removing the prefab from the scene keeps it from being simulated, while Instantiate
        // still copies its tag and component types.
        UnityEngine.Object.Destroy(spawner.obstaclePrefab.gameObject);
    }

    public static string Feed(string line)
    {
        var seconds = Time.deltaTime;
        if (line is "OpenGameScreen" or "RestartScene" or "ReturnToMainScreen" or "ExitGame")
            typeof(GameManager).GetMethod(line).Invoke(GameManager.instance, null);
        else if (line.Split(' ') is not ["A" or "D" or "wait", var time] || !float.TryParse(time, out seconds))
            return "takes A, D or wait and seconds, or a button";
        else if (Enum.TryParse(line[..1], out KeyCode key))
            Engine.keys.Add(key);
        // This runs round(seconds / 0.02) frames, at least one: wait 2 runs 99 here and one below,
        // and a button runs only the one below.
        for (var i = 1; i < Math.Round(seconds / Time.deltaTime); i++)
            Engine.Step();
        // The final step runs with keys released, so a held key reports GetKeyUp there.
        Engine.keys.Clear();
        Engine.Step();
        var s = ScoreManager.instance;
        return Engine.scene == 0 ? "menu" : $"x {Engine.All<Player>().First().transform.position.x:0.0}, {Engine.All<Obstacle>().Count()} obstacles, score {s._score.text}, best {s._highscore.text}"
            + (s.gameOverScore.isActiveAndEnabled ? ", game over at " + s.gameOverScore.text : "");
    }

    static void Main()
    {
        Engine.Step();
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
            Console.WriteLine(Feed(line));
    }
}
