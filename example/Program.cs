using System;
using System.Collections.Generic;
using System.Globalization;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. It builds the scene, loads it, then reads commands from standard input,
/// one a line: tap NAME, hold NAME SECONDS, drag NAME DX DY, scroll NAME X Y, wait SECONDS, show [NAME],
/// quit. PlayerPrefs live in the file that the first argument names (PlayerPrefs.txt by default) and are
/// saved on quit, as Unity saves them.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.FilePath = args.Length > 0 ? args[0] : "PlayerPrefs.txt";
        SceneBuilder.Build();
        SceneRunner.Load();
        Console.Write(Show(null));
        string line;
        while ((line = Console.ReadLine()) != null && Run(line.Trim()))
        {
        }
        Application.Quit();
    }

    /// <summary>
    /// Runs one command; false on quit.
    /// </summary>
    static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        Console.WriteLine("> " + line);
        GameObject target = words.Length > 1 ? SceneBuilder.Find(words[1]) : null;
        if (words.Length > 1 && target == null && words[0] != "wait")
        {
            Console.WriteLine("no object named " + words[1]);
            return true;
        }
        switch (words[0])
        {
            case "tap":
                SceneRunner.Tap(target);
                break;
            case "hold":
                SceneRunner.Tap(target, Number(words, 2));
                break;
            case "drag":
                SceneRunner.Drag(target, new Vector2(Number(words, 2), Number(words, 3)));
                break;
            case "scroll":
                ScrollRect list = target.GetComponent<ScrollRect>();
                if (list == null)
                {
                    Console.WriteLine(words[1] + " is no scroll list");
                    break;
                }
                list.normalizedPosition = new Vector2(Number(words, 2), Number(words, 3));
                break;
            case "wait":
                SceneRunner.Run(Number(words, 1));
                break;
            case "show":
                Console.Write(Show(target));
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("commands: tap NAME, hold NAME SECONDS, drag NAME DX DY, scroll NAME X Y, wait SECONDS, show [NAME], quit");
                break;
        }
        return true;
    }

    static float Number(string[] words, int index)
    {
        float number = 0f;
        if (words.Length > index)
        {
            float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
        return number;
    }

    /// <summary>
    /// The active objects under target (the whole screen without one), one a line, with their text,
    /// sprite, colour, interactable state and sound; then the banner ad, if one shows.
    /// </summary>
    public static string Show(GameObject target)
    {
        List<string> lines = new List<string>();
        if (target == null)
        {
            foreach (Transform root in SceneBuilder.Roots)
            {
                Describe(root, 0, lines);
            }
            if (BannerView.OnScreen != null)
            {
                lines.Add("[banner ad " + BannerView.OnScreen.adUnitId + " at " + BannerView.OnScreen.position + "]");
            }
        }
        else
        {
            Describe(target.transform, 0, lines);
        }
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }

    static void Describe(Transform t, int depth, List<string> lines)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        string line = new string(' ', depth * 2) + t.name;
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Graphic graphic = t.GetComponent<Graphic>();
        Selectable selectable = t.GetComponent<Selectable>();
        AudioSource audio = t.GetComponent<AudioSource>();
        if (text)
        {
            line += " \"" + text.text + "\"";
        }
        if (image && image.sprite)
        {
            line += " [" + image.sprite.name + "]";
        }
        if (graphic && (graphic.color.r != 1f || graphic.color.g != 1f || graphic.color.b != 1f || graphic.color.a != 1f))
        {
            line += " " + graphic.color;
        }
        if (selectable && (!selectable.interactable || !selectable.enabled))
        {
            line += " (disabled)";
        }
        if (audio)
        {
            line += " volume " + audio.volume + (audio.isPlaying ? " playing " + audio.clip.name : "") + (audio.lastOneShot ? " last " + audio.lastOneShot.name : "");
        }
        lines.Add(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Describe(t.GetChild(i), depth + 1, lines);
        }
    }
}
