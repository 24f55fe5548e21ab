/*
 * Opens the promoted app's address from CM_main when the button is clicked.
 */
using UnityEngine;

public class CrossPromotionButton : MonoBehaviour 
{
    public void OnClick ()
    {
		Debug.Log("CrossPromotionButton");
        Application.OpenURL (CM_main.instance.TargetAppUrl);
    }
}
