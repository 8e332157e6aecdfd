/*
 * Checks buying and selecting in the shop: a world type or figure texture is bought for its price,
 * then selecting it changes the music or the wall's texture.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void WorldTypesAreBoughtWithMoneyThenSelected()
    {
        Run run = new Run(save: Run.Save(12, new[] { true, false, false, false }));
        run.Do("wait 0.6", "world 1");
        // 12 money less 5 for world 1 leaves 7, which is too little for world 2 at 8, so the next
        // command leaves the shop and the music as they were.
        Assert.Equal("Shop: MONEY:7 | WORLDS: | SELECTED | SELECT | BUY 8 (locked) | BUY 10 (locked) | FIGURES: | FREE (locked) | BUY 30 (locked) | BUY 30 (locked)", run.Line("Shop:"));
        run.Do("world 2");
        Assert.Contains("MONEY:7 | WORLDS: | SELECTED | SELECT | BUY 8 (locked) |", run.Line("Shop:"));
        Assert.Contains("music Forest music playing", run.Line("sun"));
        run.Do("world 1");
        Assert.Contains("WORLDS: | SELECT | SELECTED | BUY 8 (locked) |", run.Line("Shop:"));
        Assert.Contains("music Desert music playing", run.Line("sun"));
        Assert.Equal(1, GameScene.Settings.WorldType);
        Assert.Equal(1, PlayerPrefs.GetInt("SkinType"));
    }

    [Fact]
    public void FigureTexturesAreBoughtThenSelectedForEveryFigure()
    {
        Run run = new Run(save: Run.Save(40, new[] { true, false, false, false }));
        // Figure 0 is free and figure 1 costs 30, so 40 becomes 10 and figure 2 stays locked.
        run.Do("wait 0.6", "figure 0", "figure 1", "figure 2");
        Assert.Contains("MONEY:10 | WORLDS:", run.Line("Shop:"));
        Assert.Contains("FIGURES: | SELECT | SELECT | BUY 30 (locked)", run.Line("Shop:"));
        run.Do("figure 1");
        Assert.Contains("FIGURES: | SELECT | SELECTED | BUY 30 (locked)", run.Line("Shop:"));
        Assert.EndsWith("(Stone)", run.Line("wall"));
        run.Do("start");
        run.Pick();
        Assert.EndsWith("(Stone)", run.Line("wall"));
    }
}
