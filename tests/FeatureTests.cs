/*
 * Drives whole features through GameTest's helpers. Click sends a button message and then runs the
 * engine, Find and TextOf look up components and texts by object name, and Spawns steps the
 * endless game frame by frame. Each test starts from the fresh first run that GameTest's
 * constructor sets up. It then checks the texts shown, the log's "sound" and "scene" lines,
 * PlayerPrefs and the in-memory Social.reported list. Setting a ball's gravityScale to 1 is how
 * these tests bring about a loss.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One test a feature of the game, driven as the example drives it.
/// </summary>
public class FeatureTests : GameTest
{
    // Shapes that a band holds back for the first 30 seconds, and for the first minute.
    static readonly string[] late = { "08", "10", "15", "16", "17", "18" };
    /// <summary>
    /// Shapes held back until the clock reaches a minute.
    /// </summary>
    static readonly string[] later = { "11", "14" };

    [Fact]
    public void EndlessSpawnsShapesInTurnAndScoresEachPastTheLine()
    {
        Click("PlayGame");
        HashSet<Block> crossed = new HashSet<Block>();
        // Spawns runs 90 s, which is 4500 frames of 50 per second. Each frame, every block at or
        // below y = -4.13 is added to a set, so a block is counted once however many frames it
        // stays down there.
        var spawned = Spawns(90, () => crossed.UnionWith(Scenes.Find<Block>().Where(b => b.transform.position.y <= -4.13f)));

        Assert.True(spawned.Count > 20);
        // Zip with Skip(1) pairs each spawn with the next one, so no shape may appear twice in a
        // row.
        Assert.All(spawned.Zip(spawned.Skip(1)), pair => Assert.NotEqual(pair.First.name, pair.Second.name));
        Assert.Contains(spawned, s => late.Contains(s.name));
        // The second here is the clock's total, minut * 60 + second, as recorded by Spawns.
        Assert.All(spawned.Where(s => late.Contains(s.name)), s => Assert.True(s.second >= 30));
        Assert.All(spawned.Where(s => later.Contains(s.name)), s => Assert.True(s.second >= 60));
        Assert.Equal(crossed.Count, PlayGameScript.score);
    }

    [Fact]
    public void SpaceAndTapPushTheBallsApartAndOnlyATapCountsTowardTheJump()
    {
        Click("PlayGame");
        // The released key is seen for one frame only. Half a second is enough for the push to
        // move the balls past ±0.6.
        Input.Release("space");
        Engine.Run(0.5f);
        Assert.True(Find<Transform>("Left").position.x < -0.6f && Find<Transform>("Right").position.x > 0.6f);
        // Space alone must report nothing to Social.
        Assert.Empty(Social.reported);

        // Tap makes touchCount 1 with a touch in the Ended phase. One step later the balls already
        // move apart, and exactly one jump report with progress 1.0 exists.
        Input.Tap();
        Engine.Run(Engine.step);
        Assert.True(Find<Rigidbody2D>("Left").velocity.x < 0 && Find<Rigidbody2D>("Right").velocity.x > 0);
        Assert.Equal(("JUMP_ACHIEVEMENT_ID", 1.0), Social.reported.Single());
    }

    [Fact]
    public void ClockCountsAndUnlocksTheAchievementAtFiveMinutes()
    {
        Click("PlayGame");
        Engine.Run(2f);
        Assert.Equal("00:02", TextOf("Timer"));

        // Steps one frame at a time so the moment the clock turns from 04:59 to 05:00 is caught.
        while (TextOf("Timer") != "04:59")
        {
            Engine.Run(Engine.step);
        }
        // Only reports made during that last second are searched below.
        int reports = Social.reported.Count;
        while (TextOf("Timer") == "04:59")
        {
            Engine.Run(Engine.step);
        }
        Assert.Equal("05:00", TextOf("Timer"));
        Assert.Contains(("ACHIEVEMENT_ID_PLACEHOLDER", 100.0), Social.reported.Skip(reports));
    }

    [Fact]
    public void CountdownRunsBeforeEachOfTheLargestShapes()
    {
        Click("PlayGame");
        CreateBlock create = Scenes.Find<CreateBlock>()[0];
        // The sentinel entry lets the first comparison run. After that, an entry is added only
        // when the Countdown text changes, paired with the newest shape's name.
        List<(string text, string shape)> shown = new List<(string, string)> { ("", null) };
        Spawns(90, () =>
        {
            if (shown[^1].text != TextOf("Countdown"))
            {
                shown.Add((TextOf("Countdown"), create.lastElement.name));
            }
        });

        // Each countdown starts as one of the four largest shapes appears.
        int first = shown.FindIndex(s => s.text == "3");
        // An index above zero means a "3" appeared after the sentinel.
        Assert.True(first > 0);
        // A countdown "3" only comes with names starting 15 to 18.
        Assert.All(shown.Where(s => s.text == "3"), s => Assert.Matches("^1[5-8]", s.shape));
        Assert.Equal(new[] { "3", "2", "1", "" }, shown.Skip(first).Take(4).Select(s => s.text));
    }

    [Fact]
    public void KnockedOffBallEndsTheGame()
    {
        Click("PlayGame");
        Engine.Run(20f);
        // After 20 s of play the left ball is made to fall. The finale then reads 00:21, the clock
        // at the loss.
        Find<Rigidbody2D>("Left").gravityScale = 1f;
        Engine.Run(3f);

        Assert.Equal("Try again", TextOf("GameOverText"));
        Assert.True(PlayGameScript.score > 0);
        // The score is padded to four digits.
        Assert.Equal("Score : " + PlayGameScript.score.ToString("0000"), TextOf("FinaleScore"));
        Assert.Equal("Time : 00:21", TextOf("FinaleTime"));
        Assert.Contains("sound gameover", log);
        Assert.True(Find<Animator>("Buttons").GetBool("Lose"));
        Assert.Contains(("LEADERBOARD_ID_PLACEHOLDER", (double)PlayGameScript.score), Social.reported);
        // After the loss every body is Static, which also zeroes its velocity.
        Assert.All(Scenes.Find<Rigidbody2D>(), body => Assert.Equal(RigidbodyType2D.Static, body.bodyType));
    }

    [Fact]
    public void PauseFreezesAndResumesAndAfterALossReloads()
    {
        Click("PlayGame");
        Engine.Run(3f);
        // The first click pauses: the timer stops and all bodies turn Static.
        Click("PauseGame");
        string clock = TextOf("Timer");
        Engine.Run(3f);
        Assert.Equal(clock, TextOf("Timer"));
        Assert.All(Scenes.Find<Rigidbody2D>(), body => Assert.Equal(RigidbodyType2D.Static, body.bodyType));

        // The second click resumes, but not at once. After 0.4 s the left body is still Static,
        // and after 1.2 s more the clock and bodies move again.
        Click("PauseGame", 0.4f);
        Assert.Equal(RigidbodyType2D.Static, Find<Rigidbody2D>("Left").bodyType);
        Engine.Run(1.2f);
        Assert.NotEqual(clock, TextOf("Timer"));
        Assert.All(Scenes.Find<Rigidbody2D>(), body => Assert.Equal(RigidbodyType2D.Dynamic, body.bodyType));

        Find<Rigidbody2D>("Left").gravityScale = 1f;
        Engine.Run(3f);
        // After a loss, the same button logs a click sound and reloads Game, with the score, timer
        // and Global.second back at zero.
        Click("PauseGame");
        Assert.Equal(new[] { "sound click", "scene Game" }, log.TakeLast(2));
        Assert.Equal(0, PlayGameScript.score);
        Assert.Equal("", TextOf("Timer"));
        Assert.Equal(0, Global.second);
    }

    [Fact]
    public void LevelShowsItsPercentageAndKeepsOnlyTheBest()
    {
        Click("Level1");
        Engine.Run(20f);
        Assert.Equal("100%", TextOf("FinaleScore"));
        Assert.Equal(100, PlayerPrefs.GetInt("Level_01"));

        // A later run that shows 48% must leave the stored best of 100 unchanged.
        Click("PauseGame");
        Engine.Run(5f);
        Find<Rigidbody2D>("Right").gravityScale = 1f;
        Engine.Run(2f);
        Assert.Equal("48%", TextOf("FinaleScore"));
        Assert.Equal(100, PlayerPrefs.GetInt("Level_01"));
    }

    [Fact]
    public void EveryMenuButtonReachesItsScene()
    {
        string[] animated = { "PlayGameScene PlayGame", "PlayNormalMode NormalMode", "Level1 Level_01", "Level2 Level_02",
            "Level3 Level_03", "Level4 Level_04", "Level5 Level_05", "OpenMainAnimation Main", "Customisation Customisation",
            "AnimationToMain Main", "OpenSettings Settings", "PlayGame Game", "OpenGlobalScore GlobalScore" };
        // Each entry names a button message and the scene it should reach. These buttons load
        // between 0.4 s and 0.6 s after the click.
        foreach (string[] pair in animated.Select(p => p.Split(' ')))
        {
            Click(pair[0], 0.4f);
            Assert.NotEqual("scene " + pair[1], log.Last());
            Engine.Run(0.2f);
            Assert.Equal("scene " + pair[1], log.Last());
        }
        foreach (string[] pair in new[] { "AsyncLoadScene LoadScene", "OpenMain Main", "GameOverChoice Main" }.Select(p => p.Split(' ')))
        {
            // The log is cleared, so after one step these buttons must have logged exactly one
            // line, their scene.
            log.Clear();
            Click(pair[0], Engine.step);
            Assert.Equal(new[] { "scene " + pair[1] }, log);
        }
    }

    [Fact]
    public void AudioSettingsMoveTheMixerMuteAndAreRemembered()
    {
        Click("OpenSettings");
        Slider music = Find<Slider>("MusicSlider");
        // Slider 0.5 puts the mixer's Music at -10. Slider 0 shows the mute sprite, and 1 shows
        // noMute and unmutes.
        music.value = 0.5f;
        Scenes.mixer.GetFloat("Music", out float level);
        Assert.Equal(-10f, level);
        music.value = 0f;
        Assert.Equal("mute", Find<Image>("MusicButton").sprite.name);
        music.value = 1f;
        Assert.Equal("noMute", Find<Image>("MusicButton").sprite.name);
        Assert.False(Global.muteMusic);
        music.value = 0.25f;
        Click("MuteEffect");
        Assert.Equal("mute", Find<Image>("EffectButton").sprite.name);

        // The mixer is changed by hand before Restart. Reading -15 afterward shows the remembered
        // 0.25 slider value is applied again at start.
        Scenes.mixer.SetFloat("Music", 0f);
        Restart();
        Scenes.mixer.GetFloat("Music", out level);
        Assert.Equal(-15f, level);
        Click("PlayGame");
        Click("PauseGame");
        // Restart resets the mute flags, so this true comes from the saved setting. Restart does
        // not clear the log, so no click sound may appear anywhere in the test.
        Assert.True(Global.muteEffect);
        Assert.DoesNotContain("sound click", log);
    }

    [Fact]
    public void CustomisationSavesTheBallsThatPlayShows()
    {
        Click("Customisation");
        Choose(8);
        Choose(12);
        // Choosing 8 then 12 leaves left at 8 and right at 2.
        Assert.Equal((8, 2), (SaveManager.Instance.state.left, SaveManager.Instance.state.right));

        GameObject bigButton = Scenes.Find<OpenBallController>()[0].bigButton;
        // Choosing 5 keeps the left ball, shows the big button and opens one help window. Closing
        // it with no wait hides the button and removes the window.
        Choose(5);
        Assert.Equal(8, SaveManager.Instance.state.left);
        Assert.True(bigButton.activeSelf);
        Assert.Single(Scenes.Find<HelpWindow>());
        Click("CloseHelpWindow", 0);
        Assert.False(bigButton.activeSelf);
        Assert.Empty(Scenes.Find<HelpWindow>());

        Click("AnimationToMain");
        Click("PlayGame");
        Assert.Equal("ball8", Find<SpriteRenderer>("Left").sprite.name);
        Assert.Equal("ball12", Find<SpriteRenderer>("Right").sprite.name);
        // Only choices 7 to 10 have an effect: the left ball's shows, the right one's is hidden.
        Assert.Equal("effect8", Scenes.Find<ParticleSystemRenderer>().Single().material.name);
    }

    [Fact]
    public void LeaderboardLoadsThenShowsTheScoresBestFirst()
    {
        Click("PlayGame");
        // Two games are lost, after 8 s and after 20 s. Each time, the pause click after the loss
        // reloads Game.
        foreach (float seconds in new[] { 8f, 20f })
        {
            Engine.Run(seconds);
            Find<Rigidbody2D>("Left").gravityScale = 1f;
            Engine.Run(3f);
            Click("PauseGame");
        }
        long[] reported = Social.reported.Where(r => r.id == "LEADERBOARD_ID_PLACEHOLDER").Select(r => (long)r.value).ToArray();
        Click("AnimationToMain");
        Click("OpenGlobalScore", 0.6f);
        // "Loading..." still shows because Social.LoadScores answers half a second after it is
        // called.
        Assert.Equal("Loading...", TextOf("Loading"));

        Engine.Run(0.5f);
        Assert.DoesNotContain(Scenes.Find<Text>(), t => t.gameObject.name == "Loading");
        PlayerLeaderboard[] rows = Scenes.Find<PlayerLeaderboard>();
        // Rows list the higher score, then the lower, then an empty third row. The top row has
        // rank 1.
        Assert.Equal(new[] { reported.Max().ToString(), reported.Min().ToString(), "" }, rows.Take(3).Select(r => r.score.text));
        Assert.Equal("1", rows[0].rank.text);
    }

    [Fact]
    public void LoadingDotsFadeInOneAfterAnotherThenOut()
    {
        Click("AsyncLoadScene", 0.2f);
        // Alpha of the three dots, read at 0.2, 0.4, 0.8 and 1.2 s after the click. It is compared
        // within 0.01 using the values as reached.
        float[] Alphas() => new[] { "One", "Two", "Three" }.Select(n => Find<Image>(n).color.a).ToArray();
        Assert.Equal(new[] { 0.9f, 0f, 0f }, Alphas(), new Near());
        Engine.Run(0.2f);
        Assert.Equal(new[] { 1f, 0.9f, 0f }, Alphas(), new Near());
        Engine.Run(0.4f);
        Assert.Equal(new[] { 1f, 1f, 0.2f }, Alphas(), new Near());
        Engine.Run(0.4f);
        Assert.Equal(new[] { 0.4f, -0.1f, -0.1f }, Alphas(), new Near());
    }

    [Fact]
    public void BallChoiceSurvivesARestart()
    {
        Click("Customisation");
        Choose(3);
        Restart();
        Click("PlayGame");
        Assert.Equal("ball3", Find<SpriteRenderer>("Left").sprite.name);
    }

    static void Choose(int index)
    {
        // Picks the choice button whose index matches; First throws if none has it.
        Scenes.Find<ButtonController>()[0].SwitchBall(Scenes.Find<OpenBallController>().First(b => b.index == index));
    }

    /// <summary>
    /// Elementwise float comparer with a 0.01 tolerance.
    /// </summary>
    class Near : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => System.Math.Abs(a - b) < 0.01f;
        /// <summary>
        /// A constant hash keeps values that are near each other from being split by their hashes.
        /// </summary>
        public int GetHashCode(float f) => 0;
    }
}
