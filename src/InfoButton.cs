/*
 * Opens the info popup when clicked, with the base click sound.
 */
using UnityEngine;

public class InfoButton : ButtonBase
{
	public void OnClick()
	{
		MonoSingleton<UIManager>.Instance.TurnOnPopup(PopupType.Info);
	}
}
