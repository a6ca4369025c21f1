/*
 * Counts play time in whole seconds while a game is running, shows it as mm:ss in the attached
 * Text and copies the counts into Global for other code to read. The stopGame and startGame events
 * pause and resume counting without resetting the local counts. Reaching 5:00 unlocks an
 * achievement.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    Text text;

    byte minut;
    byte second;

    float dTime;

    bool isActive = true;

    void Awake()
    {
        text = GetComponent<Text>();
        Global.minut = 0;
        Global.second = 0;

        Global.stopGame.AddListener(GameOver);
        Global.startGame.AddListener(StartGame);

    }

    void GameOver()
    {
        isActive = false;
    }

    void StartGame()
    {
        isActive = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isActive) {
            // Accumulates frame time. Subtracting one second instead of zeroing keeps the leftover
            // fraction, so the count doesn't drift.
            dTime += Time.deltaTime;
            if (dTime >= 1)
            {
                second++;
                dTime--;
                if (second >= 60)
                {
                    minut++;
                    second -= 60;
                }
                // Pads each part to two digits, e.g. minut 3 and second 7 give 03:07. The label
                // only changes once per elapsed second.
                if (minut > 0)
                {
                    if (minut >= 10)
                    {
                        if (second >= 10)
                        {
                            text.text = minut + ":" + second;
                        }
                        else
                        {
                            text.text = minut + ":" + "0" + second;
                        }
                    }
                    else
                    {
                        if (second >= 10)
                        {
                            text.text = "0" + minut + ":" + second;
                        }
                        else
                        {
                            text.text = "0" + minut + ":" + "0" + second;
                        }
                    }
                }
                else
                {
                    if (second >= 10)
                    {
                        text.text = "00:" + second;
                    }
                    else
                    {
                        text.text = "00:0" + second;
                    }
                }

                Global.minut = minut;
                Global.second = second;

                // Holds only on the tick that reaches 5:00, so the unlock call runs once per pass
                // through that time.
                if (minut == 5 && second == 0)
                {
                    PlayGameScript.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
                }
            }
        }
    }
}
