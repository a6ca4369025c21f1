/*
 * Shows the mute or noMute sprite on this object's Image to match Global.muteMusic. It sets the
 * sprite once at Start and again whenever Global.switchMusic fires, reading the flag but never
 * changing it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MusicButton : MonoBehaviour {
    Image image;
    public Sprite mute;
    public Sprite noMute;
    bool isMute;

    private void Start()
    {
        image = GetComponent<Image>();
        if (Global.muteMusic)
        {
            image.sprite = mute;
        }
        else
        {
            image.sprite = noMute;
        }
        Global.switchMusic.AddListener(SwitchMusic);
    }

    void SwitchMusic()
    {
        if (Global.muteMusic)
        {
            image.sprite = mute;
        }
        else
        {
            image.sprite = noMute;
        }
    }
}
