/// <summary>
/// Three outcomes reported for an ad: rewarded, closed or failed.
/// </summary>
public enum AdNetworkState
{
    Rewarded, Closed, Failed
}
