/*
 * Base for popups: enabling scales to the screen ratio and hides the banner ad, disabling shows
 * the banner again, and closing goes through UIManager.
 */
using UnityEngine;

public class Popup : MonoBehaviour 
{
    public virtual void OnEnable () 
	{
        float ratio = GameUtils.GetScaleRatio();
        transform.localScale = new Vector2(ratio, ratio);
        MonoSingleton<AdManager>.Instance.HideBanner();
	}

    public void OnDisable()
    {
        MonoSingleton<AdManager>.Instance.ShowBanner();
    }

    public virtual void OnClickClose()
    {
        Debug.Log("OnClickClose 2");
        MonoSingleton<UIManager>.Instance.TurnOffCurrentPopup();
    }    
}
