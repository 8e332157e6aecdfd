/*
 * Checks that progress outlives a restart and a new start: money, best score, bought and selected
 * world types, the success count behind the achievements, and saves in an older, shorter form. It
 * also checks that the achievements panel shows its next tiers only after the program has run for
 * a second.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void ProgressIsSavedAndLoadedOnRestartAndNextStart()
    {
        // Logged errors go to Console.Error, so it is swapped for a StringWriter during the first
        // 0.6 seconds and put back before the assertions read what was logged.
        TextWriter stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        Run run = new Run();
        run.Do("wait 0.6");
        Console.SetError(stderr);
        Assert.Contains("save.save", log.ToString());
        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Contains("music Forest music playing", run.Line("sun"));

        run.Do("start");
        for (int pick = 0; pick < 14; pick++)
        {
            run.Pick();
        }
        run.Pick(correct: false);
        int money = int.Parse(Regex.Match(run.Screen, @"MONEY:\+(\d+)").Groups[1].Value);
        int best = int.Parse(Regex.Match(run.Screen, @"BEST SCORE:(\d+)").Groups[1].Value);
        string saved = Path.Combine(run.DataPath, "save.save");

        // The first "world 1" buys that world for 5 and the second selects it, and figure 0 is
        // free. The file still holds the old money right after the pause, and shows money minus 5
        // only after two more seconds.
        run.Do("restart", "wait 0.3", "world 1", "world 1", "figure 0", "figure 0", "pause");
        Assert.Equal($"StartMenu: MAX SCORE:{best}", run.Line("StartMenu"));
        Assert.Contains($"\"money\":{money},", File.ReadAllText(saved));
        run.Do("wait 2", "pause");
        Assert.Contains($"\"money\":{money - 5},", File.ReadAllText(saved));

        run = new Run(run.DataPath);
        run.Do("wait 0.3");
        Assert.Equal($"StartMenu: MAX SCORE:{best}", run.Line("StartMenu"));
        Assert.Equal($"Shop: MONEY:{money - 5} | WORLDS: | SELECT | SELECTED | BUY 8 (locked) | BUY 10 (locked) | FIGURES: | SELECTED | BUY 30 (locked) | BUY 30 (locked)", run.Line("Shop:"));
        Assert.Equal(1, GameScene.Settings.WorldType);
        Assert.Equal(14, UnityEngine.Object.FindObjectOfType<achivments>().Succses);

        // A save from before the shop had its last world type and figure textures.
        run = new Run(null, Run.Save(12, new[] { true, true, false }, new[] { true }, skin: 1, successes: 3));
        run.Do("wait 0.3");
        Assert.Equal("Shop: MONEY:12 | WORLDS: | SELECT | SELECTED | BUY 8 (locked) | BUY 10 (locked) | FIGURES: | SELECTED | BUY 30 (locked) | BUY 30 (locked)", run.Line("Shop:"));
        Assert.Equal(3, UnityEngine.Object.FindObjectOfType<achivments>().Succses);
    }

    [Fact]
    public void AchievementsShowTheirNextTierOneSecondIn()
    {
        // Making a Run points PlayerPrefs at its folder, so this Score of 30 lands in the prefs
        // that the second Run, on the same folder, reads.
        Run earlier = new Run();
        PlayerPrefs.SetInt("Score", 30);
        Run run = new Run(earlier.DataPath, Run.Save(0, new[] { true, true, true, true }, new[] { true, true, true }, successes: 12));
        run.Do("wait 0.9");
        Assert.Equal("Achievements: NEED: | Progress 0/1 | NEED: | Progress 0/1 | NEED:BUY ALL IN SHOP 0/1 | Progress 0/1", run.Line("Achievements:"));
        run.Do("wait 0.2");
        Assert.Equal("Achievements: NEED:50/30 RECORD | Progress 30/50 | NEED:50/12 SUCCES | Progress 12/50 | NEED:BUY ALL IN SHOP 1/1 | Progress 1/1", run.Line("Achievements:"));
    }
}
