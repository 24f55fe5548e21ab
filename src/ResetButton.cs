/*
 * Restarts play through the game play manager's StartGamePlay when clicked.
 */
using UnityEngine;

public class ResetButton : ButtonBase
{
	public void OnClick()
	{
		Debug.Log("ResetButton");
		MonoSingleton<GamePlayManager>.Instance.StartGamePlay();
	}
}
