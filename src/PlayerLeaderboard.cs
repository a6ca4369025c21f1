using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the leaderboard screen.
/// </summary>
public class PlayerLeaderboard : MonoBehaviour
{
    public Text rank;
    public Text score;
}
