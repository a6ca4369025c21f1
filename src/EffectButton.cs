/*
 * Keeps this Image's sprite in step with Global.muteEffect, once in Start and again whenever
 * Global.switchEffect is raised. The event carries no value, so the flag must be changed before
 * the event is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectButton : MonoBehaviour
{
    private Image image;
    public Sprite mute;
    public Sprite noMute;
    private bool isMute;

    private void Start()
    {
        image = GetComponent<Image>();
        if (Global.muteEffect)
        {
            image.sprite = mute;
        }
        else
        {
            image.sprite = noMute;
        }
        Global.switchEffect.AddListener(SwitchEffect);
    }

    private void SwitchEffect()
    {
        if (Global.muteEffect)
        {
            image.sprite = mute;
        }
        else
        {
            image.sprite = noMute;
        }
    }
}
