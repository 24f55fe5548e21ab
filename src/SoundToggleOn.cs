/*
 * Drives a toggle whose on state means sound on. RefreshToggle copies isSoundOn into it, and a
 * user change copies it back. Both paths refresh BGM volume. Awake must run first to cache the
 * toggle. When RefreshToggle changes isOn, the listener fires and rewrites the same value.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggleOn : ButtonBase
{
	private Toggle toggle;

	private void Awake()
	{
		toggle = GetComponent<Toggle>();
		toggle.onValueChanged.AddListener(delegate(bool value)
		{
			ToggleValueChanged(toggle);
		});
		Debug.Log("!!! SoundToggleOn / " + toggle.isOn);
	}

	public void RefreshToggle()
    {
        if (GameDataManager.isSoundOn)
        {
			toggle.isOn = true;
        }
        else
        {
			toggle.isOn = false;
        }
		MonoSingleton<BgmManager>.Instance.RefreshBgmVolume();
	}

	private void ToggleValueChanged(Toggle change)
	{
		if (change.isOn)
		{
			GameDataManager.isSoundOn = true;
		}
		else
		{
			GameDataManager.isSoundOn = false;
		}
		MonoSingleton<BgmManager>.Instance.RefreshBgmVolume();

		Debug.Log("#### SoundToggleOn  GameDataManager.isSoundOn / " + GameDataManager.isSoundOn);
	}
}
