/*
 * Each frame, writes the auto-aim flag, fire power truncated to int and aiming degree into the
 * Text.
 */
using UnityEngine;

public class DebugAimingModeText : MonoBehaviour {

    void Update()
    {
        GetComponent<UnityEngine.UI.Text>().text = "Aminig Auto : " + GameDataManager.isAutoAiming + "\nPower : "+ (int)GamePlayManager.firePower + " / Degree : " + GamePlayManager.aimingDegree;
    }
}
