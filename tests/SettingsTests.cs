/*
 * Checks the settings panel: quality, speed and the music and sound volumes take effect at once
 * and come back from the data folder on the next start. It also checks that each audio source
 * plays its own sounds, and that a restart builds a new player while the first music object plays
 * on.
 */
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SettingsTakeEffectAndAreKeptForTheNextStart()
    {
        Run run = new Run();
        Assert.Equal("Settings: Quality 0 | Speed 0 | Music 0.2/1 | Sound 0.2/1", run.Line("Settings:"));
        run.Do("wait 0.18");
        // At the default speed, 0.18 seconds builds one or two of the four world cells; at speed 2
        // below, it builds all four.
        Assert.Matches("cells [12]/4", run.Line("worlds"));
        run.Do("quality 2", "speed 2", "music 0.5", "sound 0.7");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Contains("at 0.5, effects at 0.7, ui at 0.5", run.Line("sun"));
        // The ui source follows the sound volume: 0.7 gives effects and ui 0.7, and 0.3 gives both
        // 0.3, while music stays at 0.5.
        run.Do("sound 0.3");
        Assert.Contains("at 0.5, effects at 0.3, ui at 0.3", run.Line("sun"));

        run = new Run(run.DataPath);
        Assert.Equal("Settings: Quality 2 | Speed 2 | Music 0.5/1 | Sound 0.3/1", run.Line("Settings:"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Contains("at 0.5, effects at 0.3, ui at 0.3", run.Line("sun"));
        run.Do("wait 0.18");
        Assert.Contains("cells 4/4", run.Line("worlds"));
    }

    [Fact]
    public void MusicEffectsAndClicksPlayOnTheirSources()
    {
        Run run = new Run();
        run.Do("wait 0.4");
        Assert.StartsWith("sun 1, music none stopped", run.Line("sun"));
        run.Do("wait 0.2");
        Assert.StartsWith("sun 1, music Forest music playing", run.Line("sun"));
        Assert.EndsWith("effects at 0.2, ui at 0.2 (played click)", run.Do("start").Split('\n')[^1]);
        string picked = run.Pick();
        Assert.EndsWith("effects at 0.2, ui at 0.2 (played click)", picked);
        Assert.EndsWith("effects at 0.2 (played wall break), ui at 0.2", run.Line("sun"));
        Assert.EndsWith("effects at 0.2 (played game over), ui at 0.2 (played click)", run.Pick(correct: false));
    }

    [Fact]
    public void RestartBuildsTheSceneAgainWhileTheFirstMusicPlaysOn()
    {
        Run run = new Run();
        run.Do("wait 1", "start");
        run.Pick();
        run.Pick(correct: false);
        AudioSource music = GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>();
        Player before = GameScene.Player;
        run.Do("restart", "wait 0.6", "start", "wait 0.1");
        Assert.NotSame(before, GameScene.Player);
        Assert.Equal(1, Time.timeScale);
        // maxScore 2 is the first run's score, one right pick on top of the starting 1. At 0.1
        // seconds in, the new run's limit reads 4.9.
        Assert.Equal("GameMenu: SEC:4.9 | SCORE:1", run.Line("GameMenu"));
        Assert.Equal(2, GameScene.Player.maxScore);
        Assert.Same(music, GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>());
        Assert.Single(GameObject.FindGameObjectsWithTag("music"));
        Assert.True(music.isPlaying);
    }
}
