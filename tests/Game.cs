/*
 * Gives the tests one way into a scene. The static constructor registers the scene builders once.
 * Start sets the Global fields, the clock, input, platform and preferences path to fixed values,
 * seeds the random numbers with 7, runs an optional callback, then loads the scene and runs one
 * frame. The helpers then find objects by name in the loaded scene and drive clicks and buttons
 * through Host.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the example from a fresh game state, as the program does.</summary>
static class Game
{
    /// <summary>
    /// Runs once, before Game is first used, so the builders are registered a single time for all
    /// tests.
    /// </summary>
    static Game()
    {
        Scenes.Register();
        SceneManager.AddBuilder("Empty", () => { });
    }

    public static void Start(string scene, System.Action before = null)
    {
        // Loading "Empty", whose builder adds nothing, moves away from the scene the last test
        // left before the globals are reset.
        Host.Load("Empty");
        Global.timeInDay = 30f;
        Global.dayTimePassed = 0f;
        Global.boatLayoutType = -1;
        Global.boatsInvestigated = Global.pestsIdentified = Global.numOfDaysPassed = Global.score = 0;
        Global.numOfDaysPerGame = 5;
        Global.highScore = -2;
        Global.enemyBoatPositions = Global.friendlyBoatPositions = new Vector3[0];
        Global.enemyBoatRotations = Global.friendlyBoatRotations = new Quaternion[0];
        Global.playerBoatTransforms = new Vector3[2];
        Time.timeScale = 1;
        Engine.quit = false;
        Engine.keys.Clear();
        Engine.mouseButton = false;
        Application.isEditor = false;
        Application.platform = RuntimePlatform.LinuxPlayer;
        // A new random file name in the temp folder on each start, so each test reads and writes
        // preferences at a path of its own.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Path.GetRandomFileName());
        // A fixed seed makes the random numbers repeat from run to run.
        UnityEngine.Random.InitState(7);
        // Runs after the defaults are set and before the scene loads, so the values it sets
        // replace those defaults for the scene's start.
        before?.Invoke();
        Host.Load(scene);
        Engine.Frame();
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static void Click(string name) => Host.Click(Find(name));
    public static bool Button(string name) => Host.PressButton(Find(name));

    /// <summary>What the action prints to the console.</summary>
    public static string Printed(System.Action action)
    {
        // Console.Out is swapped for a StringWriter while the action runs, then set to a new
        // auto-flushing writer on standard output.
        var output = new StringWriter();
        System.Console.SetOut(output);
        action();
        System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
        return output.ToString();
    }
}
