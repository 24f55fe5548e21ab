/*
 * Tints the button image every frame to show whether a rewarded ad can be offered. It is white
 * when the ad manager reports the full ad enabled and the device has any network reachability, and
 * gray otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdRewardButton : MonoBehaviour
{
    public Image buttonImage;

    private void SetButtonStatus(AdButtonStatus status)
    {
        switch (status)
        {
            case AdButtonStatus.Available:
                buttonImage.color = Color.white;
                break;
            case AdButtonStatus.Unavailable:
                buttonImage.color = Color.gray;
                break;
        }
    }

    private void LateUpdate()
    {
        if (MonoSingleton<AdManager>.Instance.IsEnableFullAVIAd() && Application.internetReachability != NetworkReachability.NotReachable)
        {
            SetButtonStatus(AdButtonStatus.Available);
        }
        else
        {
            SetButtonStatus(AdButtonStatus.Unavailable);
        }
    }
}
