/*
 * Drives the game's screen UI as a scene singleton: it switches between lobby, game and result
 * panel sets, shows pooled popups, and draws the upgrade buttons, caught-bird results and notices,
 * booster gauge and aiming arrow. TurnOnPanel records the static panel state, hides everything,
 * then runs the matching Init method; LateUpdate reads that state to swap ad-paid upgrade buttons
 * as ad availability and network reachability change. The upgrade buttons keep static previous and
 * current pay types per slot, so SetButtonStatus redraws a slot only when its type changes. After
 * a round, CountCatchedBirds fills per-kind counts, which CountNoticeBird and
 * processInstantiateBirdResults then read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIManager : MonoSingleton<UIManager>
{
	/// <summary>
	/// Static, so LateUpdate and the reward popup check see the panel most recently chosen by
	/// TurnOnPanel.
	/// </summary>
	public static PanelState currentPanelState = PanelState.Lobby;

	public GameObject buttonBoosterOff;
	public GameObject buttonBoosterStep1;
	public GameObject buttonBoosterStep3;

	public GameObject textBoosterStep1Obj;
	public GameObject textBoosterStep2Obj;
	public GameObject textBoosterStep3Obj;
	public GameObject uiBoosterGageObj;

	public Image uiBoosterGageProgressBar;
	public Text textBoosterStep1;
	public Text textBoosterStep2;
	public Text textBoosterStep3;
	public Image buttonBoosterImage;
	public Text textButtonBooster;

	public GameObject resultTextPanel;
	public GameObject resultCenterPanel;

	public GameObject gameUpCenterPanel;
	public GameObject gameRightPanel;
	public GameObject gameCenterPanel;

	public GameObject lobbyLeftPanel;
	public GameObject lobbyRightPanel;
	public GameObject lobbyCenterPanel;

	public GameObject gumPanel;
	public GameObject settingPanel;
    public GameObject tutorialPanel;
    /// <summary>
    /// Init fills popups by instantiating these prefabs in order, so a PopupType cast to int must
    /// match a prefab's position here.
    /// </summary>
    public GameObject[] popupPrefabs;
    public GameObject[] popups;
    public GameObject currentPopup;
    public Transform popupRoot;
    public GameObject popupBackground;

	public GameObject settingBackButton;
	public GameObject gumBackButton;
	public GameObject gumCoinUI;

	public GameObject[] upgradeButtonOn;
    public GameObject[] upgradeButtonOff;
    public GameObject[] upgradeCoinSetOn;
    public GameObject[] upgradeCoinSetOff;
    public GameObject[] upgradeAdSetOn;
    public GameObject[] upgradeAdSetOff;
    public Text[] levelTexts;
    public Text[] priceTexts;
    public Text[] levelOffTexts;
    public Text[] priceOffTexts;
    /// <summary>
    /// Pay type last drawn for each of the three upgrade slots; SetButtonStatus compares it with
    /// currentUpgradePayType and skips slots where they match.
    /// </summary>
    public static UpgradePayType[] beforeUpgradePayType = { UpgradePayType.None, UpgradePayType.None, UpgradePayType.None };
    public static UpgradePayType[] currentUpgradePayType = { UpgradePayType.None, UpgradePayType.None, UpgradePayType.None };

    public GameObject aimingBoard;
    public Transform aimingArrow;
    public Transform aimingArrowRoot;
    /// <summary>
    /// Boost step last drawn by updateBoosterStepText; -1 matches no step, so the first call after
    /// InitGamePanel always redraws.
    /// </summary>
    public static int previousStep = -1;
    public static bool needShakeAimingBoardWeak = false; 
    /// <summary>
    /// Board position captured in Init; updateShakeAimingArrow jitters around it so the offsets
    /// never add up.
    /// </summary>
    private Vector3 aimingBoardAnchorPos;

    public GameObject birdResultPrefab;
    public GameObject birdNotice;
    /// <summary>
    /// One counter per bird kind, indexed by birdIndex - 1 and refilled by CountCatchedBirds.
    /// </summary>
    public int[] catchedBirdCounts;
    public Transform birdResultRoot;
    public GameObject birdNoticePrefab;
    public Transform birdNoticeIconRoot;
    public IconNew refreshNewGumIcon;
    public GameObject tutorialBoost;
   
    public List<GameObject> birdResultsList = new List<GameObject>();
    public List<GameObject> birdNoticeList = new List<GameObject>();
    /// <summary>
    /// Bird kinds waiting to get a notice icon, capped at three by CountNoticeBird and emptied by
    /// InstantiateNoticeBird.
    /// </summary>
    List<int> noticeBirdIndexList = new List<int>();

	public RawImage ImageDorteriaCrossPromotionButtonIcon;

	/// <summary>
	/// Aiming arrow fill colors, blended green to blue to red as fire power rises.
	/// </summary>
	Color colorGreen = new Color32(0, 189, 71, 255);
	Color colorBlue = new Color32(17, 124, 202, 255);
	Color colorRed = new Color32(255, 52, 81, 255);

	/// <summary>
	/// Outline and shadow colors paired with the fill colors above and blended with the same ratio.
	/// </summary>
	Color outlineColorGreen = new Color32(229, 255, 137, 255);
	Color outlineColorBlue = new Color32(144, 255, 204, 255);
	Color outlineColorRed = new Color32(249, 255, 107, 255);

    public override void Init()
    {
        // Read before any shaking so the anchor is the board's resting position.
        aimingBoardAnchorPos = aimingBoard.transform.position;
        popups = new GameObject[7];
        for (int i = 0; i < popupPrefabs.Length; i++)
        {
            // Each popup is created once and reused; TurnOnPopup and TurnOffAllPanel only toggle
            // it, and SetAsLastSibling keeps later prefabs drawn over earlier ones.
            popups[i] = Instantiate(popupPrefabs[i]);
            popups[i].transform.SetParent(popupRoot);
            popups[i].transform.localPosition = Vector3.zero;
            popups[i].transform.localScale = Vector3.one;
            popups[i].transform.SetAsLastSibling();
        }
    }

	public void RefreshCrossPromotionIcon()
	{
		// The icon appears only when the promotion call succeeded and a small icon texture exists;
		// otherwise it is hidden, and nothing happens if no image is assigned.
		if (CM_main.instance.isCrossPromotionSuceess && CM_main.instance.CM_SmallIcon) {
			if(ImageDorteriaCrossPromotionButtonIcon) {
				ImageDorteriaCrossPromotionButtonIcon.gameObject.SetActive (true);
				ImageDorteriaCrossPromotionButtonIcon.texture = CM_main.instance.CM_SmallIcon;
			}
		}
		else if(ImageDorteriaCrossPromotionButtonIcon) {
			ImageDorteriaCrossPromotionButtonIcon.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Offers the reward popup only outside ad playback, only in the lobby or result screen, and
	/// only when the coin-bonus gap is strictly above the header minimum and there is a positive
	/// reward.
	/// </summary>
	public void CheckAndShowRewardPopup() {
		if (AdManager.isRewardAdShowing || AdManager.isInterstitialAdShowing) {
			return;
		}
		if (currentPanelState == PanelState.Lobby || currentPanelState == PanelState.Result) {
			int gapTime = TimeManager.Instance.GetGapTimeSec (TimeType.CoinBonus);
			Debug.Log ("====== CheckAndShowAdPopup / gapTime / " + gapTime + " // " + DataManager.Instance.DBDatas.header.MinTimeCoinEarnAway);
            int rewardCoin = SpecDataManager.GetRewardCoin();
			if (gapTime > DataManager.Instance.DBDatas.header.MinTimeCoinEarnAway && rewardCoin > 0) {
				StartCoroutine (delayedTurnOnPopup ());
			}
		}
	}
    /// <summary>
    /// Waits for the end of the frame before opening the reward popup.
    /// </summary>
    public IEnumerator delayedTurnOnPopup() {
        yield return new WaitForEndOfFrame();
        TurnOnPopup(PopupType.Reward);
    }

    public void CheckAndTurnOnRatingPopup()
    {
        StartCoroutine(delayedCheckAndTurnOnRatingPopup());
    }
    public IEnumerator delayedCheckAndTurnOnRatingPopup()
    {
        yield return new WaitForSeconds(0.5f);
        // Once RATING_SHOWN is stored as true the popup never opens; until then it opens when
        // totalPlayCount % 15 is 14, so on plays 14, 29, 44 and so on.
        if (ObscuredPrefs.GetBool("RATING_SHOWN", false) == false)
        {
            if ((GameDataManager.totalPlayCount % 15) == 14)
            {
                UIManager.Instance.TurnOnPopup(PopupType.Rating);
            }
        }
    }
    public void TurnOnInfoPopup()
    {
        StartCoroutine(delayedTurnOnInfoPopup());
    }
    public IEnumerator delayedTurnOnInfoPopup()
    {
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.TurnOnPopup(PopupType.Info);
    }

	/// <summary>
	/// Reward and Gdpr popups stay at unit scale; every other type is scaled by
	/// GameUtils.GetScaleRatio. Only the last opened popup is remembered as currentPopup.
	/// </summary>
	public void TurnOnPopup(PopupType type)
	{
        popups[(int)type].SetActive(true);
        if (type == PopupType.Reward || type == PopupType.Gdpr) {
            popups[(int)type].transform.localScale = Vector3.one;
        }
        else {
            float ratio = GameUtils.GetScaleRatio ();
            popups[(int)type].transform.localScale = new Vector2 (ratio, ratio);
        }
        popupBackground.SetActive(true);
        currentPopup = popups[(int)type];
	}

    public void TurnOffCurrentPopup()
    {
        // The shared background is hidden even when no popup was ever opened; currentPopup keeps
        // its reference after hiding.
        if (currentPopup != null)
        {
            currentPopup.SetActive(false);
        }
        popupBackground.SetActive(false);
    }

    public void RefreshGumIcon()
    {
        refreshNewGumIcon.Refresh();
    }

    public void RefreshUpgradeButtons()
    {
        // An upgradeAdIndex of -1 means no slot is ad-paid; after four or more plays since the
        // last ad, the slot with the highest price is chosen. With prices 100, 250, 250 the strict
        // comparison keeps the first maximum, so slot 1 becomes the ad slot; if no price is above
        // zero, slot 0 is chosen.
        if ((GameDataManager.upgradeAdIndex == -1) && (GameDataManager.playCountAfterAd >= 4))
        {
            int upgradeMaxPrice = 0;
            int maxIndex = 0;
            for (int i = 0; i < 3; i++)
            {
                int price = SpecDataManager.GetUpgradePrice(i);
                if (price > upgradeMaxPrice)
                {
                    upgradeMaxPrice = price;
                    maxIndex = i;
                }
            }
            GameDataManager.upgradeAdIndex = maxIndex;
        }
        for (int i = 0; i < 3; i++)
        {
            // Clearing the previous type forces SetButtonStatus to redraw every slot, even ones
            // whose type did not change.
            beforeUpgradePayType[i] = UpgradePayType.None;
            if (i == GameDataManager.upgradeAdIndex)
            {
                currentUpgradePayType[i] = UpgradePayType.Ad;
            }
            else
            {
                currentUpgradePayType[i] = UpgradePayType.Coin;
            }
            SetButtonStatus(i);
        }
    }
    void SetButtonStatus(int i)
    {
        if (beforeUpgradePayType[i] == currentUpgradePayType[i])
        {
            return;
        }
        beforeUpgradePayType[i] = currentUpgradePayType[i];
        // Price and level are read only after the early return, so an unchanged slot costs no
        // lookups.
        int upgradePrice = SpecDataManager.GetUpgradePrice(i);
        int upgradeLevel = GameDataManager.upgradeLevels[i];
        Debug.Log("!!! / " + i + " // " + currentUpgradePayType[i]);
        // An ad slot is always shown as active with its ad set, whatever the coin balance.
        if (currentUpgradePayType[i] == UpgradePayType.Ad)
        {
            upgradeButtonOn[i].SetActive(true);
            upgradeButtonOff[i].SetActive(false);
            upgradeAdSetOn[i].SetActive(true);
            upgradeCoinSetOn[i].SetActive(false);
            levelTexts[i].text = "LV " + upgradeLevel;
        }
        else if (currentUpgradePayType[i] == UpgradePayType.Coin || currentUpgradePayType[i] == UpgradePayType.AdDisconnected)
        {
            // Coin and AdDisconnected slots are drawn the same way: active with a price when coins
            // cover it, otherwise in the off state with level and price on the off texts.
            if (upgradePrice <= GameDataManager.coin)
            {
                upgradeButtonOn[i].SetActive(true);
                upgradeButtonOff[i].SetActive(false);
                upgradeAdSetOn[i].SetActive(false);
                upgradeCoinSetOn[i].SetActive(true);
                levelTexts[i].text = "LV " + upgradeLevel;
                priceTexts[i].text = upgradePrice.ToString();
            }
            else
            {
                upgradeButtonOn[i].SetActive(false);
                upgradeButtonOff[i].SetActive(true);
                upgradeAdSetOff[i].SetActive(false);
                upgradeCoinSetOff[i].SetActive(true);
                levelOffTexts[i].text = "LV " + upgradeLevel;
                priceOffTexts[i].text = upgradePrice.ToString();
            }
        }
    }
    void LateUpdate()
    {
        // Ad slots fall back to AdDisconnected whenever the screen is not the lobby, an ad is not
        // available or the network is unreachable, and switch back to Ad once all three hold
        // again; only changed slots are redrawn.
        if (currentPanelState == PanelState.Lobby && AdManager.Instance.IsEnableFullAVIAd() == true && Application.internetReachability != NetworkReachability.NotReachable)
        {
            for (int i = 0; i < 3; i++)
            {
                if (currentUpgradePayType[i] == UpgradePayType.AdDisconnected)
                {
                    currentUpgradePayType[i] = UpgradePayType.Ad;
                    SetButtonStatus(i);
                }
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                if (currentUpgradePayType[i] == UpgradePayType.Ad)
                {
                    currentUpgradePayType[i] = UpgradePayType.AdDisconnected;
                    SetButtonStatus(i);
                }
            }
        }
    }

    public int CountCatchedBirds()
    {
        // Tallies the birds in GamePlayManager's detached list by kind and returns the total, also
        // storing it in GameDataManager.debugCatchedBirdCount.
        int sum = 0;
        // clear birds
        for (int i = 0; i < catchedBirdCounts.Length; i++)
        {
            catchedBirdCounts[i] = 0;
        }
        for (int i = 0; i < GamePlayManager.Instance.detachedBirdList.Count; i++)
        {
            int birdIndex = GamePlayManager.Instance.detachedBirdList[i].GetComponent<Bird>().birdIndex;
            // birdIndex starts at 1, so bird 1 counts in slot 0; birdIndex 0 would give -1 and
            // throw on the array access.
            int arrayIndex = birdIndex - 1;
            catchedBirdCounts[arrayIndex]++;
            sum++;
        }
        GameDataManager.debugCatchedBirdCount = sum;
        return sum;
    }
    public int CountNoticeBird()
    {
        for (int i = 0; i < catchedBirdCounts.Length; i++)
        {
            // A kind is queued only if it was caught this round and never noticed before; it is
            // marked as noticed when queued, so each kind is announced once.
            if ((GameDataManager.checkBirdNoticed[i] == 0) && (catchedBirdCounts[i] != 0))
            {
                // Kinds left out by the cap of three stay unmarked and can still be queued after a
                // later round.
                if (noticeBirdIndexList.Count < 3)
                {
                    noticeBirdIndexList.Add(i);
                    GameDataManager.checkBirdNoticed[i] = 1;
                }
            }
        }
        return noticeBirdIndexList.Count;
    }
    /// <summary>
    /// Turns each queued kind into a scaled notice icon under birdNoticeIconRoot and then empties
    /// the queue, so CountNoticeBird must run first.
    /// </summary>
    public void InstantiateNoticeBird()
    {
        for (int i = 0; i < noticeBirdIndexList.Count; i++)
        {
            GameObject noticeBirdObj = Instantiate(birdNoticePrefab);
            noticeBirdObj.transform.SetParent(birdNoticeIconRoot);
            float scale = GameUtils.GetScaleValueForNoticeBird(noticeBirdIndexList[i]);
            noticeBirdObj.transform.localScale = new Vector3(scale, scale, scale);
            noticeBirdObj.GetComponent<NoticeIcon>().SetNoticeIcon(noticeBirdIndexList[i]);
            birdNoticeList.Add(noticeBirdObj);
        }
        noticeBirdIndexList.Clear();
    }
    /// <summary>
    /// Destroys every notice icon created by InstantiateNoticeBird and empties the list.
    /// </summary>
    public void DestroyBirdNotices()
    {
        for (int i = 0; i < birdNoticeList.Count; i++)
        {
            Destroy(birdNoticeList[i]);
        }
        birdNoticeList.Clear();
    }
    /// <summary>
    /// Coroutine that reveals the round's earnings. It starts with the distance coin, truncated to
    /// int, so distance 120.7 with 2 coins per distance gives 241. It then adds one randomly placed
    /// result object per caught kind, half a second apart, and sets the total reward only at the
    /// end.
    /// </summary>
    public IEnumerator processInstantiateBirdResults()
    {
        yield return new WaitForSeconds(0.1f);
		int earnedCoin = 0;
        int catchedSortCount = 0;
        earnedCoin += (int)(GameDataManager.distance * DataManager.Instance.DBDatas.header.ConstantCoinPerDistance);
		PopupGameReward.distanceCoin = earnedCoin;
		PopupGameReward.birdCoin = 0;
        
        for (int i = 0; i < catchedBirdCounts.Length; i++)
        {
            if (catchedBirdCounts[i] != 0)
            {
                GameObject birdResultObj = Instantiate(birdResultPrefab);
                // Random offsets from birdResultRoot, x from -300 to 300 and y from -200 to 100.
                float ranX = Random.Range(-300f, 300f);
                float ranY = Random.Range(-200f, 100f);
                birdResultObj.transform.SetParent(birdResultRoot);
                birdResultObj.transform.localPosition = new Vector3(ranX, ranY);
                birdResultObj.transform.localScale = Vector3.one;
                int eachEarnedCoin = SpecDataManager.GetBirdEarnCoin(i, catchedBirdCounts[i]);
                earnedCoin += eachEarnedCoin;
				// birdCoin builds up kind by kind, so it is partial while the coroutine runs;
				// rewardCoin is set only at the end.
				PopupGameReward.birdCoin += eachEarnedCoin;
                birdResultObj.GetComponent<BirdResult>().SetBirdResult(i, catchedBirdCounts[i], eachEarnedCoin);
                catchedSortCount++;
                birdResultsList.Add(birdResultObj);
                SoundManager.Instance.PlaySound(SoundType.sfx_point);
                yield return new WaitForSeconds(0.5f);
            }
        }
        yield return new WaitForSeconds(0.1f);
		PopupGameReward.rewardCoin = earnedCoin;
        // Redraws the upgrade buttons so their on and off states follow the coins just earned.
        RefreshUpgradeButtons();
    }
    /// <summary>
    /// Destroys every result object created by processInstantiateBirdResults and empties the list.
    /// </summary>
    public void DestroyBirdResults()
    {
        for (int i = 0; i < birdResultsList.Count; i++)
        {
            Destroy(birdResultsList[i]);
        }
        birdResultsList.Clear();
    }

	/// <summary>
	/// Hides every panel, every pooled popup, the popup background and the setting and gum extras.
	/// </summary>
	private void TurnOffAllPanel()
	{
		resultTextPanel.SetActive (false);
		resultCenterPanel.SetActive (false);

		gameUpCenterPanel.SetActive (false);
		gameRightPanel.SetActive (false);
		gameCenterPanel.SetActive (false);

		lobbyLeftPanel.SetActive (false);
		lobbyRightPanel.SetActive (false);
		lobbyCenterPanel.SetActive (false);

		gumPanel.SetActive (false);
		settingPanel.SetActive (false);
        tutorialPanel.SetActive(false);
        
        for (int i = 0; i < popups.Length; i++)
        {
            popups[i].SetActive(false);
        }
        popupBackground.SetActive(false);

		settingBackButton.SetActive (false);
		gumBackButton.SetActive (false);
		gumCoinUI.SetActive (false);
	}

	public void TurnOnPanel(PanelState panelState)
	{
		// The state is stored before the panels change, so LateUpdate reacts to the new screen
		// from its next run.
		currentPanelState = panelState;
		TurnOffAllPanel ();

		switch (panelState) {
		// The lobby also shows the game's right panel and the result text panel alongside its own
		// three panels.
		case PanelState.Lobby:
			lobbyLeftPanel.SetActive (true);
			lobbyRightPanel.SetActive (true);
			lobbyCenterPanel.SetActive (true);
			gameRightPanel.SetActive (true);
            resultTextPanel.SetActive(true);
            InitLobbyPanel ();
			break;
		case PanelState.Result:
			resultTextPanel.SetActive (true);
			resultCenterPanel.SetActive (true);
            InitResultPanel ();
			break;
		case PanelState.Game:
            gameUpCenterPanel.SetActive (true);
			gameRightPanel.SetActive (true);
			gameCenterPanel.SetActive (true);
            InitGamePanel ();
			break;
		}
	}

    /// <summary>
    /// Setting and gum panels open over the current panel set without changing currentPanelState.
    /// </summary>
    public void TurnOnSettingPanel()
    {
        settingPanel.SetActive(true);
        InitSettingPanel();
    }

    public void TurnOffSettingPanel()
    {
        settingPanel.SetActive(false);
        settingBackButton.SetActive(false);
    }

    public void InitSettingPanel()
    {
        settingPanel.GetComponent<SettingPanel>().Init();
        settingBackButton.SetActive(true);
    }

    public void TurnOnGumPanel()
    {
        gumPanel.SetActive(true);
        InitGumPanel();
    }

    public void TurnOffGumPanel()
    {
        gumPanel.SetActive(false);
        gumBackButton.SetActive(false);
        gumCoinUI.SetActive(false);
    }

    public void InitGumPanel()
    {
        gumPanel.GetComponent<GumPanel>().Init();
        gumBackButton.SetActive(true);
        gumCoinUI.SetActive(true);
    }

    /// <summary>
    /// Saves user info, requests promotion app info, and then refreshes the promotion icon and the
    /// upgrade buttons.
    /// </summary>
    public void InitLobbyPanel()
    {
		LocalDataManager.Save_USER_INFO ();
        
		CM_main.instance.callAppInfo ("SG", "all", GameUtils.GetStoreMarket ());

        RefreshCrossPromotionIcon();
        RefreshUpgradeButtons();
    }
    public void InitResultPanel()
    {
		RefreshCrossPromotionIcon();
		// Resets earned coins and hides the new-bird notice each time the result screen opens.
		GameDataManager.earnedCoin = 0;
        birdNotice.SetActive(false);
    }
	public void InitGamePanel()
	{
        tutorialBoost.SetActive(false);
        SetAimingBoard(false);
        uiBoosterGageObj.SetActive(false);
        // Resets the step so the first booster update in the new game redraws the gauge labels.
        previousStep = -1;
	}

    public void TurnOnTutorialBoost()
    {
        // A time scale of zero pauses scaled time, so WaitForSeconds coroutines stall until
        // TurnOffTutorialBoost restores it.
        Time.timeScale = 0f;
        tutorialBoost.SetActive(true);
    }
    public void TurnOffTutorialBoost()
    {
        Time.timeScale = 1f;
        tutorialBoost.SetActive(false);
    }

	public void updateBoosterGage()
	{
		uiBoosterGageProgressBar.fillAmount = GameUtils.GetBoostRatio();
		updateBoosterStepText();
	}

    /// <summary>
    /// Only steps 0, 1 and 3 have a button look; any other step leaves all three hidden.
    /// </summary>
    public void SetButtonBoosterAs(int step)
    {
        buttonBoosterOff.SetActive(false);
        buttonBoosterStep1.SetActive(false);
        buttonBoosterStep3.SetActive(false);
        switch (step)
        {
            case 0:
                buttonBoosterOff.SetActive(true);
                break;
            case 1:
                buttonBoosterStep1.SetActive(true);
                break;
            case 3:
                buttonBoosterStep3.SetActive(true);
                break;
        }
    }

	public void updateBoosterStepText()
	{
		int currentStep = GameUtils.GetBoostStep ();

        if (currentStep != previousStep)
        {
            // Every label and the button go gray first, and then only the current step is
            // highlighted in yellow at 1.2 scale.
            buttonBoosterImage.color = Color.gray;
            textButtonBooster.color = Color.gray;
            textBoosterStep1.color = Color.gray;
            textBoosterStep2.color = Color.gray;
            textBoosterStep3.color = Color.gray;

            switch (currentStep)
            {
                case 0:
                    SetButtonBoosterAs(0);
                    break;
                case 1:
                    textBoosterStep1Obj.GetComponent<Animator>().SetTrigger("play");
                    // Only step 1 turns its label object off and on again after setting the
                    // animation trigger.
                    textBoosterStep1Obj.SetActive(false);
                    textBoosterStep1Obj.SetActive(true);
                    textBoosterStep1.color = SpriteManager.Instance.BoostTextYellow;
                    SetButtonBoosterAs(1);
                    textBoosterStep1.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    break;
                case 2:
                    textBoosterStep2Obj.GetComponent<Animator>().SetTrigger("play");
                    textBoosterStep2.color = SpriteManager.Instance.BoostTextYellow;
                    // Step 2 shares the step 1 button look.
                    SetButtonBoosterAs(1);
                    textBoosterStep2.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    break;
                case 3:
                    textBoosterStep3Obj.GetComponent<Animator>().SetTrigger("play");
                    textBoosterStep3.color = SpriteManager.Instance.BoostTextYellow;
                    SetButtonBoosterAs(3);
                    textBoosterStep3.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    break;
            }

            // The boost tutorial opens once, the first time any step above zero is reached, and
            // pauses the game.
            if ((currentStep != 0) && (GameDataManager.boostTutorialShown == 0))
            {
                GameDataManager.boostTutorialShown = 1;
                UIManager.Instance.TurnOnTutorialBoost();
            }

            previousStep = currentStep;
        }
    }

    public void SetAimingBoard(bool active = true)
    {
        aimingBoard.SetActive(active);
    }

    public void updateShakeAimingArrow()
    {
        if (needShakeAimingBoardWeak == true)
        {
            Vector3 anchor = aimingBoardAnchorPos;
            // Picks a new random position within 0.0075 units of the anchor on x and y each call
            // while the flag is set, keeping the anchor's z.
            float xx = Random.Range(anchor.x - 0.0075f, anchor.x + 0.0075f);
            float yy = Random.Range(anchor.y - 0.0075f, anchor.y + 0.0075f);
            aimingBoard.transform.position = new Vector3(xx, yy, anchor.z);
        }
    }

    public void updateAimingArrowDegree(float angle)
    {
        aimingArrowRoot.localEulerAngles = new Vector3(0.0f, 0.0f, angle);
    }

    public void updateAimingArrowFirePower(float power)
    {
        // Maps power onto the fill amount between minSpeed and maxSpeed: with bounds 10 and 30,
        // power 15 fills a quarter.
        float val = (power - GamePlayManager.minSpeed) / (GamePlayManager.maxSpeed - GamePlayManager.minSpeed);
        aimingArrow.GetComponent<Image>().fillAmount = val;

        // Red stays for power outside the min to max range; inside it, the color blends green to
        // blue up to middleSpeed and blue to red above it. With min 10, middle 20 and power 15,
        // the ratio is 0.5, halfway between green and blue.
        Color selectedColor = colorRed;
        Color selectedOutlineColor = outlineColorRed;
        if (power >= GamePlayManager.minSpeed && power <= GamePlayManager.middleSpeed)
        {
            float ratio = (power - GamePlayManager.minSpeed) / (GamePlayManager.middleSpeed - GamePlayManager.minSpeed);
            selectedColor = Color.Lerp(colorGreen, colorBlue, ratio);
            selectedOutlineColor = Color.Lerp(outlineColorGreen, outlineColorBlue, ratio);
        }
        else if (power > GamePlayManager.middleSpeed && power <= GamePlayManager.maxSpeed)
        {
            float ratio = (power - GamePlayManager.middleSpeed) / (GamePlayManager.maxSpeed - GamePlayManager.middleSpeed);
            selectedColor = Color.Lerp(colorBlue, colorRed, ratio);
            selectedOutlineColor = Color.Lerp(outlineColorBlue, outlineColorRed, ratio);
        }
        aimingArrow.GetComponent<Image>().color = selectedColor;
        // Outline and shadow share one blended color so the arrow's edge follows its fill.
        aimingArrow.GetComponent<Outline>().effectColor = selectedOutlineColor;
        aimingArrow.GetComponent<Shadow>().effectColor = selectedOutlineColor;
    }
}
