/*
 * Checks the basic round: each right pick adds a point, cuts the time limit and moves the camera
 * on a step, and either wall may hold the figure shown. A wrong side or a timeout ends the run,
 * stops time and saves the best score and money.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void RightPicksScoreShrinkTheTimeAndMoveOnAStep()
    {
        Run run = new Run();
        run.Do("wait 1", "start");
        Assert.Equal("GameMenu: SEC:5.0 | SCORE:1", run.Line("GameMenu"));
        // From SEC:5.0 at the start, each right pick lowers the limit, which stops at 0.5.
        string[] limits = { "1.8", "1.5", "1.3", "1.0", "0.8", "0.5", "0.5" };
        for (int pick = 0; pick < limits.Length; pick++)
        {
            wallScript before = GameScene.Player.WS;
            run.Do(GameScene.Player.WS.Figure1 == GameScene.Player.NowFigure ? "left" : "right");
            Assert.Equal($"GameMenu: SEC:{limits[pick]} | SCORE:{pick + 2}", run.Line("GameMenu"));
            run.Do("wait 1.6");
            // The camera moves 50 a step from z 20: 20, 70, 120 and so on.
            Assert.Equal($"camera z {20 + 50 * pick}, steps 1", run.Line("camera"));
            Assert.NotSame(before, GameScene.Player.WS);
            Assert.Matches(@"^wall: left \w+, right \w+; shown \w+ \(Plain\)$", run.Line("wall"));
        }

        // The figure shown is either wall's, also when the left wall holds the first figure.
        bool leftFirstShown = false;
        for (int pick = 0; pick < 100 && !leftFirstShown; pick++)
        {
            leftFirstShown = GameScene.Player.WS.Figure1 == 0 && GameScene.Player.NowFigure == 0;
            run.Pick();
        }
        Assert.True(leftFirstShown);
    }

    [Fact]
    public void WrongSideOrTimeOutEndsTheRunAndSaves()
    {
        Run run = new Run();
        run.Do("wait 1", "start");
        run.Pick();
        run.Pick();
        run.Pick(correct: false);
        Assert.Equal("GameOver: SCORE:3 | BEST SCORE:3 | MONEY:+1 | NEW BEST SCORE!", run.Line("GameOver"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("\"MaxScore\":3", File.ReadAllText(Path.Combine(run.DataPath, "save.save")));

        run = new Run(run.DataPath);
        // 5.1 seconds outlasts the 5.0 limit of the first wall, so the run ends at score 1 with no
        // money added.
        run.Do("wait 1", "start", "wait 5.1");
        Assert.Equal("GameOver: SCORE:1 | BEST SCORE:3 | MONEY:+0", run.Line("GameOver"));
        Assert.Contains("\"money\":1", File.ReadAllText(Path.Combine(run.DataPath, "save.save")));
    }
}
