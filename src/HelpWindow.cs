/*
 * CloseWindow hides the bigButton of the nearest OpenBallController at or above this object, then
 * hides this object; Active only sets the isActive flag.
 */
using UnityEngine;

public class HelpWindow : MonoBehaviour
{
    public bool isActive;

    public void Active()
    {
        isActive = true;
    }

    public void CloseWindow()
    {
        GetComponentInParent<OpenBallController>().bigButton.SetActive(false);
        gameObject.SetActive(false);
    }
}
