/*
 * Spawns block prefabs as children of this object on a timer for endless play. Each block is
 * picked by a weighted random draw, and a draw is skipped if it would repeat the last block or if
 * its block stays locked until enough play time has passed. The interval shortens as Global.minut
 * and Global.second grow. Global.stopGame freezes every child body and halts spawning, and
 * Global.startGame makes the bodies dynamic again and restarts spawning unless level is set. Every
 * tenth spawn is swapped for one of two special slots, and once every slot has been spawned an
 * achievement is reported after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreateBlock : MonoBehaviour
{
    /// <summary>
    /// Prefabs indexed by slot. The spawner reads indices 0 to 16, so the array needs at least 17
    /// entries, and slots 10 and 11 come only from the tenth-spawn replacement.
    /// </summary>
    public GameObject[] horesontal;
    private Rigidbody2D[] allRigidbody;
    /// <summary>
    /// One flag per slot, set when that slot is spawned and never cleared here; when all 17 are set
    /// the achievement coroutine starts.
    /// </summary>
    private bool[] allFigure = new bool[17];
    /// <summary>
    /// Most recent spawned instance. Unity names it after the prefab plus "(Clone)", and that name
    /// is compared to stop the next draw from repeating it or a related block.
    /// </summary>
    public GameObject lastElement;
    /// <summary>
    /// When true, no spawning coroutine is started, so only the freezing and unfreezing of existing
    /// children applies.
    /// </summary>
    public bool level;
    public int random;
    /// <summary>
    /// Spawns since the last tenth-spawn replacement; it holds 0 to 9 between passes.
    /// </summary>
    public int count;
    /// <summary>
    /// Interval used by the last pass, so it also sets the first wait after a restart; at 1.4 or
    /// below it adds a short extra delay before rare blocks.
    /// </summary>
    private float waitingTime;

    private void Start()
    {
        // Starting at 1 makes the first block appear one second after the scene begins.
        waitingTime = 1f;
        if (!level)
        {
            StartCoroutine(_CreateBlock());
        }
        // Game flow reaches this spawner only through these static events raised elsewhere.
        Global.stopGame.AddListener(GameOver);
        Global.startGame.AddListener(StartGame);
    }

    private void GameOver()
    {
        StopAllCoroutines();
        // Bodies are fetched fresh on each call so blocks spawned since the last call are
        // included; Static holds them in place without simulation.
        allRigidbody = GetComponentsInChildren<Rigidbody2D>();
        foreach(var item in allRigidbody)
        {
            item.bodyType = RigidbodyType2D.Static;
        }
    }

    private void StartGame()
    {
        // Dynamic hands the bodies back to physics. The coroutine restarts with an initial wait of
        // waitingTime, so pacing resumes at the last interval.
        allRigidbody = GetComponentsInChildren<Rigidbody2D>();
        foreach (var item in allRigidbody)
        {
            item.bodyType = RigidbodyType2D.Dynamic;
        }
        if (!level)
        {
            StartCoroutine(_CreateBlock());
        }
    }

    private IEnumerator _CreateBlock()
    {
        yield return new WaitForSeconds(waitingTime);

        while (true)
        {
            // Copy of the flags taken before this pass, restored if the tenth-spawn replacement
            // destroys the block flagged below.
            bool[] shownBefore = (bool[])allFigure.Clone();
            // Int Range excludes the max, giving 0 to 99. Bands of 12 cover slots 0 to 6 (0 to
            // 83), then bands of 4, 2, 1, 1, 2, 2, 2 and 2 cover slots 7, 8, 9, 12, 13, 14, 15 and
            // 16; for example 89 gives slot 8 and 91 gives slot 12.
            random = Random.Range(0, 100);
            if (random < 12)
            {
                if(lastElement != null)
                {
                    if (lastElement.name.Equals("01(Clone)"))
                    {
                        // continue redraws in the same frame without waiting, so a blocked draw is
                        // simply replaced by another.
                        continue;
                    }
                }
                lastElement = Instantiate(horesontal[0], transform);
                allFigure[0] = true;
            }
            else if (random < 24)
            {
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("02(Clone)"))
                    {
                        continue;
                    }
                }
                lastElement = Instantiate(horesontal[1], transform);
                allFigure[1] = true;
            }
            else if (random < 36)
            {
                if (lastElement != null)
                {

                    // Slots 2, 3 and 6 share this exclusion list, so none of them follows a block
                    // carrying any of these three names.
                    if (lastElement.name.Equals("03(Clone)") || lastElement.name.Equals("04(Clone)") || lastElement.name.Equals("07(Clone)"))
                    {
                        continue;
                    }
                }
                lastElement = Instantiate(horesontal[2], transform);
                allFigure[2] = true;
            }
            else if (random < 48)
            {
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("03(Clone)") || lastElement.name.Equals("04(Clone)") || lastElement.name.Equals("07(Clone)"))
                    {
                        continue;
                    }
                }
                lastElement = Instantiate(horesontal[3], transform);
                allFigure[3] = true;
            }
            else if (random < 60)
            {
                if (lastElement != null)
                {

                    if (lastElement.name.Equals("05(Clone)"))
                    {
                        continue;
                    }
                }
                lastElement = Instantiate(horesontal[4], transform);
                allFigure[4] = true;
            }
            else if (random < 72)
            {
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("05(Clone)") || lastElement.name.Equals("06(Clone)"))
                    {
                        continue;
                    }
                }
                lastElement = Instantiate(horesontal[5], transform);
                allFigure[5] = true;
            }
            else if (random < 84)
            {
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("03(Clone)") || lastElement.name.Equals("04(Clone)") || lastElement.name.Equals("07(Clone)"))
                    {
                        continue;
                    }
                }
                lastElement = Instantiate(horesontal[6], transform);
                allFigure[6] = true;
            }
            else if (random < 88)
            {
                // Locked during the first 30 seconds, which is minute 0 with seconds under 30.
                if (Global.second < 30 && Global.minut == 0)
                {
                    continue;
                }
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("08(Clone)"))
                    {
                        continue;
                    }
                }
                // Once the interval is 1.4 or less, rare blocks get extra spacing: 0.2 seconds, or
                // 0.3 seconds when the interval is exactly 1.
                if (waitingTime <= 1.4f)
                {
                    if(waitingTime == 1f)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                lastElement = Instantiate(horesontal[7], transform);
                allFigure[7] = true;
            }
            else if(random < 90)
            {
                if (Global.second < 30 && Global.minut == 0)
                {
                    continue;
                }
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("10(Clone)"))
                    {
                        continue;
                    }
                }
                if (waitingTime <= 1.4f)
                {
                    if (waitingTime == 1f)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                lastElement = Instantiate(horesontal[8], transform);
                allFigure[8] = true;
            }
            else if (random < 91)
            {
                // Slots 9 and 12 stay locked for the whole first minute.
                if (Global.minut < 1)
                {
                    continue;
                }
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("11(Clone)"))
                    {
                        continue;
                    }
                }
                if (waitingTime <= 1.4f)
                {
                    if (waitingTime == 1f)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                lastElement = Instantiate(horesontal[9], transform);
                allFigure[9] = true;
            }
            else if (random < 92)
            {
                if (Global.minut < 1)
                {
                    continue;
                }
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("14(Clone)"))
                    {
                        continue;
                    }
                }
                if (waitingTime <= 1.4f)
                {
                    if (waitingTime == 1f)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                lastElement = Instantiate(horesontal[12], transform);
                allFigure[12] = true;
            }
            else if (random < 94)
            {
                if (Global.second < 30 && Global.minut == 0)
                {
                    continue;
                }
                if (lastElement != null)
                {
                    // Slots 13 to 16 share this list, so none of them follows a block carrying any
                    // of these four names.
                    if (lastElement.name.Equals("15(Clone)") || lastElement.name.Equals("16(Clone)") || lastElement.name.Equals("17(Clone)") || lastElement.name.Equals("18(Clone)"))
                    {
                        continue;
                    }
                }
                // Refused when count is 9 so these slots are never the tenth spawn, which the
                // replacement below would destroy right after the 5.5-second lead-in.
                if(count == 9)
                {
                    continue;
                }
                // Waits 5.5 seconds and raises Global.timer before the block appears, giving
                // listeners a lead-in; no other block spawns in that time.
                yield return new WaitForSeconds(5.5f);
                Global.timer.Invoke();
                lastElement = Instantiate(horesontal[13], transform);
                allFigure[13] = true;
            }
            else if (random < 96)
            {
                if (Global.second < 30 && Global.minut == 0)
                {
                    continue;
                }
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("15(Clone)") || lastElement.name.Equals("16(Clone)") || lastElement.name.Equals("17(Clone)") || lastElement.name.Equals("18(Clone)"))
                    {
                        continue;
                    }
                }
                if (count == 9)
                {
                    continue;
                }
                yield return new WaitForSeconds(5.5f);
                Global.timer.Invoke();
                lastElement = Instantiate(horesontal[14], transform);
                allFigure[14] = true;
            }
            else if (random < 98)
            {
                if (Global.second < 30 && Global.minut == 0)
                {
                    continue;
                }
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("15(Clone)") || lastElement.name.Equals("16(Clone)") || lastElement.name.Equals("17(Clone)") || lastElement.name.Equals("18(Clone)"))
                    {
                        continue;
                    }
                }
                if (count == 9)
                {
                    continue;
                }
                yield return new WaitForSeconds(5.5f);
                Global.timer.Invoke();
                lastElement = Instantiate(horesontal[15], transform);
                allFigure[15] = true;
            }
            else
            {
                if (Global.second < 30 && Global.minut == 0)
                {
                    continue;
                }
                if (lastElement != null)
                {
                    if (lastElement.name.Equals("15(Clone)") || lastElement.name.Equals("16(Clone)") || lastElement.name.Equals("17(Clone)") || lastElement.name.Equals("18(Clone)"))
                    {
                        continue;
                    }
                }
                if (count == 9)
                {
                    continue;
                }
                yield return new WaitForSeconds(5.5f);
                Global.timer.Invoke();
                lastElement = Instantiate(horesontal[16], transform);
                allFigure[16] = true;
            }

            count++;

            // Every tenth spawn, the block just created is destroyed before it is shown, its flag
            // is taken back, and it is replaced by slot 10 or 11 (Range max is exclusive).
            if(count == 10)
            {
                Destroy(lastElement);
                // The replacement gets the same extra spacing as the other rare blocks.
                if (waitingTime <= 1.4f)
                {
                    if (waitingTime == 1f)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
                random = Random.Range(10, 12);
                lastElement = Instantiate(horesontal[random], transform);
                allFigure = shownBefore;
                allFigure[random] = true;
                count = 0;
            }

            // The loop stops at the first unset flag, so reaching the last index means all 17
            // slots have been spawned.
            for (int i = 0; i < allFigure.Length; i++)
            {
                if (!allFigure[i])
                {
                    break;
                }
                if(i == allFigure.Length-1)
                {
                    StartCoroutine(AllFigure());
                }
            }

            // The interval drops by 0.2 seconds per half minute of play, from 2.8 in the first 30
            // seconds to 1.2 at 4:00 to 4:29, then 1 from 4:30. The <= tests rely on earlier
            // branches having excluded smaller minutes: at 1:45 the first three fail and the
            // fourth picks 2.2.
            if(Global.second < 30 && Global.minut == 0)
            {
                yield return new WaitForSeconds(2.8f);
                waitingTime = 2.8f;
            }
            else if (Global.second >= 30 && Global.minut <= 0)
            {
                yield return new WaitForSeconds(2.6f);
                waitingTime = 2.6f;
            }
            else if (Global.second < 30 && Global.minut == 1)
            {
                yield return new WaitForSeconds(2.4f);
                waitingTime = 2.4f;
            }
            else if (Global.second >= 30 && Global.minut <= 1)
            {
                yield return new WaitForSeconds(2.2f);
                waitingTime = 2.2f;
            }
            else if (Global.second < 30 && Global.minut == 2)
            {
                yield return new WaitForSeconds(2f);
                waitingTime = 2f;
            }
            else if (Global.second >= 30 && Global.minut <= 2)
            {
                yield return new WaitForSeconds(1.8f);
                waitingTime = 1.8f;
            }
            else if (Global.second < 30 && Global.minut == 3)
            {
                yield return new WaitForSeconds(1.6f);
                waitingTime = 1.6f;
            }
            else if (Global.second >= 30 && Global.minut <= 3)
            {
                yield return new WaitForSeconds(1.4f);
                waitingTime = 1.4f;
            }
            else if (Global.second < 30 && Global.minut == 4)
            {
                yield return new WaitForSeconds(1.2f);
                waitingTime = 1.2f;
            }
            else
            {
                yield return new WaitForSeconds(1f);
                // At the fastest pace, an extra 0.1 seconds follows a block with one of these
                // names.
                if (lastElement.name.Equals("14(Clone)") || lastElement.name.Equals("13(Clone)") || lastElement.name.Equals("12(Clone)") || lastElement.name.Equals("11(Clone)") || lastElement.name.Equals("10(Clone)") || lastElement.name.Equals("18(Clone)"))
                {
                    yield return new WaitForSeconds(0.1f);
                }
                // Recording 1 makes the next rare draw wait 0.3 seconds extra.
                waitingTime = 1f;
            }
        }
    }

    private IEnumerator AllFigure()
    {
        // The achievement is reported 6.5 seconds after the last missing slot appears.
        yield return new WaitForSeconds(6.5f);
        PlayGameScript.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
    }
}
