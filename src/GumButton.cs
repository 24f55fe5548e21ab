/*
 * Opens the gum panel through the UI manager when clicked.
 */
using UnityEngine;

public class GumButton : ButtonBase
{
	public void OnClick()
	{
		MonoSingleton<UIManager>.Instance.TurnOnGumPanel();
	}
}
