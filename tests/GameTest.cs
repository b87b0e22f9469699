using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with a fresh save folder and the example's scenes, so the
/// scripts are joined as the game joins them.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        SIS.DBManager.purchased.Clear();
        Scenes.Register();
    }

    protected static GameControl Game => GameControl.control;

    // Loads a scene and runs the frame that starts its scripts.
    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame(0.02f);
        Host.Frame(0.02f);
    }

    // A stage entered from the menu, with the progress that the test sets on GameControl.
    protected static StageController Stage(Action<GameControl> progress = null)
    {
        Load(0);
        progress?.Invoke(Game);
        Load(1);
        return Find<StageController>();
    }

    protected static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

    // What the save file holds, read by a later GameControl, which destroys itself after loading.
    protected static GameControl Saved() => new GameObject().AddComponent<GameControl>();

    // A bullet of that tag reported by the physics as a contact with the target.
    protected static GameObject Hit(Component target, string bulletTag)
    {
        GameObject bullet = new GameObject("bullet") { tag = bulletTag };
        target.gameObject.SendMessage("OnCollisionEnter", new Collision(bullet, new ContactPoint(target.transform.position, Vector3.forward)));
        return bullet;
    }

    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
