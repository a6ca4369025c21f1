/*
 * On Global.gameOver, shows Global.minut and Global.second as "Time : mm:ss" with a leading zero
 * on any part below 10. For example, 3 minutes 7 seconds reads "Time : 03:07" and 12 minutes 5
 * seconds reads "Time : 12:05".
 */
using UnityEngine;
using UnityEngine.UI;

public class FinaleTime : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();
        Global.gameOver.AddListener(GameOver);
    }

    private void GameOver()
    {
        if (Global.minut > 0)
        {
            if(Global.minut >= 10)
            {
                if (Global.second >= 10)
                {
                    text.text = "Time : " + Global.minut + ":" + Global.second;
                }
                else
                {
                    text.text = "Time : " + Global.minut + ":0" + Global.second;
                }
            }
            else
            {
                if (Global.second >= 10)
                {
                    text.text = "Time : 0" + Global.minut + ":" + Global.second;
                }
                else
                {
                    text.text = "Time : 0" + Global.minut + ":0" + Global.second;
                }
            }
        }
        else
        {
            // With no whole minutes, the minute part is the literal "00".
            if (Global.second >= 10)
            {
                text.text = "Time : 00:" + Global.second;
            }
            else
            {
                text.text = "Time : 00:0" + Global.second;
            }
        }
    }
}
