/*
 * Plays this object's AudioSource whenever Global.gameOver is raised, unless effects are muted.
 */
using UnityEngine;

public class GameOverAudio : MonoBehaviour
{
    private AudioSource audioSource;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        Global.gameOver.AddListener(GameOver);
    }

    public void GameOver()
    {
        if (!Global.muteEffect)
        {
            audioSource.Play();
        }
    }
}
