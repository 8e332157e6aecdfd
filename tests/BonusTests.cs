/*
 * Checks the bonus a wall offers after nine right picks. Taking it on the tenth pick starts the
 * wall's animator, plays the bonus sound and shows a Bonus line. The picks that follow add double
 * score or extra time, and once the Bonus line is gone the next pick scores one point again.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BonusTests
{
    static int Score(string screen) => int.Parse(Regex.Match(screen, @"SCORE:(\d+)").Groups[1].Value);

    static float Limit(string screen) => float.Parse(Regex.Match(screen, @"SEC:([\d.]+)").Groups[1].Value);

    [Fact]
    public void TheTenthRightPickTakesTheBonusForTenSeconds()
    {
        Run run = new Run();
        run.Do("wait 1", "start");
        for (int pick = 1; pick <= 9; pick++)
        {
            run.Pick();
        }
        Assert.Matches("; bonus (TimeBonus|ScoreBonus)$", run.Line("wall"));
        bool time = run.Line("wall").EndsWith("TimeBonus");
        Animator animator = GameScene.Player.WS.transform.GetChild(3).GetChild(0).GetComponent<Animator>();
        Assert.False(animator.enabled);
        Assert.Null(run.Line("Bonus:"));

        string taken = run.Pick();
        Assert.True(animator.enabled);
        Assert.Contains("effects at 0.2 (played bonus)", taken);
        // After nine picks the score is 10, so a plain tenth pick would give SCORE:11 and SEC:0.5.
        // A score bonus makes it 12, while a time bonus gives 11 with SEC:0.8.
        Assert.Contains(time ? "GameMenu: SEC:0.8 | SCORE:11" : "GameMenu: SEC:0.5 | SCORE:12", taken);
        Assert.Equal(time ? "Bonus: +0.25SEC:8.4" : "Bonus: X2 SCORE:8.4", run.Line("Bonus:"));
        string during = run.Pick();
        Assert.Equal(Score(taken) + (time ? 1 : 2), Score(during));
        Assert.Equal(Limit(taken) + (time ? 0.2f : 0), Limit(during), 0.11f);

        string before = during;
        for (int pick = 0; pick < 6; pick++)
        {
            before = run.Pick();
        }
        Assert.Null(run.Line("Bonus:"));
        string after = run.Pick();
        Assert.Equal(Score(before) + 1, Score(after));
        Assert.True(time ? Limit(after) < Limit(before) : Limit(after) == 0.5f);
        Assert.DoesNotContain("; bonus", run.Line("wall"));
    }
}
