/*
 * Each click flips the shared auto-aiming flag and logs the new value.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimingCheatButton : MonoBehaviour
{
	public void OnClick()
	{
		GameDataManager.isAutoAiming = !GameDataManager.isAutoAiming;
        Debug.Log("!!!! Aiming cheat !!!! " + GameDataManager.isAutoAiming);
	}
}
