/*
 * Opens the credit popup when clicked, with the base click sound.
 */
using UnityEngine;

public class SettingCreditButton : ButtonBase
{
	public void OnClick()
	{
		MonoSingleton<UIManager>.Instance.TurnOnPopup(PopupType.Credit);
	}
}
