/*
 * Plays music and UI sounds through two separate sources, reached through Instance once Awake has
 * run. Each call does nothing while DataManager's matching option is off, and a clip is picked by
 * its index in the array.
 */
using UnityEngine;

/// <summary>
/// Plays the BGM and the UI sounds, and nothing while the matching option is off.
/// </summary>
public class RPGSoundManager : MonoBehaviour
{
    public enum eSoundBGM { MainBGM, GameOver }
    public enum eSoundUI { OpenClose, Click, BestScore, Confirm }
    public enum eUIValue { OPENCLOSE }

    public static RPGSoundManager Instance { get; private set; }

    [Tooltip("배경음 소스")]
    public AudioSource m_BgmSource;
    [Tooltip("효과음 소스")]
    public AudioSource m_UISource;
    [Tooltip("배경음 클립")]
    public AudioClip[] m_BgmClips = new AudioClip[2];
    [Tooltip("효과음 클립")]
    public AudioClip[] m_UIClips = new AudioClip[4];

    void Awake()
    {
        Instance = this;
    }

    public void PlayBgm(eSoundBGM bgm_)
    {
        if (!DataManager.GetInstance.m_isBgm) return;
        m_BgmSource.clip = m_BgmClips[(int)bgm_];
        m_BgmSource.Play();
    }

    public void PlayUISound(int index_)
    {
        if (!DataManager.GetInstance.m_IsSound) return;
        // Both UI enums map here as ints: eUIValue.OPENCLOSE and eSoundUI.OpenClose are both 0,
        // which picks the first clip.
        m_UISource.clip = m_UIClips[index_];
        m_UISource.Play();
    }

    public void SoundOff()
    {
        m_BgmSource.Stop();
    }

    public void EffectOff()
    {
        m_UISource.Stop();
    }
}
