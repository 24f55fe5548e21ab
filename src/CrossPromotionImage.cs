/*
 * Each time the component is enabled, it shows CM_main's large banner texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionImage : MonoBehaviour 
{

    public RawImage ImageBanner;
    void OnEnable () 
    {
        ImageBanner.texture = CM_main.instance.CM_LageBanner;
    }
}
