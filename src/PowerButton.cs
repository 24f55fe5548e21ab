/*
 * Upgrades slot 1. With pay type Coin or AdDisconnected and a passing balance check, it upgrades
 * and refreshes the upgrade buttons. Otherwise it stores slot 1 for AdManager and shows a rewarded
 * upgrade ad. Its click plays the swagg voice.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerButton : ButtonBase
{
	public Text levelText;

	public Text priceText;

	private int zerobasedIndex = 1;

	public override void PlayClickSound()
	{
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.vox_swagg);
	}

	public void OnClick()
	{
		Debug.Log("SpeedButton");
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
