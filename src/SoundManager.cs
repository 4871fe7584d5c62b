/*
 * Works as a singleton that holds the music and effects AudioSources and the game's clips, with
 * mute controls and helpers for one-shot playback. Start plays the main music and applies the mute
 * state saved in PlayerPrefs under "IsMute". Mute changes act on the two sources' mute flags, and
 * ToggleMusic is the only method that writes the saved value. Each Play method goes through
 * playOneShot with a fixed volume and an optional delay.
 */
using DG.Tweening;
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    /// <summary>
    /// When false, every one-shot effect is suppressed, but the music is not affected.
    /// </summary>
    public bool Enabled = true;
    
    public AudioSource MusicSource;

    public AudioSource SoundSource;

    public AudioClip MainMusic;

    public AudioClip CubeRotateSound;

    public AudioClip TriggerClickSound;

    public AudioClip MoveObstacleSound;

    public AudioClip ClickSound;

    public AudioClip RewardSound;

    public AudioClip SkinClickSound;

    public AudioClip EndLevelSound;

    public AudioClip DiamondSound;

    public AudioClip DoubleJumpSound;

    public AudioClip ExplosionSound;

    public AudioClip HighscoreSound;
    
    private bool m_PrevMuteState;
    
    private void Start()
    {
        MusicSource.clip = MainMusic;
        MusicSource.Play();
        
        // A stored 1 means muted; a missing key defaults to 0, which is unmuted.
        bool mute = PlayerPrefs.GetInt("IsMute",0) == 1;
        
        SetMute(mute);
    }

    public void ToggleMusic()
    {
        MusicSource.mute = !MusicSource.mute;
        
        // The saved state comes from the music source alone.
        PlayerPrefs.SetInt("IsMute",MusicSource.mute ? 1:0);
    }

    public void ToogleSound()
    {
        // The effects mute state is not saved.
        SoundSource.mute = !SoundSource.mute;
    }
    
    public void SetMute(bool i_State)
    {
        // The previous state comes from the music source only, so RevertMute restores both sources
        // to the music's earlier flag; a second SetMute overwrites it.
        m_PrevMuteState = MusicSource.mute;
        MusicSource.mute = i_State;
        SoundSource.mute = i_State;
    }

    public void RevertMute()
    {
        MusicSource.mute = m_PrevMuteState;
        SoundSource.mute = m_PrevMuteState;
    }

    public void Mute()
    {
        // Mute records no previous state, so a later RevertMute goes back to whatever SetMute last
        // saved.
        MusicSource.mute = true;
        SoundSource.mute = true;
    }

    public bool IsMuted()
    {
        // Returns true if either source is muted.
        return MusicSource.mute || SoundSource.mute;
    }

    public void PlayCubeRotateSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, CubeRotateSound,1f, i_Delay);
    }

    public void PlayTriggerClickSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, TriggerClickSound,0.8f, i_Delay);
    }

    public void PlayMoveObstacleSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, MoveObstacleSound, 1f, i_Delay);
    }

    public void PlayUIClickSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, ClickSound, 0.6f, i_Delay);
    }

    public void PlayRewardSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, RewardSound, 0.6f, i_Delay);
    }

    public void PlaySkinClickSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, SkinClickSound, 0.8f, i_Delay);
    }

    public void PlayEndLevelSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, EndLevelSound, 0.8f, i_Delay);
    }

    public void PlayDiamondSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, DiamondSound, 0.2f, i_Delay);
    }

    public void PlayDoubleJumpSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, DoubleJumpSound, 0.2f, i_Delay);
    }

    public void PlayPlayerExplosionSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, ExplosionSound, 0.2f, i_Delay);
    }

    public void PlayHighScoreSound(float i_Delay = 0f)
    {
        playOneShot(SoundSource, HighscoreSound, 0.5f, i_Delay);
    }

    private void playOneShot(AudioSource i_AudioSource, AudioClip i_AudioClip, float i_Volume = 1f, float i_Delay = 0f)
    {
        if (Enabled && i_AudioSource != null && i_AudioClip != null)
        {
            // Plays after i_Delay seconds through a DOTween delayed call; the volume is set on the
            // shared source when the clip plays, which also changes the loudness of one-shots
            // still playing on it.
            DOVirtual.DelayedCall(i_Delay, () =>
            {
                i_AudioSource.volume = i_Volume;
                i_AudioSource.PlayOneShot(i_AudioClip);
            });
        }
    }
}
