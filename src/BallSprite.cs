/*
 * Picks this ball's sprite at Awake from the saved left or right choice.
 */
using UnityEngine;

public class BallSprite : MonoBehaviour
{

    public bool isLeft;
    public Sprite[] spriteArray;

    private void Awake()
    {
        if(isLeft)
        {
            // Saved choices start at 1, so choice 1 shows spriteArray[0].
            GetComponent<SpriteRenderer>().sprite = spriteArray[SaveManager.Instance.state.left - 1];
        }
        else
        {
            GetComponent<SpriteRenderer>().sprite = spriteArray[SaveManager.Instance.state.right - 1];
        }
    }
}
