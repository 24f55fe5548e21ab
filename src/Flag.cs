/*
 * Shows a distance on the flag, converted to feet with a table constant.
 */
using UnityEngine;

public class Flag : MonoBehaviour {

    public TextMesh distanceText;

    public void SetDistanceText(int distance)
    {
        distanceText.text = distance * MonoSingleton<DataManager>.Instance.DBDatas.header.ConstantFeetPerUnity + " ft";
    }
}
