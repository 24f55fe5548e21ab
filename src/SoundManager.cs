/*
 * Loads a fixed set of audio clips from Resources at Start and plays them on request, gated by the
 * global sound setting in GameDataManager. One-shot sounds use temporary sources placed at this
 * object's position. A single assigned AudioSource carries the long-running sound that
 * PlayLoopSound starts and StopLoopSound ends.
 */
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    public AudioSource audioSourceChewingLoop;
    /// <summary>
    /// Slots are read by casting SoundType to int, so each index must hold the clip whose enum
    /// value equals it.
    /// </summary>
    public AudioClip[] sounds = new AudioClip[17];

    // Use this for initialization
    void Start()
    {
        // Each clip is looked up by the enum member's name as a Resources path; a missing asset
        // leaves its slot null.
        sounds[0] = Resources.Load(SoundType.sfx_chewing_loop.ToString()) as AudioClip;
        sounds[1] = Resources.Load(SoundType.sfx_click.ToString()) as AudioClip;
        sounds[2] = Resources.Load(SoundType.sfx_fire.ToString()) as AudioClip;
        sounds[3] = Resources.Load(SoundType.sfx_get.ToString()) as AudioClip;
        sounds[4] = Resources.Load(SoundType.sfx_goal_2.ToString()) as AudioClip;
        sounds[5] = Resources.Load(SoundType.sfx_gulp.ToString()) as AudioClip;
        sounds[6] = Resources.Load(SoundType.sfx_point.ToString()) as AudioClip;
        sounds[7] = Resources.Load(SoundType.sfx_spring.ToString()) as AudioClip;
        sounds[8] = Resources.Load(SoundType.vox_omg.ToString()) as AudioClip;
        sounds[9] = Resources.Load(SoundType.vox_oops.ToString()) as AudioClip;
        sounds[10] = Resources.Load(SoundType.vox_swagg.ToString()) as AudioClip;
        sounds[11] = Resources.Load(SoundType.vox_wow.ToString()) as AudioClip;
        sounds[12] = Resources.Load(SoundType.vox_wtf.ToString()) as AudioClip;
        sounds[13] = Resources.Load(SoundType.sfx_coin_jackpot.ToString()) as AudioClip;
        sounds[14] = Resources.Load(SoundType.sfx_coin_loop.ToString()) as AudioClip;
        sounds[15] = Resources.Load(SoundType.sfx_booster.ToString()) as AudioClip;
        sounds[16] = Resources.Load(SoundType.sfx_coin_jackpot_2.ToString()) as AudioClip;
    }

    public void PlaySound(SoundType type)
    {
        if (GameDataManager.isSoundOn)
        {
            AudioSource.PlayClipAtPoint(sounds[(int)type], transform.position);
        }
    }

    public void StopLoopSound()
    {
        audioSourceChewingLoop.Stop();
    }

    public void PlayLoopSound(SoundType type)
    {
        if (GameDataManager.isSoundOn)
        {
            // Replacing the clip on the one shared source means only one such sound plays at a
            // time.
            audioSourceChewingLoop.clip = sounds[(int)type];
            audioSourceChewingLoop.Play();
        }
    }
}
