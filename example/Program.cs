/*
 * Drives the game from standard input: it registers the scenes, loads Main, runs one frame, then
 * handles one command per line until input ends. Commands either run 0.02 s frames or reach
 * straight into the live scene's scripts. Anything left for the frame loop, such as a requested
 * scene load, happens only during a later wait, space or tap.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: plays the engine's part, building the scenes and running the frames, and reads one
// command a line from standard input.
Scenes.Register();
Engine.Load("Main");
// Load runs only Awake; this first frame runs every Start, so the scene is ready before the first
// command.
Engine.Run(Engine.step);
string line;
while ((line = Console.ReadLine()) != null)
{
    // Removing empty entries turns a blank line into an empty array, whose FirstOrDefault is null,
    // so it reaches case null and is ignored.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string arg = words.Length > 1 ? words[1] : "";
    try
    {
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Run rounds the seconds to whole 0.02 s frames: wait 1 runs 50 frames, and a wait
                // under half a frame runs none.
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "space":
                Input.Release("space");
                Engine.Run(Engine.step);
                break;
            case "tap":
                Input.Tap();
                Engine.Run(Engine.step);
                break;
            case "click":
                // SendMessage calls the named method on every behaviour of that object at once,
                // without running a frame.
                Scenes.Find<ButtonController>()[0].gameObject.SendMessage(arg);
                break;
            case "ball":
                Scenes.Find<ButtonController>()[0].SwitchBall(Scenes.Find<OpenBallController>().First(b => b.index == int.Parse(arg)));
                break;
            case "music":
                Scenes.Find<SliderController>()[0].musicSlider.value = float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            case "effect":
                Scenes.Find<SliderController>()[0].effectSlider.value = float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            case "hit":
                // Stands in for a shape knocking the ball off: it starts to fall.
                Scenes.Find<BallSprite>().First(b => b.gameObject.name.ToLower() == arg).GetComponent<Rigidbody2D>().gravityScale = 1f;
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }
    catch (Exception)
    {
        // Any failure is reported here and the loop goes on, for example a bad number, a missing
        // argument, no matching script or an empty Find result indexed at [0].
        Console.WriteLine("cannot '" + line + "' here");
    }
}

static void Show()
{
    Console.WriteLine("in scene " + SceneManager.GetActiveScene().name);
    foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
    {
        // Each part is empty when its component is absent, so objects with none of them are
        // skipped; the Animator part lists which of the five named bools are set.
        string shown = string.Concat(
            g.GetComponent<Text>() is Text t ? " text \"" + t.text + "\"" : "",
            g.GetComponent<Image>() is Image i ? " image " + i.sprite?.name + " alpha " + i.color.a.ToString("0.0") : "",
            g.GetComponent<SpriteRenderer>() is SpriteRenderer s ? " sprite " + s.sprite?.name : "",
            g.GetComponent<ParticleSystemRenderer>() is ParticleSystemRenderer p ? " material " + p.material?.name : "",
            g.GetComponent<Rigidbody2D>() is Rigidbody2D b ? $" {b.bodyType} body at ({b.transform.position.x:0.00}, {b.transform.position.y:0.00})" : "",
            g.GetComponent<Animator>() is Animator a ? string.Concat(new[] { "NextWindow", "Reload", "ToMain", "Pause", "Lose" }.Where(a.GetBool).Select(n => " " + n)) : "");
        if (shown != "")
        {
            Console.WriteLine(g.name + ":" + shown);
        }
    }
    foreach (string channel in new[] { "Music", "Effect" })
    {
        // A channel never set leaves value at 0, because GetFloat gives the default when the name
        // is missing.
        Scenes.mixer.GetFloat(channel, out float value);
        // Adding 0 prints a full volume's -0 dB as 0.
        Console.WriteLine("mixer " + channel + " " + (value + 0f));
    }
    foreach (var reports in Social.reported.GroupBy(r => r.id))
    {
        Console.WriteLine("platform " + reports.Key + " x" + reports.Count() + ": " + string.Join(" ", reports.Select(r => r.value).Distinct()));
    }
}
