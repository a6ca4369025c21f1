/*
 * Static hub through which components raise and listen to game events without holding references
 * to one another. It also keeps the shared mute flags and the elapsed play time. The events are
 * static, so they outlive any scene and are shared by every subscriber.
 */
using UnityEngine;
using UnityEngine.Events;

public class Global
{
    public static bool muteMusic;
    public static bool muteEffect;
    public static UnityEvent scoreEvent = new UnityEvent();
    public static UnityEvent gameOver = new UnityEvent();
    public static UnityEvent startGame = new UnityEvent();
    public static UnityEvent stopGame = new UnityEvent();
    public static UnityEvent click = new UnityEvent();
    public static UnityEvent back = new UnityEvent();
    public static UnityEvent stopMainMusic = new UnityEvent();
    public static UnityEvent stopGameMusic = new UnityEvent();
    public static UnityEvent stopAllMusic = new UnityEvent();
    public static UnityEvent timer = new UnityEvent();
    public static CustomEvent coutDispley = new CustomEvent();
    public static UnityEvent connected = new UnityEvent();
    public static UnityEvent noConnected = new UnityEvent();
    public static UnityEvent connecting = new UnityEvent();
    public static UnityEvent leaderboard = new UnityEvent();
    public static ButtonController buttonController;
    /// <summary>
    /// Elapsed minutes and seconds of the current run, read by the spawner for pacing and by the
    /// finale texts; as bytes they cannot exceed 255.
    /// </summary>
    public static byte minut;
    public static byte second;
    public static UnityEvent switchMusic = new UnityEvent();
    public static UnityEvent switchEffect = new UnityEvent();
    public static UnityEvent selectedBall = new UnityEvent();
    public static UnityEvent switchBall = new UnityEvent();
    public static UnityEvent enableSelected = new UnityEvent();
    public static IntEvent unlockBall = new IntEvent();
}

/// <summary>
/// Serializable so Unity can show it in the inspector; it passes a RectTransform to listeners,
/// while IntEvent passes an int.
/// </summary>
[System.Serializable]
public class CustomEvent : UnityEvent<RectTransform>
{

}

[System.Serializable]
public class IntEvent : UnityEvent<int>
{

}
