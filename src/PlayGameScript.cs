using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Counts the endless score and reports to the game services; on the leaderboard screen it fills
/// the rows.
/// </summary>
public class PlayGameScript : MonoBehaviour
{
    public static int score;

    private void Start()
    {
        score = 0;
        Global.scoreEvent.AddListener(AddScore);
        if (LeaderBoardUI.Instance != null)
        {
            Social.LoadScores("LEADERBOARD_ID_PLACEHOLDER", ShowScores);
        }
    }

    private void AddScore()
    {
        score++;
    }

    private void ShowScores(IScore[] scores)
    {
        // The screen may have been left before the scores arrive.
        if (LeaderBoardUI.Instance == null)
        {
            return;
        }
        LeaderBoardUI.Instance.loading.SetActive(false);
        for (int i = 0; i < scores.Length && i < LeaderBoardUI.Instance.playerLeaderboard.Length; i++)
        {
            LeaderBoardUI.Instance.playerLeaderboard[i].rank.text = scores[i].rank.ToString();
            LeaderBoardUI.Instance.playerLeaderboard[i].score.text = scores[i].value.ToString();
        }
    }

    public static void AddScoreToLiderboard(string id, int score)
    {
        Social.ReportScore(score, id, null);
    }

    public static void UnlockAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, null);
    }

    public static void IncrementAchievement(string id, int steps)
    {
        Social.ReportProgress(id, steps, null);
    }
}
