/*
 * Starts play through the game play manager's StartGamePlay when clicked.
 */
using UnityEngine;

public class StartButton : ButtonBase
{
	public void OnClick()
	{
		Debug.Log("StartButton");
		MonoSingleton<GamePlayManager>.Instance.StartGamePlay();
	}
}
