using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a first run of the program: the example's scenes, empty PlayerPrefs, Main
/// loaded and started.
/// </summary>
public abstract class GameTest
{
    protected List<string> log = new List<string>();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Restart();
    }

    /// <summary>
    /// As the program does when it starts again: the engine and the game's statics begin anew.
    /// </summary>
    protected void Restart()
    {
        Engine.Restart();
        Global.muteMusic = Global.muteEffect = false;
        Engine.Log = log.Add;
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        Engine.Load("Main");
        Engine.Run(Engine.step);
    }

    protected static void Click(string message, float seconds = 0.6f)
    {
        Scenes.Find<ButtonController>()[0].gameObject.SendMessage(message);
        Engine.Run(seconds);
    }

    protected static T Find<T>(string name)
    {
        return Scenes.Find<T>().First(c => (c as Component).gameObject.name == name);
    }

    protected static string TextOf(string name)
    {
        return Find<Text>(name).text;
    }

    /// <summary>
    /// Runs the endless game frame by frame and lists each shape as it appears, with the clock's
    /// second and the frame.
    /// </summary>
    protected static List<(int second, int frame, string name)> Spawns(int seconds, System.Action eachFrame)
    {
        CreateBlock create = Scenes.Find<CreateBlock>()[0];
        List<(int, int, string)> spawned = new List<(int, int, string)>();
        for (int frame = 0; frame < seconds * 50; frame++)
        {
            eachFrame();
            GameObject last = create.lastElement;
            Engine.Run(Engine.step);
            if (create.lastElement != last && create.lastElement != null)
            {
                spawned.Add((Global.minut * 60 + Global.second, frame, create.lastElement.name.Substring(0, 2)));
            }
        }
        return spawned;
    }
}
