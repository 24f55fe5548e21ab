using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrades slot 0, since the private zerobasedIndex is never assigned. A Coin or AdDisconnected
/// pay type with enough coins upgrades and refreshes the buttons. Otherwise slot 0 is stored and a
/// rewarded upgrade ad is shown. Its click plays the wow voice.
/// </summary>
public class ScaleButton : ButtonBase
{
	private int zerobasedIndex;

	public Text levelText;

	public Text priceText;

	public override void PlayClickSound()
	{
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.vox_wow);
	}

	public void OnClick()
	{
		Debug.Log("ScaleButton");
		if (UIManager.currentUpgradePayType[zerobasedIndex] == UpgradePayType.Coin || UIManager.currentUpgradePayType[zerobasedIndex] == UpgradePayType.AdDisconnected)
		{
			if (SpecDataManager.CheckCoinBalance(zerobasedIndex))
			{
				SpecDataManager.Upgrade(zerobasedIndex);
				MonoSingleton<UIManager>.Instance.RefreshUpgradeButtons();
			}
		}
		else
		{
			AdManager.tempZeroBasedUpgradeIndex = zerobasedIndex;
			MonoSingleton<AdManager>.Instance.ShowRewardAVIAd(AdRewardType.Upgrade, null);
		}
	}
}
