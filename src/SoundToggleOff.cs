/*
 * Drives a toggle whose on state means sound off. RefreshToggle shows the inverse of isSoundOn,
 * and a user change writes the inverse back. Both paths refresh BGM volume. Awake must run first
 * to cache the toggle. When RefreshToggle changes isOn, the listener fires and rewrites the same
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggleOff : ButtonBase
{
	private Toggle toggle;

	private void Awake()
	{
		toggle = GetComponent<Toggle>();
		toggle.onValueChanged.AddListener(delegate(bool value)
		{
			ToggleValueChanged(toggle);
		});
		Debug.Log("!!! SoundToggleOff / " + toggle.isOn);
	}

    public void RefreshToggle()
    {
        if (GameDataManager.isSoundOn)
        {
			toggle.isOn = false;
        }
        else
        {
			toggle.isOn = true;
        }
		MonoSingleton<BgmManager>.Instance.RefreshBgmVolume();
	}

    private void ToggleValueChanged(Toggle change)
    {
        if (change.isOn)
        {
			GameDataManager.isSoundOn = false;
        }
        else
        {
			GameDataManager.isSoundOn = true;
        }
		MonoSingleton<BgmManager>.Instance.RefreshBgmVolume();

		Debug.Log("#### SoundToggleOff  GameDataManager.isSoundOn / " + GameDataManager.isSoundOn);
	}
}
