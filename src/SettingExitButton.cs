/*
 * Quits the application when clicked, through Application.Quit.
 */
using UnityEngine;

public class SettingExitButton : ButtonBase
{
	public void OnClick()
	{
		Application.Quit();
	}
}
