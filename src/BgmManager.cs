/*
 * Plays background music through one AudioSource and starts with bgm1. Each Play method replaces
 * the clip and restarts playback from the start. RefreshBgmVolume maps the sound setting to full
 * or zero volume without stopping the track. Update lets the number keys 1 to 3 switch tracks, and
 * bgm4 has no key.
 */
using UnityEngine;

public class BgmManager : MonoSingleton<BgmManager>
{
    public AudioClip bgm1;
    public AudioClip bgm2;
    public AudioClip bgm3;
    public AudioClip bgm4;

    public AudioSource audioSource;

    void Start()
    {
        PlayBgm1();
    }
    #region Bgm
    /// <summary>
    /// Mutes by setting the volume to 0, not by stopping, so the track keeps playing and can be
    /// heard again when sound is turned back on.
    /// </summary>
    public void RefreshBgmVolume()
    {
        if(GameDataManager.isSoundOn)
        {
            audioSource.volume = 1f;            
        }
        else
        {
            audioSource.volume = 0f;
        }
    }

    /// <summary>
    /// Sets any volume directly; the next RefreshBgmVolume call replaces it with 0 or 1.
    /// </summary>
    public void SetVolumeMusic( float volume)
    {
        audioSource.volume = volume;
    }

    public void StopBgm()
    {
        audioSource.Stop();
    }

    public void PlayBgm1()
    {
        audioSource.clip = bgm1;
        audioSource.Play();
    }
    public void PlayBgm2()
    {
        audioSource.clip = bgm2;
        audioSource.Play();
    }
    public void PlayBgm3()
    {
        audioSource.clip = bgm3;
        audioSource.Play();
    }
    public void PlayBgm4()
    {
        audioSource.clip = bgm4;
        audioSource.Play();
    }
    #endregion

    #region Test
    void Update()
    {

        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            PlayBgm1();
        }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            PlayBgm2();
        }
        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            PlayBgm3();
        }

    }
    #endregion

    
}
