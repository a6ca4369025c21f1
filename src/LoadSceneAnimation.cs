/*
 * Loops forever, one step per frame. It fades in three images in the order one, two, thre, raising
 * the first image still below full alpha by 0.1 each frame. It then fades them out in reverse
 * order, and flips isUp at each end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadSceneAnimation : MonoBehaviour {
    public Image one;
    public Image two;
    public Image thre;

    /// <summary>
    /// isUp false means fading in; it flips only in a frame where no image changed, so each
    /// turnaround takes one idle frame.
    /// </summary>
    bool isUp;
    Color color;

    void Start()
    {
        StartCoroutine(loadAnim());
    }

    IEnumerator loadAnim()
    {
        while (true)
        {
            if (!isUp)
            {
                // Starting from alpha 0, each image takes about ten frames to reach full alpha
                // before the next one begins.
                if (one.color.a < 1)
                {
                    color = one.color;
                    color.a += 0.1f;
                    one.color = color;
                }
                else if (two.color.a < 1)
                {
                    color = two.color;
                    color.a += 0.1f;
                    two.color = color;
                }
                else if (thre.color.a < 1)
                {
                    color = thre.color;
                    color.a += 0.1f;
                    thre.color = color;
                }
                else
                {
                    isUp = true;
                }
            }
            else
            {
                // Fade-out starts from the last image lit, so the images go dark in reverse order.
                if (thre.color.a > 0)
                {
                    color = thre.color;
                    color.a -= 0.1f;
                    thre.color = color;
                }
                else if (two.color.a > 0)
                {
                    color = two.color;
                    color.a -= 0.1f;
                    two.color = color;
                }
                else if (one.color.a > 0)
                {
                    color = one.color;
                    color.a -= 0.1f;
                    one.color = color;
                }
                else
                {
                    isUp = false;
                }
            }
            yield return null;
        }
    }
}
