/*
 * Bonus coin popup. Each enable fetches the reward amount from SpecDataManager; getting it spawns
 * the coins, starts the CoinBonus timer and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using Spine.Unity;

//----------------------------
//팝업 Reward from ObjectBubble
//----------------------------
public class PopupReward : Popup 
{
	public static int rewardCoin = 0;

	public Text bonusCoinText;

	public override void OnEnable()
	{
        base.OnEnable();

		// The amount is read on every enable, so it can change between showings.
		rewardCoin = SpecDataManager.GetRewardCoin();

		bonusCoinText.text 		= GameUtils.GetThousandCommaText(rewardCoin);
	}

	public void OnClickGet()
	{
		Debug.Log("OnClickGet");
		MonoSingleton<EffectManager>.Instance.SpawnAllCoinEffs(rewardCoin, false);
		// The timer starts on payout, not when the popup opens.
		MonoSingleton<TimeManager>.Instance.StartTimeData(TimeType.CoinBonus);
		base.OnClickClose();
	}
		
	public void OnClickAd()
	{
		Debug.Log("OnClickAd");
        // The ad callback is OnClickClose, which runs the normal payout once the ad finishes.
        MonoSingleton<AdManager>.Instance.ShowRewardAVIAd(AdRewardType.TimeDoubleCoin, OnClickClose);
	}

	public override void OnClickClose()
	{
		Debug.Log("OnClickClose 1");
		//////////////////////////////////////////////////////////////
		// 광고버튼을 누르지 않고 닫히는 경우 nomal reward process //
		//////////////////////////////////////////////////////////////
		OnClickGet();

		base.OnClickClose();
	}
}
