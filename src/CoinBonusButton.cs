/*
 * Upgrades slot 2. With pay type Coin or AdDisconnected and a passing balance check, it upgrades
 * and refreshes the upgrade buttons. With any other pay type it stores slot 2 in
 * AdManager.tempZeroBasedUpgradeIndex and shows a rewarded upgrade ad. Its click plays the oops
 * voice.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinBonusButton : ButtonBase
{
	public Text levelText;

	public Text priceText;

	private int zerobasedIndex = 2;

	public override void PlayClickSound()
	{
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.vox_oops);
	}

	public void OnClick()
	{
		Debug.Log("PowerButton");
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
			Debug.Log("AD PROCCESS HERE !!!");
			AdManager.tempZeroBasedUpgradeIndex = zerobasedIndex;
			MonoSingleton<AdManager>.Instance.ShowRewardAVIAd(AdRewardType.Upgrade, null);
		}
	}
}
