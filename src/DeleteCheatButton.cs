/*
 * Deletes all obscured prefs and flags the game play manager that this was done.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DeleteCheatButton : MonoBehaviour
{
	public void OnClick()
	{
		Debug.Log("!!!! D !!!!");
		ObscuredPrefs.DeleteAll();
		MonoSingleton<GamePlayManager>.Instance.deletedAllbyCheat = true;
	}
}
