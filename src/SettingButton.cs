/*
 * Opens the setting panel through the UI manager when clicked.
 */
using UnityEngine;

public class SettingButton : ButtonBase
{
	public void OnClick()
	{
		MonoSingleton<UIManager>.Instance.TurnOnSettingPanel();
	}
}
