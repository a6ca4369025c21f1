using UnityEngine;

/// <summary>
/// A ball on the customisation screen; a locked one shows its help window, the second child.
/// </summary>
public class OpenBallController : MonoBehaviour
{
    public bool open;
    public int index;
    public GameObject bigButton;

    public void OpenHelpWindow()
    {
        bigButton.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(1).GetComponent<HelpWindow>().Active();
    }

    public void CloseHelpWindow()
    {
        transform.GetChild(1).GetComponent<HelpWindow>().CloseWindow();
    }
}
