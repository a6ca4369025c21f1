/*
 * Exposes the most recently awakened instance through a static Instance property.
 */
using UnityEngine;

public class LeaderBoardUI : MonoBehaviour {
    public GameObject loading;
    public PlayerLeaderboard[] playerLeaderboard;

    public static LeaderBoardUI Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }
}
