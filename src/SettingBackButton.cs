/*
 * Closes the setting panel through the UI manager when clicked.
 */
using UnityEngine;

public class SettingBackButton : ButtonBase
{
	public void OnClick()
	{
		MonoSingleton<UIManager>.Instance.TurnOffSettingPanel();
	}
}
