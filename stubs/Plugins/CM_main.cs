// Stand-in for the CM_main cross-promotion service (plug-in not in the repo): callAppInfo marks the promotion loaded with placeholders.
using UnityEngine;

public class CM_main : MonoBehaviour
{
    public static CM_main instance;
    public bool isCrossPromotionSuceess;
    public Texture2D CM_SmallIcon;
    public Texture2D CM_LageBanner;
    public string TargetAppUrl;

    void Awake()
    {
        instance = this;
    }

    public void callAppInfo(string company, string group, string market)
    {
        CM_SmallIcon = new Texture2D(1, 1);
        CM_LageBanner = new Texture2D(1, 1);
        switch (market)
        {
            case "ios": TargetAppUrl = "itms-apps://itunes.apple.com/app/id000000000"; break;
            case "amazon": TargetAppUrl = "amzn://apps/android?p=com.example.promo"; break;
            case "onestore": TargetAppUrl = "onestore://common/product/0000000000"; break;
            default: TargetAppUrl = "market://details?id=com.example.promo"; break;
        }
        isCrossPromotionSuceess = true;
    }
}
