/*
 * Sets this Text to "Try again" when Global.gameOver is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverText : MonoBehaviour
{
    private Text text;

    private void Start()
    {
        text = GetComponent<Text>();
        Global.gameOver.AddListener(GameOver);
    }

    private void GameOver()
    {
        text.text = "Try again";
    }
}
