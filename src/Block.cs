/*
 * Each physics step, scores once when the block drops to -4.13 and destroys it below -10, first
 * stopping and ending the game if it is the last element.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
    private bool isCounted = false;
    public bool lastElement;

    private void FixedUpdate()
    {
        if(!isCounted)
        {
            if(transform.position.y <= -4.13f)
            {
                // Set first so the score event is raised only once.
                isCounted = true;
                Global.scoreEvent.Invoke();
            }
        }

        if(transform.position.y < -10f)
        {
            if(lastElement)
            {
                Global.stopGame.Invoke();
                Global.gameOver.Invoke();
            }
            Destroy(this.gameObject);
        }
    }
}
