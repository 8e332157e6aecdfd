/*
 * Checks the world blocks: the first Forest block fills its four cells with Forest pieces, and a
 * Night block appears at z 500 after five right picks. After eight picks the Forest block is gone
 * and GameManager.WinCount counts it, until a wrong pick resets the count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static string[] Names(Transform parent, int depth)
    {
        // Names of the descendants depth+1 levels below parent, in child order: depth 0 gives the
        // children, and depth 3 gives their great-great-grandchildren.
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild)
            .SelectMany(t => depth == 0 ? new[] { t.gameObject.name } : Names(t, depth - 1)).ToArray();
    }

    [Fact]
    public void TheWorldGrowsBlockByBlockInTheSelectedType()
    {
        Run run = new Run(save: Run.Save(0, new[] { true, false, false, true }, skin: 3));
        run.Do("wait 0.2");
        Assert.Matches(@"^worlds: Forest Block z 0 cells [123]/4 props \d+$", run.Line("worlds"));
        run.Do("wait 0.4", "start");
        Assert.Equal("worlds: Forest Block z 0 cells 4/4 props 12", run.Line("worlds"));
        Transform first = GameScene.Worlds.GetChild(0);
        Assert.All(Names(first.GetChild(2), 0), name => Assert.Equal("Forest Cell(Clone)", name));
        Assert.All(Names(first.GetChild(2), 3), name => Assert.StartsWith("Forest ", name));

        for (int pick = 1; pick <= 5; pick++)
        {
            run.Pick();
        }
        Assert.Equal("worlds: Forest Block z 0 cells 4/4 props 12, to go | Night Block z 500 cells 4/4 props 12", run.Line("worlds"));
        Transform next = GameScene.Worlds.GetChild(1);
        Assert.All(Names(next.GetChild(2), 0), name => Assert.Equal("Night Cell(Clone)", name));
        Assert.All(Names(next.GetChild(2), 3), name => Assert.StartsWith("Night ", name));
        Assert.StartsWith("sun 1,", run.Line("sun"));
        run.Pick();
        // The sixth pick starts the wall animation on the Forest block, and the sun goes from 1 to
        // 0.
        Assert.Contains("Forest Block z 0 cells 4/4 props 12, wall animation, to go", run.Line("worlds"));
        Assert.StartsWith("sun 0,", run.Line("sun"));
        run.Pick();
        Assert.Equal(0, GameManager.WinCount);
        run.Pick();
        Assert.Equal("worlds: Night Block z 500 cells 4/4 props 12", run.Line("worlds"));
        Assert.Equal(1, GameManager.WinCount);
        run.Pick(correct: false);
        Assert.Equal(0, GameManager.WinCount);
    }
}
