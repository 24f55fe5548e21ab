// Stand-in for the ironSource ads SDK's small types (SDK not in the repo): ad unit names, banner size and position, placement, error.
public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
    public const string BANNER = "banner";
}

public class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize SMART_BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition
{
    BOTTOM
}

/// <summary>
/// This stub holds no placement name, unlike the SDK's placement, which also takes one and returns
/// it from getPlacementName.
/// </summary>
public class IronSourcePlacement
{
    readonly string rewardName;
    readonly int rewardAmount;

    public IronSourcePlacement(string rewardName, int rewardAmount)
    {
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public int getRewardAmount() => rewardAmount;
    public string getRewardName() => rewardName;
}

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int code, string description)
    {
        this.code = code;
        this.description = description;
    }

    public int getCode() => code;
    public string getDescription() => description;
    public override string ToString() => code + " : " + description;
}
