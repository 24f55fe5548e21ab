/*
 * Shows the end-of-game coin breakdown and pays it out. Other code sets the static bird, distance
 * and reward totals before enabling. OnEnable adds a ratio-based bonus to rewardCoin and fills the
 * texts. Getting, or closing, pays rewardCoin and continues the result flow. The ad path continues
 * the flow after the ad but spawns no coins in this class.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


//-------------------
//PopupGameReward
//-------------------
public class PopupGameReward : Popup 
{
	/// <summary>
	/// Must be set fresh before each enable, because OnEnable adds the bonus into this value.
	/// </summary>
	public static int rewardCoin = 0;

	public static int birdCoin = 0;
	public static int distanceCoin = 0;

	public Text bonusCoinText;

	public Text addCoinText;
	public Text birdCoinText;
	public Text distanceCoinText;

	public override void OnEnable()
	{
        base.OnEnable();

		// With no reward, the texts keep whatever they showed before.
		if(rewardCoin <= 0)
			return;

		// For example, a reward of 100 at a ratio of 0.15 adds 15, for a shown and paid total of
		// 115.
		int addCoin = Mathf.RoundToInt(rewardCoin * SpecDataManager.GetCoinAddRatio());

		birdCoinText.text 		= birdCoin == 0 					? "0" : GameUtils.GetThousandCommaText(birdCoin);
		distanceCoinText.text 	= distanceCoin == 0					? "0" : GameUtils.GetThousandCommaText(distanceCoin);
		addCoinText.text		= addCoin == 0						? "0" : GameUtils.GetThousandCommaText(addCoin);

		rewardCoin += addCoin;
		bonusCoinText.text		= rewardCoin == 0 					? "0" : GameUtils.GetThousandCommaText(rewardCoin);
	}

	/// <summary>
	/// This is the normal payout path, and OnClickClose also ends here.
	/// </summary>
	public void OnClickGet()
	{
		Debug.Log("OnClickGet");
		MonoSingleton<EffectManager>.Instance.SpawnAllCoinEffs(rewardCoin, false);
		MonoSingleton<AdManager>.Instance.CheckAndShowInterstitialAd();
		MonoSingleton<AppEventManager>.Instance.SendAppEventGameEnded(rewardCoin, false);
		MonoSingleton<GamePlayManager>.Instance.ContinueResultFlow3();

		MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel((int)AppEventManager.InitialLaunchFunnelEvent.Result_Press_NO, AppEventManager.InitialLaunchFunnelParameter.Null, 0);

		base.OnClickClose();
	}

	public void OnClickAd()
	{
		Debug.Log("OnClickAd");

		MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel((int)AppEventManager.InitialLaunchFunnelEvent.Result_Press_Yes, AppEventManager.InitialLaunchFunnelParameter.Null, 0);

		MonoSingleton<AdManager>.Instance.ShowRewardAVIAd(AdRewardType.GameDoubleCoin, DoAfterAd);
	}

	/// <summary>
	/// Ad completion callback: it continues the flow and closes, without spawning reward coins
	/// itself.
	/// </summary>
	void DoAfterAd()
	{
		MonoSingleton<GamePlayManager>.Instance.ContinueResultFlow3();
		base.OnClickClose();
	}

	/// <summary>
	/// Closing without the ad pays the normal reward through OnClickGet, which also closes the
	/// popup and continues the flow.
	/// </summary>
	public override void OnClickClose()
	{
		Debug.Log("OnClickClose 1");
		//////////////////////////////////////////////////////////////
		// 광고버튼을 누르지 않고 닫히는 경우 nomal reward process //
		//////////////////////////////////////////////////////////////
		OnClickGet();
	}
}
