/*
 * Acts as a UI button handler that flips SoundManager's music and sound mute flags together and
 * swaps the icon to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicToggle : MonoBehaviour
{
    public Image Icon;
    
    public Sprite MusicOff;
    
    public Sprite MusicOn;

    private void Start()
    {
        updateIcon();
    }

    public void Toggle()
    {
        SoundManager.Instance.ToggleMusic();
        SoundManager.Instance.ToogleSound();
        updateIcon();    
    }

    private void updateIcon()
    {
        // The icon follows only the music source's mute flag.
        Icon.sprite = SoundManager.Instance.MusicSource.mute ? MusicOff : MusicOn;
    }
}
