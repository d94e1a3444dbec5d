using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on a fresh save file with a seeded Random, and quits at its end.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    protected StartManager game;

    protected GameTest()
    {
        PlayerPrefs.FilePath = prefs;
        UnityEngine.Random.InitState(7);
    }

    /// <summary>
    /// Builds and loads the scene as the example does; passes the guide when asked.
    /// </summary>
    protected StartManager Start(bool passGuide = true)
    {
        game = SceneBuilder.Build();
        SceneRunner.Load();
        for (int i = 0; passGuide && i < 7; i++)
        {
            Tap("Next");
        }
        return game;
    }

    /// <summary>
    /// Quits, as the player does, and starts again on the same save file, changed first if asked.
    /// </summary>
    protected StartManager Restart(Action changeSave = null)
    {
        Application.Quit();
        PlayerPrefs.FilePath = prefs;
        if (changeSave != null)
        {
            changeSave();
        }
        return Start(false);
    }

    protected static GameObject Find(string name)
    {
        return SceneBuilder.Find(name);
    }

    protected static void Tap(string name, float seconds = 0.1f)
    {
        SceneRunner.Tap(Find(name), seconds);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static string Sprite(string name)
    {
        return Find(name).GetComponent<Image>().sprite.name;
    }

    protected static bool Active(string name)
    {
        return Find(name).activeInHierarchy;
    }

    /// <summary>
    /// What Debug.Log wrote while the action ran.
    /// </summary>
    protected static string Logged(Action action)
    {
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(error);
        }
        return log.ToString();
    }

    public void Dispose()
    {
        Application.Quit();
        File.Delete(prefs);
    }
}
