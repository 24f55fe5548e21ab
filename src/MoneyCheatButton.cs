/*
 * Adds 10000 coins to the shared balance on each click.
 */
using UnityEngine;

public class MoneyCheatButton : MonoBehaviour
{
	public void OnClick()
	{
		Debug.Log("!!!! C !!!!");
		GameDataManager.coin += 10000L;
	}
}
