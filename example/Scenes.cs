/*
 * Builds each scene in code. Register maps every scene name to a builder in SceneManager.builders,
 * and the engine's Load calls that builder after clearing the previous scene. Every builder starts
 * with Buttons, which gives the scene its animator and ButtonController, then adds objects through
 * Add and With and sets their fields as a scene file would. Find lets the host reach the live
 * scene's scripts, and one static mixer serves the audio scripts of both Main and Settings across
 * loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as its scene files would hold them: placeholder art, the example's own values.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// An AudioMixer is not a GameObject, so scene loads never destroy it, and volumes set in
    /// Settings remain for Main's AudioSettings.
    /// </summary>
    public static AudioMixer mixer = new AudioMixer { name = "Mixer" };

    // Every animation clip lasts half a second.
    const float clipLength = 0.5f;

    public static void Register()
    {
        SceneManager.builders["Main"] = MainMenu;
        SceneManager.builders["PlayGame"] = () => Buttons();
        SceneManager.builders["NormalMode"] = () => Buttons();
        SceneManager.builders["Game"] = () => Game(0);
        for (int i = 1; i <= 5; i++)
        {
            // Copying the loop variable gives each lambda its own level; capturing i itself would
            // make all five builders call Game(6), its value after the loop.
            int level = i;
            SceneManager.builders["Level_0" + level] = () => Game(level);
        }
        SceneManager.builders["Customisation"] = Customisation;
        SceneManager.builders["Settings"] = Settings;
        SceneManager.builders["GlobalScore"] = GlobalScore;
        SceneManager.builders["LoadScene"] = LoadScene;
    }

    /// <summary>
    /// The scripts of type T on the live objects of the scene.
    /// </summary>
    public static T[] Find<T>()
    {
        // Objects under an inactive holder, such as the shape prefabs, are left out. Results
        // follow creation order, so [0] is the earliest created.
        return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        return gameObject.AddComponent<T>();
    }

    static T With<T>(this Component component) where T : Component, new()
    {
        // Adds a second script to the same object, so calls can chain as in
        // Add<Text>("Timer").With<Timer>().
        return component.gameObject.AddComponent<T>();
    }

    static ButtonController Buttons()
    {
        Animator animator = Add<Animator>("Buttons");
        animator.AddEvent("NextWindow", true, "nextWindow", clipLength);
        animator.AddEvent("Reload", true, "nextWindow", clipLength);
        animator.AddEvent("ToMain", true, "OpenMain", clipLength);
        animator.AddEvent("Pause", false, "EndOfPause", clipLength);
        return animator.With<ButtonController>();
    }

    static void MainMenu()
    {
        // SaveManager keeps this object, with the audio scripts, for the whole run.
        AudioSource audio = Add<AudioSource>("Manager");
        // When Main is loaded again, SaveManager's Awake destroys this new object, and the audio
        // scripts on it go with it, leaving the first ones.
        audio.With<SaveManager>();
        audio.With<AudioSettings>().audioMixer = mixer;
        EffectController effects = audio.With<EffectController>();
        effects.click = new AudioClip { name = "click" };
        effects.back = new AudioClip { name = "back" };
        Buttons();
    }

    static void Game(int level)
    {
        Buttons();
        Add<PlayGameScript>("PlayGameScript");
        InputController input = Add<InputController>("Input");
        input.r = Ball("Left", true, -0.6f);
        input.b = Ball("Right", false, 0.6f);
        input.tapForce = 100f;

        CreateBlock create = Add<CreateBlock>("CreateBlock");
        create.transform.position = new Vector3(0, 6);
        // True for Level_01 to Level_05, false for the endless Game scene.
        create.level = level > 0;
        // The prefabs wait under an inactive holder, as assets outside the scene.
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        // Seventeen shapes at y 0 with gravity scale 0.3; because they sit under the inactive
        // holder, they run no scripts and Find skips them.
        create.horesontal = new[] { "01", "02", "03", "04", "05", "06", "07", "08", "10", "11", "12", "13", "14", "15", "16", "17", "18" }
            .Select(n => Shape(n, prefabs, 0, 0.3f).gameObject).ToArray();
        // A level's shapes hang above and drift down slowly; the highest is the last.
        for (int i = 0; level > 0 && i < level + 4; i++)
        {
            // For level 2, i runs from 0 to 5: shapes 01 to 06 sit at y 8, 18, ..., 58, and only
            // 06, where i equals level + 3, is marked last.
            Shape("0" + (i + 1), create.transform, 8 + 10 * i, 0.05f).lastElement = i == level + 3;
        }

        Add<Text>("Timer").With<Timer>();
        Add<Text>("Countdown").With<TimerSAFE>();
        FinaleScore finale = Add<Text>("FinaleScore").With<FinaleScore>();
        finale.level = level > 0;
        finale.nameLevel = "Level_0" + level;
        finale.longTime = 0.125f;
        Add<Text>("FinaleTime").With<FinaleTime>();
        Add<Text>("GameOverText").With<GameOverText>();
        AudioSource over = Add<AudioSource>("GameOverAudio");
        over.clip = new AudioClip { name = "gameover" };
        over.With<GameOverAudio>();
    }

    static GameObject Ball(string name, bool isLeft, float x)
    {
        BallSprite ball = Add<BallSprite>(name);
        ball.isLeft = isLeft;
        // Range(1, 10) gives sprites ball1 to ball10 for the left ball, and Range(11, 10) gives
        // ball11 to ball20 for the right.
        ball.spriteArray = Enumerable.Range(isLeft ? 1 : 11, 10).Select(i => new Sprite { name = "ball" + i }).ToArray();
        ball.With<SpriteRenderer>();
        ball.transform.position = new Vector3(x, -3.5f);
        // Held up until a shape knocks the ball off; then it falls and ends the round.
        ball.With<Rigidbody2D>().gravityScale = 0f;
        ball.With<Block>().lastElement = true;
        // The particle effect is a child of the ball, so it is active only while its ball is; its
        // materials are effect7 to effect10.
        EffectBall effect = Add<EffectBall>("Effect", ball.transform);
        effect.isLeft = isLeft;
        effect.spriteArray = Enumerable.Range(7, 4).Select(i => new Material { name = "effect" + i }).ToArray();
        effect.With<ParticleSystemRenderer>();
        return ball.gameObject;
    }

    static Block Shape(string name, Transform parent, float y, float gravityScale)
    {
        Block block = Add<Block>(name, parent);
        block.transform.position = new Vector3(0, y);
        block.With<Rigidbody2D>().gravityScale = gravityScale;
        return block;
    }

    static void Customisation()
    {
        Buttons();
        GameObject bigButton = Add<Image>("BigButton").gameObject;
        bigButton.SetActive(false);
        for (int i = 1; i <= 20; i++)
        {
            OpenBallController ball = Add<OpenBallController>("Ball" + i);
            ball.index = i;
            // Balls 5 and 15 are still locked.
            ball.open = i % 10 != 5;
            ball.bigButton = bigButton;
            // The Image is added first and the HelpWindow second, so the help window is child 1,
            // the index OpenBallController reads.
            Add<Image>("Image", ball.transform).sprite = new Sprite { name = "ball" + i };
            Text help = Add<Text>("HelpWindow", ball.transform);
            help.text = "Locked";
            // Because it is inactive from the start, its HelpWindow gets no Awake until it is
            // shown, since the engine wakes only active objects.
            help.With<HelpWindow>().gameObject.SetActive(false);
        }
    }

    static void Settings()
    {
        Buttons();
        SliderController sliders = Add<SliderController>("Sliders");
        sliders.audioMixer = mixer;
        sliders.musicSlider = Add<Slider>("MusicSlider");
        sliders.effectSlider = Add<Slider>("EffectSlider");
        // The listeners are wired here; the sliders start at 0 and fire only when a different
        // value is set.
        sliders.musicSlider.onValueChanged.AddListener(sliders.MusicSlider);
        sliders.effectSlider.onValueChanged.AddListener(sliders.EffectSlider);
        MusicButton music = Add<Image>("MusicButton").With<MusicButton>();
        music.mute = new Sprite { name = "mute" };
        music.noMute = new Sprite { name = "noMute" };
        EffectButton effect = Add<Image>("EffectButton").With<EffectButton>();
        effect.mute = music.mute;
        effect.noMute = music.noMute;
    }

    static void GlobalScore()
    {
        Buttons();
        // It is added before the board, yet its Start runs on the first frame, after every Awake
        // of the scene, and loads scores only when LeaderBoardUI.Instance is set.
        Add<PlayGameScript>("PlayGameScript");
        LeaderBoardUI board = Add<LeaderBoardUI>("LeaderBoard");
        Text loading = Add<Text>("Loading", board.transform);
        loading.text = "Loading...";
        board.loading = loading.gameObject;
        // Five rows, each with a Rank and a Score text; ShowScores fills no more rows than these.
        board.playerLeaderboard = Enumerable.Range(1, 5).Select(i =>
        {
            PlayerLeaderboard row = Add<PlayerLeaderboard>("Row" + i, board.transform);
            row.rank = Add<Text>("Rank", row.transform);
            row.score = Add<Text>("Score", row.transform);
            return row;
        }).ToArray();
    }

    static void LoadScene()
    {
        Buttons();
        LoadSceneAnimation dots = Add<LoadSceneAnimation>("LoadSceneAnimation");
        dots.one = Dot("One");
        dots.two = Dot("Two");
        dots.thre = Dot("Three");
    }

    static Image Dot(string name)
    {
        Image dot = Add<Image>(name);
        dot.color = new Color(1, 1, 1, 0);
        return dot;
    }
}
