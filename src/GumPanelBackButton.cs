/*
 * Closes the gum panel through the UI manager when clicked.
 */
using UnityEngine;

public class GumPanelBackButton : ButtonBase
{
	public void OnClick()
	{
		MonoSingleton<UIManager>.Instance.TurnOffGumPanel();
	}
}
