/*
 * On Global.gameOver, writes the result into this Text. In endless mode it submits
 * PlayGameScript.score to the leaderboard and shows it padded to four digits. In level mode it
 * turns elapsed time into a capped percentage and keeps the best value in PlayerPrefs under
 * nameLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinaleScore : MonoBehaviour
{
    private Text text;
    public bool level;
    private int finScor;
    public string nameLevel;
    public float longTime;

    private void Start()
    {
        text = GetComponent<Text>();
        Global.gameOver.AddListener(GameOver);
    }

    private void GameOver()
    {
        if (!level)
        {
            PlayGameScript.AddScoreToLiderboard("LEADERBOARD_ID_PLACEHOLDER", PlayGameScript.score);
            // The nested thresholds pad with zeros: 42 becomes "Score : 0042" and 1234 is shown as
            // is.
            if (PlayGameScript.score >= 10)
            {
                if (PlayGameScript.score >= 100)
                {
                    if (PlayGameScript.score >= 1000)
                    {
                        text.text = "Score : " + PlayGameScript.score;
                    }
                    else
                    {
                        text.text = "Score : 0" + PlayGameScript.score;
                    }
                }
                else
                {
                    text.text = "Score : 00" + PlayGameScript.score;
                }
            }
            else
            {
                text.text = "Score : 000" + PlayGameScript.score;
            }
        }
        else
        {
            // Elapsed seconds divided by longTime, truncated; at 1:30 with longTime 1.2, 90 / 1.2
            // gives 75%.
            finScor = (int)((Global.minut * 60 + Global.second) / longTime);
            if(finScor > 100)
            {
                finScor = 100;
            }
            // GetInt returns 0 for an absent key, so any first result above 0 is stored.
            if(PlayerPrefs.GetInt(nameLevel) < finScor)
            {
                PlayerPrefs.SetInt(nameLevel, finScor);
            }
            text.text = finScor + "%";
        }
    }
}
