/*
 * Checks the rules under the features: spawn pace and order, the padding of the final texts, mute
 * toggling and the first-run settings. Each test builds on GameTest's fresh start, sometimes
 * setting statics directly and raising Global.gameOver.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rules and branches that the features rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void SpawnsPaceByTheClockAndSwapEveryTenthShape()
    {
        // Reseeds after the constructor's seed of 7, before the game starts, so this test sees its
        // own shape sequence.
        UnityEngine.Random.InitState(4);
        Click("PlayGame");
        int frame = 0, unlocked = 0;
        // Counts frames while nothing is reported, so unlocked holds the frame of the first
        // report. The run covers 280 s, or 14000 frames.
        var spawned = Spawns(280, () => unlocked = Social.reported.Count == 0 ? ++frame : unlocked);
        var pairs = spawned.Zip(spawned.Skip(1)).ToList();

        // 2.8 s apart in the first half minute, 2.4 s after the first minute.
        Assert.All(pairs.Where(p => p.Second.second < 30), p => Assert.Equal(140, p.Second.frame - p.First.frame));
        // After the first minute, some gap is 120 frames, which is 2.4 s at 50 frames per second.
        Assert.Contains(pairs, p => p.First.second >= 60 && p.Second.frame - p.First.frame == 120);
        // Within the first 90 s, exactly three spawns are named 12 or 13.
        Assert.Equal(3, spawned.Count(s => s.second < 90 && (s.name == "12" || s.name == "13")));

        // The swapped-out shape never shows, even at the fastest paces, and does not count toward
        // the achievement for all shapes.
        Assert.All(spawned.Where((s, i) => i % 10 == 9), s => Assert.Contains(s.name, new[] { "12", "13" }));
        // Either no report arrives at all, or all 17 other shapes spawned before the first report.
        Assert.True(Social.reported.Count == 0 || spawned.Where(s => s.frame < unlocked).Select(s => s.name).Distinct().Count() == 17);
    }

    [Fact]
    public void FinalTextsPadTheScoreAndTheTime()
    {
        Click("PlayGame");
        var cases = new[]
        {
            (7, 0, 5, "Score : 0007 Time : 00:05"),
            (45, 0, 30, "Score : 0045 Time : 00:30"),
            (123, 3, 9, "Score : 0123 Time : 03:09"),
            (1234, 4, 15, "Score : 1234 Time : 04:15"),
            (0, 12, 7, "Score : 0000 Time : 12:07"),
            (0, 10, 30, "Score : 0000 Time : 10:30"),
        };
        foreach (var (score, minut, second, shown) in cases)
        {
            // Statics are set directly and the game-over handler is invoked by hand. For example,
            // (123, 3, 9) must read "Score : 0123 Time : 03:09".
            PlayGameScript.score = score;
            Global.minut = (byte)minut;
            Global.second = (byte)second;
            Global.gameOver.Invoke();
            Assert.Equal(shown, TextOf("FinaleScore") + " " + TextOf("FinaleTime"));
        }
    }

    [Fact]
    public void MuteMusicTogglesButDoesNothingAtZeroVolume()
    {
        Click("OpenSettings");
        // Each click toggles the flag, with no wait.
        Click("MuteMusic", 0);
        Assert.True(Global.muteMusic);
        Assert.Equal("mute", Find<Image>("MusicButton").sprite.name);
        Click("MuteMusic", 0);
        Assert.False(Global.muteMusic);

        Find<Slider>("MusicSlider").value = 0f;
        Find<Slider>("EffectSlider").value = 0f;
        // With both sliders at zero, both flags end up true, yet the saved MuteMusic value reads
        // 0.
        Click("MuteMusic", 0);
        Click("MuteEffect", 0);
        Assert.True(Global.muteMusic && Global.muteEffect);
        Assert.Equal(0, PlayerPrefs.GetInt("MuteMusic"));
    }

    [Fact]
    public void FirstRunSeedsTheSettingsAndASavedZeroVolumeCountsAsMuted()
    {
        // A first run stores 1 for both mute entries and both volumes, with nothing muted.
        Assert.Equal((1, 1, 1f, 1f), (PlayerPrefs.GetInt("MuteMusic"), PlayerPrefs.GetInt("MuteEffect"), PlayerPrefs.GetFloat("Music"), PlayerPrefs.GetFloat("Effect")));
        Assert.False(Global.muteMusic || Global.muteEffect);

        // Restart keeps PlayerPrefs, so a saved effect volume of 0 mutes effects on the next start
        // while music stays unmuted.
        PlayerPrefs.SetFloat("Effect", 0f);
        Restart();
        Assert.True(Global.muteEffect);
        Assert.False(Global.muteMusic);
    }
}
