// The start: does the host's part. It registers the game scene as scene 0, loads it, steps the
// frame loop, and takes typed commands on standard input, printing what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Console.WriteLine(Boot());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(Do(line));
            if (line.Trim() == "quit")
            {
                return;
            }
        }
        Do("quit");
    }

    public static string Boot()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineLoop.Reset();
        SceneManager.Register(0, GameScene.Build);
        SceneManager.LoadScene(0);
        EngineLoop.Step();
        return Screen();
    }

    public static string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length == 0 ? "" : words[0];
        float number = words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : -1;
        // Like the engine's event system, a control's handler that throws is logged and the game goes on.
        try
        {
            switch (command)
            {
                case "wait": EngineLoop.Run(number); break;
                case "start": Press(GameScene.StartMenu, GameScene.Menu.StartGame); break;
                case "left": Press(GameScene.GameMenu, GameScene.Player.ChoiseLeft); break;
                case "right": Press(GameScene.GameMenu, GameScene.Player.ChoiseRight); break;
                case "world": Press(GameScene.StartMenu, () => GameScene.Shop.SelectWorldType((int)number)); break;
                case "figure": Press(GameScene.StartMenu, () => GameScene.Shop.SelectFigureTexture((int)number)); break;
                case "quality": Choose(GameScene.Quality, number); break;
                case "speed": Choose(GameScene.CreateSpeed, number); break;
                case "music": GameScene.MusicSlider.value = number; break;
                case "sound": GameScene.SoundSlider.value = number; break;
                case "restart":
                    Press(GameScene.GameOverPanel, () => GameScene.Menu.RestartScene(0));
                    EngineLoop.Step();
                    break;
                case "pause": EngineLoop.Pause(true); break;
                case "quit": EngineLoop.Quit(); break;
                default:
                    return "commands: wait SECONDS, start, left, right, world N, figure N, quality N, speed N, music V, sound V, restart, pause, quit";
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return Screen();
    }

    /// <summary>A button works while its panel shows and the game-over panel does not cover it;
    /// like the scene's buttons, it plays the UI click.</summary>
    static void Press(GameObject panel, Action onClick)
    {
        if (!panel.activeInHierarchy || (GameScene.GameOverPanel.activeSelf && panel != GameScene.GameOverPanel))
        {
            Console.Error.WriteLine("That button is not on the screen.");
            return;
        }
        GameScene.Sounds.PlaySound(GameScene.Click);
        onClick();
    }

    /// <summary>Each dropdown offers three options (0, 1, 2).</summary>
    static void Choose(Dropdown dropdown, float option)
    {
        if (option == 0 || option == 1 || option == 2)
        {
            dropdown.value = (int)option;
        }
        else
        {
            Console.Error.WriteLine("The dropdown has options 0, 1 and 2.");
        }
    }

    public static string Screen()
    {
        List<string> lines = new List<string> { $"time {Time.time:0.00}s, scale {Time.timeScale}, quality {QualitySettings.GetQualityLevel()}" };
        foreach (Transform panel in Children(GameScene.Canvas.transform).Where(Shown))
        {
            lines.Add(panel.gameObject.name + ": " + string.Join(" | ", Items(panel)));
            foreach (Transform sub in Children(panel).Where(t => Shown(t) && t.childCount > 0))
            {
                lines.Add("  " + sub.gameObject.name + ": " + string.Join(" | ", Items(sub)));
            }
        }
        wallScript wall = GameScene.Player.WS;
        if (wall != null && wall.transform.GetChild(0).childCount > 0)
        {
            Transform shown = wall.MainFigurespawn.childCount > 0 ? wall.MainFigurespawn.GetChild(wall.MainFigurespawn.childCount - 1) : null;
            lines.Add($"wall: left {Bare(wall.transform.GetChild(0).GetChild(0))}, right {Bare(wall.transform.GetChild(1).GetChild(0))}"
                + (shown == null ? "" : $"; shown {Bare(shown)} ({shown.GetComponent<MeshRenderer>().material.name})")
                + (wall.transform.GetChild(3).childCount > 0 ? $"; bonus {Bare(wall.transform.GetChild(3).GetChild(0))}" : ""));
        }
        lines.Add($"camera z {GameScene.Player.Camera.transform.position.z:0.#}, steps {GameObject.FindGameObjectsWithTag("GameStep").Length - 1}");
        lines.Add("worlds: " + string.Join(" | ", Children(GameScene.Worlds).Select(Block)));
        AudioSource music = GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>();
        lines.Add($"sun {GameScene.Settings.Sun.intensity:0.##}, music {music.clip?.name ?? "none"} {(music.isPlaying ? "playing" : "stopped")} at {music.volume:0.##}"
            + $", effects at {GameScene.Effects.volume:0.##}{Heard(GameScene.Effects)}, ui at {GameScene.UISound.volume:0.##}{Heard(GameScene.UISound)}");
        return string.Join(Environment.NewLine, lines);
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
    }

    static bool Shown(Transform t) => t.gameObject.activeInHierarchy;

    static string Bare(Transform t) => t.gameObject.name.Replace("(Clone)", "");

    /// <summary>What a panel shows: texts, sliders, dropdowns and lock images, in tree order;
    /// the sub-panels of a top panel get lines of their own.</summary>
    static IEnumerable<string> Items(Transform t)
    {
        List<string> items = new List<string>();
        foreach (Transform child in Children(t).Where(Shown))
        {
            if (child.childCount > 0 && t.parent == GameScene.Canvas.transform)
            {
                continue;
            }
            GameObject g = child.gameObject;
            if (g.GetComponent<Text>() != null) items.Add(g.GetComponent<Text>().text);
            if (g.GetComponent<Slider>() != null) items.Add($"{g.name} {g.GetComponent<Slider>().value:0.##}/{g.GetComponent<Slider>().maxValue:0.##}");
            if (g.GetComponent<Dropdown>() != null) items.Add($"{g.name} {g.GetComponent<Dropdown>().value}");
            if (g.GetComponent<Image>() != null && g.GetComponent<Image>().enabled && items.Count > 0) items[items.Count - 1] += " (locked)";
            items.AddRange(Items(child));
        }
        return items;
    }

    static string Block(Transform block)
    {
        Transform[] cells = Children(block.GetChild(2)).ToArray();
        int props = cells.Sum(c => Children(c.GetChild(0)).Sum(spawn => spawn.childCount));
        CreateNewWorld world = block.GetComponent<CreateNewWorld>();
        return $"{Bare(block)} z {block.position.z:0} cells {cells.Length}/{block.GetChild(1).childCount} props {props}"
            + (block.GetChild(4).GetComponent<Animation>().isPlaying ? ", wall animation" : "") + (world.Delete ? ", to go" : "");
    }

    /// <summary>The one-shots played since the screen was last shown.</summary>
    static string Heard(AudioSource source)
    {
        string heard = source.oneShots.Count == 0 ? "" : " (played " + string.Join(", ", source.oneShots.Select(c => c.name)) + ")";
        source.oneShots.Clear();
        return heard;
    }
}
