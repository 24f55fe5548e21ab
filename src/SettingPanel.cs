/*
 * Init and RefreshSoundToggle both refresh the on and off sound toggle views together.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : MonoBehaviour 
{
    public SoundToggleOn soundToggleOn;
    public SoundToggleOff soundToggleOff;

	public void Init()
    {
        RefreshSoundToggle();
    }

    public void RefreshSoundToggle()
    {
        soundToggleOn.RefreshToggle();
        soundToggleOff.RefreshToggle();
    }
}
