/*
 * Decides on Awake whether this particle effect shows for the left or right ball. A saved
 * selection of 7 to 10 picks material 0 to 3 from spriteArray, and any other selection deactivates
 * the object.
 */
using UnityEngine;

public class EffectBall : MonoBehaviour
{
    private ParticleSystemRenderer particle;
    public bool isLeft;
    public Material[] spriteArray;

    private void Awake()
    {
        if (isLeft)
        {
            if (SaveManager.Instance.state.left == 7 || SaveManager.Instance.state.left == 8 ||
                SaveManager.Instance.state.left == 9 || SaveManager.Instance.state.left == 10)
            {
                // The saved value is offset by 7, so 9 uses spriteArray[2]; the array needs at
                // least four entries.
                GetComponent<ParticleSystemRenderer>().material = spriteArray[SaveManager.Instance.state.left - 7];
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (SaveManager.Instance.state.right == 7 || SaveManager.Instance.state.right == 8 ||
                SaveManager.Instance.state.right == 9 || SaveManager.Instance.state.right == 10)
            {
                GetComponent<ParticleSystemRenderer>().material = spriteArray[SaveManager.Instance.state.right - 7];
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
