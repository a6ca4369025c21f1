/*
 * Fills in defaults for four audio PlayerPrefs keys on first run. It then applies the stored
 * volumes to the mixer and sets the Global mute flags, raising switchMusic or switchEffect when a
 * channel starts muted.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioSettings : MonoBehaviour
{
    private float music;
    private float effect;
    public AudioMixer audioMixer;

    void Start()
    {
        // Mute keys hold 1 for sound on and 0 for muted, the same values ButtonController writes.
        if(!PlayerPrefs.HasKey("MuteMusic"))
        {
            PlayerPrefs.SetInt("MuteMusic", 1);
        }
        if(!PlayerPrefs.HasKey("MuteEffect"))
        {
            PlayerPrefs.SetInt("MuteEffect", 1);
        }
        if(!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetFloat("Music", 1f);
        }
        if(!PlayerPrefs.HasKey("Effect"))
        {
            PlayerPrefs.SetFloat("Effect", 1f);
        }

        // Maps a 0–1 volume linearly onto 0 to -20: 1 gives 0, 0.5 gives -10 and 0 gives -20.
        audioMixer.SetFloat("Music", (1f - PlayerPrefs.GetFloat("Music")) * -20);
        audioMixer.SetFloat("Effect", (1f - PlayerPrefs.GetFloat("Effect")) * -20);

        if(PlayerPrefs.GetFloat("Music") == 0)
        {
            Global.muteMusic = true;
            Global.switchMusic.Invoke();
        }
        if(PlayerPrefs.GetFloat("Effect") == 0)
        {
            Global.muteEffect = true;
            Global.switchEffect.Invoke();
        }

        if(PlayerPrefs.GetInt("MuteMusic") == 0)
        {
            Global.muteMusic = true;
            Global.switchMusic.Invoke();
        }
        if(PlayerPrefs.GetInt("MuteEffect") == 0)
        {
            Global.muteEffect = true;
            Global.switchEffect.Invoke();
        }
    }
}
