/*
 * Keeps music and effect volume in sync between two UI sliders, saved PlayerPrefs and an
 * AudioMixer. It also toggles the global mute flags and fires the music or effect switch events
 * when a slider reaches or leaves zero.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SliderController : MonoBehaviour
{
    public AudioMixer audioMixer;
    public Slider musicSlider;
    public Slider effectSlider;

    private void Awake()
    {
        // Restores the saved positions. A missing key reads as 0, so on a first run both sliders
        // start at zero.
        musicSlider.value = PlayerPrefs.GetFloat("Music");
        effectSlider.value = PlayerPrefs.GetFloat("Effect");
    }
    public void MusicSlider(float f)
    {
        // Skips all work when the value equals the saved one, so repeating the same value changes
        // nothing.
        if (PlayerPrefs.GetFloat("Music") == f)
        {
            return;
        }
        PlayerPrefs.SetFloat("Music", f);
        // Maps the slider's 0..1 range to -20..0 on the mixer, e.g. f = 0.5 gives (1 - 0.5) * -20
        // = -10.
        audioMixer.SetFloat("Music", (1 - f) * -20f);
        if (f == 0)
        {
            Global.muteMusic = true;
            Global.stopAllMusic.Invoke();
            Global.switchMusic.Invoke();
            // MuteMusic stores 0 for muted and 1 for audible, the reverse of the flag's sense.
            PlayerPrefs.SetInt("MuteMusic", 0);
        }
        else
        {
            if (Global.muteMusic)
            {
                Global.muteMusic = false;
                Global.stopGameMusic.Invoke();
                Global.switchMusic.Invoke();
                PlayerPrefs.SetInt("MuteMusic", 1);
            }
            Global.muteMusic = false;
            Global.switchMusic.Invoke();
            PlayerPrefs.SetInt("MuteMusic", 1);
        }
    }
    public void EffectSlider(float f)
    {
        if (PlayerPrefs.GetFloat("Effect") == f)
        {
            return;
        }
        PlayerPrefs.SetFloat("Effect", f);
        audioMixer.SetFloat("Effect", (1 - f) * -20f);
        if (f == 0)
        {
            Global.muteEffect = true;
            Global.switchEffect.Invoke();
            PlayerPrefs.SetInt("MuteEffect", 0);
        }
        else
        {
            Global.muteEffect = false;
            Global.switchEffect.Invoke();
            PlayerPrefs.SetInt("MuteEffect", 1);
        }
    }
}
