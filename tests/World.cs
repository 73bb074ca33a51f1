using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scenes on a clean stand-in and steps its frames.
static class World
{
    public const float Frame = 1f / 60f;
    public static readonly string[] Quiet = { "Oryx 3", "Oryx Portal", "Oryx Portal (1)", "Oryx Portal (2)", "BeamSpawner" };

    // The settings scene, awake and started.
    public static void Settings()
    {
        Engine.Reset();
        KeyManager.instance = null;
        Program.RegisterScenes();
        SceneManager.LoadScene("Settings");
        Run(2 * Frame);
    }

    // The fight as the menu starts it, with the named objects switched off before it wakes; the player can't die.
    public static PlayerStats Fight(params string[] off)
    {
        Settings();
        SceneManager.LoadScene("MainScene");
        Engine.Step(Frame);
        foreach (string name in off)
        {
            GameObject.Find(name).SetActive(false);
        }
        PlayerStats player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerStats>();
        player.godMode = true;
        return player;
    }

    public static void Run(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / Frame); frame++)
        {
            Engine.Step(Frame);
        }
    }

    // Takes the target out of every touch for a frame, then puts it back.
    public static void StepAway(Transform target)
    {
        Vector3 spot = target.position;
        target.position = new Vector3(50, 50, 0);
        Engine.Step(Frame);
        target.position = spot;
    }

    public static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
