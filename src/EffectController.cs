/*
 * Plays the click or back clip on one shared AudioSource when Global.click or Global.back is
 * raised, unless effects are muted. Because the clip is swapped on the same source, a new sound
 * cuts off one still playing.
 */
using UnityEngine;

public class EffectController : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip click;
    public AudioClip back;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        Global.click.AddListener(Click);
        Global.back.AddListener(Back);
    }

    public void Click()
    {
        if (!Global.muteEffect)
        {
            audioSource.clip = click;
            audioSource.Play();
        }
    }
    public void Back()
    {
        if (!Global.muteEffect)
        {
            audioSource.clip = back;
            audioSource.Play();
        }
    }
}
