/*
 * Shows a 3, 2, 1 countdown in the attached Text each time Global.timer fires, then clears it. It
 * steps every half second of real time, so a zero Time.timeScale doesn't stall it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerSAFE : MonoBehaviour
{
    Text text;
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
        Global.timer.AddListener(Timer);
    }

    private void Timer()
    {
        StartCoroutine(MyTimer());
    }

    System.Collections.IEnumerator MyTimer()
    {
        text.text = "3";
        yield return new WaitForSecondsRealtime(0.5f);
        text.text = "2";
        yield return new WaitForSecondsRealtime(0.5f);
        text.text = "1";
        yield return new WaitForSecondsRealtime(0.5f);
        text.text = string.Empty;
    }
}
