/*
 * Runs one round of the gum-launch game as a state machine over the static currentPlayState. Start
 * records session analytics and opens the lobby, and StartGamePlay resets the field through a
 * timed coroutine. Update turns taps into aiming and charging, and FireBullet launches the gum
 * with a physics push. DestroyFireBullet ends the flight and starts chained coroutines that place
 * flags, check the record and open the reward popup. Input only starts aiming once
 * processStartGamePlay has set isAimingReady and the power limits. The focus, pause and quit
 * callbacks save user data and decide when a new analytics session begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using PathologicalGames;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

public class GamePlayManager : MonoSingleton<GamePlayManager>
{
    /// <summary>
    /// Drives Update's input branches, updateAimingControl and the animation switch;
    /// updatePlayerAnimationByPlayState compares it with beforePlayState every frame, so an
    /// animation starts only on a change.
    /// </summary>
    public static PlayerState currentPlayState;
    public static PlayerState beforePlayState;

    public static int currentBulletGumMapIndex;
    public static int beforeBulletGumMapIndex;

    public static int currentBulletGumMapIndexHeight;
    public static int beforeBulletGumMapIndexHeight;

    /// <summary>
    /// Launch angle in degrees. It is randomised to 1–75 at round start, swept between 0 and 89
    /// while aiming, capped at 87 on firing, and forced to 45 by auto-aiming.
    /// </summary>
    public static float aimingDegree = 45f;
    public GameObject prefabBulletGum;
    public GameObject bulletGum;
    /// <summary>
    /// Used as the size of the launch push. It starts each round at the minimum power and grows
    /// toward maxSpeed while the button is held.
    /// </summary>
    public static float firePower = 1000f;

    /// <summary>
    /// Power limits read from spec data when a round starts; they bound firePower rather than a
    /// velocity.
    /// </summary>
    public static float maxSpeed;
    public static float minSpeed;

    /// <summary>
    /// Midpoint of the power range; for example, limits of 500 and 1500 give 1000.
    /// </summary>
    public static float middleSpeed;

    /// <summary>
    /// Seconds of holding after which the shot fires by itself.
    /// </summary>
    const float aimingMaxTime = 5f;

    /// <summary>
    /// Unscaled seconds the button has been held in Aiming; it is reset on each press.
    /// </summary>
    public float aimingTime;

    public Transform slowFocusPos;
    public Transform mouthPos;
    public Transform aiminingPos;
    public Transform detachedBirdsRoot;

    public SkeletonAnimation skeletonAnimationPlayer;

    public GameObject flagPrefab;
    public GameObject crownPrefab;

    public GameObject crown;
    public GameObject flagHigh;
    public GameObject flagCur;
    public Transform flagRoot;

    /// <summary>
    /// Pooled birds that DespawnDetachedBirds returns to the Game pool at the start of each round.
    /// </summary>
    public List<GameObject> detachedBirdList = new List<GameObject>();
    public List<GameObject> detachedBirdWhenBoostList = new List<GameObject>();

    public DateTime lastLoginDateTime = DateTime.Now;

    /// <summary>
    /// Either +1 or -1, giving the sweep direction of aimingDegree; it flips at each end of the
    /// range.
    /// </summary>
    int aimingDir = 1;

    /// <summary>
    /// Set at the end of Start; OnApplicationFocus ignores events until then.
    /// </summary>
    public static bool isAppLaunchCompleted;

    /// <summary>
    /// False during the start-of-round delays, so a tap cannot begin aiming before the field is
    /// reset.
    /// </summary>
    public static bool isAimingReady;
    /// <summary>
    /// Grows by scaled frame time in every Update; nothing in this class resets it.
    /// </summary>
    public static float timeAfterColiision = 0f;

    /// <summary>
    /// When set, OnApplicationQuit skips saving user info.
    /// </summary>
    public bool deletedAllbyCheat;

    /// <summary>
    /// MonoSingleton calls this when the instance is cached. It stores the current UTC time as a
    /// timestamp under WDate and limits the screen to landscape.
    /// </summary>
    public override void Init()
    {
        base.Init();
        ObscuredPrefs.SetInt("WDate", GameUtils.ConvertToTimestamp(DateTime.UtcNow));
        DisableAutoRotation();
    }

    /// <summary>
    /// Lets the device rotate only between the two landscape orientations. AutoRotation is set
    /// last, so the orientation flags above decide which turns are allowed.
    /// </summary>
    public void DisableAutoRotation()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    // Use this for initialization
    void Start ()
    {
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("com.dorteria.smash.shoot.fly.gumfly");

        // Must run before the first-install check below, because it sets IsFirstAppInstall from
        // whether a last login time was saved.
        LoadLastLoginDateTime();

        //.1  -FIRST LAUNCH EVENT
        if (MonoSingleton<GameDataManager>.Instance.IsFirstAppInstall == true)
        {
            MonoSingleton<AppEventManager>.Instance.SendAppEventPlayerSessionStart(-1, AppEventManager.SessionStartedAs.First_Launch);
        }
        else
        {
            // Picks the session-start event. With no saved end time, elapsed time is measured from
            // the last saved start, and -100 marks that neither time was saved. Nothing is sent if
            // less than sessionTimeSec has passed.
            string sessionEndString = GameDataManager.GetSessionEndDateTimeString();

            if (sessionEndString == string.Empty)
            {
                string sessionStartString = GameDataManager.GetSessionStartDateTimeString();

                if (sessionStartString == string.Empty)
                {
                    MonoSingleton<AppEventManager>.Instance.SendAppEventPlayerSessionStart(-100, AppEventManager.SessionStartedAs.Relaunched);
                }
                else if ((int)(DateTime.Now - Convert.ToDateTime(sessionStartString)).TotalSeconds >= GameDefine.sessionTimeSec)
                {
                    // Reports whole hours since the last start, truncated; for example, 3 h 40 min
                    // gives 3.
                    MonoSingleton<AppEventManager>.Instance.SendAppEventPlayerSessionStart((int)(DateTime.Now - Convert.ToDateTime(sessionStartString)).TotalHours, AppEventManager.SessionStartedAs.Relaunched);
                }
            }
            else
            {
                int elapsedSeconds = (int)(DateTime.Now - Convert.ToDateTime(sessionEndString)).TotalSeconds;

                // A negative gap means the saved end time is later than now; this is reported as
                // -101 instead of an hour count.
                if (elapsedSeconds < 0)
                {
                    MonoSingleton<AppEventManager>.Instance.SendAppEventPlayerSessionStart(-101, AppEventManager.SessionStartedAs.Relaunched);
                }
                else if (elapsedSeconds >= GameDefine.sessionTimeSec)
                {
                    MonoSingleton<AppEventManager>.Instance.SendAppEventPlayerSessionStart((int)(DateTime.Now - Convert.ToDateTime(sessionEndString)).TotalHours, AppEventManager.SessionStartedAs.Relaunched);
                }
            }
        }

        // Stamps the start of this session so the next launch can measure from it.
        GameDataManager.SetSessionStartDateTimeString();

        //.1 - INITIAL LAUNCH FUNNEL
        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(0, AppEventManager.InitialLaunchFunnelParameter.Null, 0);

        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(1, AppEventManager.InitialLaunchFunnelParameter.Null, 0);

        // Turns off all Unity logging from here on, so later Debug.Log calls print nothing.
        Debug.unityLogger.logEnabled = false;

        LocalDataManager.Init_USER_INFO();

        MonoSingleton<BgmManager>.Instance.RefreshBgmVolume();

        // Resets the gum activation flags to six zero entries on each launch.
        GameDataManager.gumActiveArr = new int[6];
        
        MonoSingleton<UIManager>.Instance.TurnOnPanel(PanelState.Lobby);

        skeletonAnimationPlayer.AnimationState.SetAnimation(0, "idle", true);
        skeletonAnimationPlayer.skeleton.SetSkin(GameUtils.GetCurrentGumSkinName());

        // Set last, so focus callbacks during startup do nothing.
        isAppLaunchCompleted = true;
        MonoSingleton<EffectManager>.Instance.DespawnAllOmgEff();
    }

    /// <summary>
    /// Shows the GDPR popup until it is recorded as shown, but only when DataManager's header
    /// enables it; otherwise it goes straight to the reward check.
    /// </summary>
    public void CheckPopupWhenFirstAppLaunch()
    {
        if(ObscuredPrefs.GetBool("GDPR_SHOWN", false) == false && MonoSingleton<DataManager>.Instance.DBDatas.header.EnableGdprNotice == 1)
        {
            MonoSingleton<UIManager>.Instance.TurnOnPopup(PopupType.Gdpr);
        }
        else
        {
            MonoSingleton<UIManager>.Instance.CheckAndShowRewardPopup();
        }
    }

    /// <summary>
    /// Counts the play and reports the game-started events, then hands off to processStartGamePlay
    /// for the timed reset.
    /// </summary>
    public void StartGamePlay()
    {
        AppEventManager.m_TempBox.sessionGamePlayCount += 1;

		GameDataManager.totalPlayCount += 1;

        AppEventManager.m_TempBox.countBoostUsed = 0;

        // Step 2 is sent only until it is recorded. After that, step 9 is sent instead, and only
        // for a first install in its first session.
        int tempStep = 2;
        if (MonoSingleton<AppEventManager>.Instance.CheckContainInitialFunnelStep(tempStep))
            SendGameStartedInitialFunnel();
        else
            MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(tempStep, AppEventManager.InitialLaunchFunnelParameter.Null, 0);

        MonoSingleton<AppEventManager>.Instance.SendAppEventGameStarted();

        StartCoroutine(processStartGamePlay());
    }

    /// <summary>
    /// A missing LastLoginDateTime key means this is a first install. In either case the current
    /// local time is saved as a string for the next launch, and PlayerPrefs.Save writes it at once.
    /// </summary>
    public void LoadLastLoginDateTime()
    {
        string dateTimeString = PlayerPrefs.GetString("LastLoginDateTime", string.Empty);


        if (dateTimeString == string.Empty)
        {
            MonoSingleton<GameDataManager>.Instance.IsFirstAppInstall = true;
            lastLoginDateTime = DateTime.Now;
        }
        else
        {
            MonoSingleton<GameDataManager>.Instance.IsFirstAppInstall = false;
            lastLoginDateTime = Convert.ToDateTime(dateTimeString);
        }

		PlayerPrefs.SetString("LastLoginDateTime", DateTime.Now.ToString());

        PlayerPrefs.Save();
    }


    /// <summary>
    /// Resets one round: power limits, state, UI, managers, flags, bullet and birds. After a total
    /// of 0.9 seconds it allows input to start aiming.
    /// </summary>
    IEnumerator processStartGamePlay()
    {
        isAimingReady = false;
        MonoSingleton<BgmManager>.Instance.StopBgm();

        MonoSingleton<EffectManager>.Instance.DespawnAllOmgEff();

        maxSpeed = SpecDataManager.GetMaxPower();
        minSpeed = SpecDataManager.GetMinPower();
        middleSpeed = minSpeed + (maxSpeed - minSpeed) * 0.5f;
        firePower = SpecDataManager.GetMinPower();
        // Entering ChewingGum makes the next Update play Gum_start and then Gum_loop.
        currentPlayState = PlayerState.ChewingGum;

        MonoSingleton<UIManager>.Instance.TurnOnPanel(PanelState.Game);

        MonoSingleton<GamePlayManager>.Instance.skeletonAnimationPlayer.skeleton.SetSkin(GameUtils.GetCurrentGumSkinName());

        yield return new WaitForSeconds(0.5f);

        //.튜토리얼 표시
        MonoSingleton<UIManager>.Instance.tutorialPanel.SetActive(true);
     
        MonoSingleton<UIManager>.Instance.SetAimingBoard(true);
        MonoSingleton<UIManager>.Instance.uiBoosterGageObj.SetActive(false);

        MonoSingleton<BackgroundManager>.Instance.StartGamePlay();
		MonoSingleton<CameraManager>.Instance.StartGamePlay();
        MonoSingleton<EffectManager>.Instance.StartGamePlay();

        GameDataManager.distance = 0f;
        // The old flags are destroyed before the record flag is rebuilt, so only one of each
        // exists.
        DestroyFlags();
        InstantiateFlagHighAndCrown();
        DestroyFireBullet();

        DespawnDetachedBirds();

        // A random starting angle is shown on the aiming bar until the player presses.
        aimingDegree = UnityEngine.Random.Range(1f, 75f);

        GameDataManager.playCountAfterAd += 1;
        GameDataManager.playCountAfterInterstitialAd += 1;

        GameDataManager.isAfterGameReward = false;

        yield return new WaitForSeconds(0.4f);
        // Only from this point does a tap in ChewingGum switch to Aiming.
        isAimingReady = true;


        MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.sfx_gulp);
    }

    /// <summary>
    /// Moves the crown onto the new flight's flag with the same offset and scale it had on the
    /// record flag. Turning it off and on again runs its OnDisable and OnEnable callbacks.
    /// </summary>
    public void MoveCrownToFlagCur()
    {
        if (crown != null)
        {            
            crown.transform.SetParent(flagCur.transform);
            crown.transform.localPosition = new Vector3(0.125f, 1.72f, 0f);
            crown.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            crown.SetActive(false);
            crown.SetActive(true);
        }
    }

    /// <summary>
    /// Plants this flight's flag at the camera's x position, which also becomes
    /// GameDataManager.distance. Sort orders 23/24 draw it above the record flag's 21/22.
    /// </summary>
    public void InstantiateFlagCur()
    {
        GameDataManager.distance = MonoSingleton<GamePlayManager>.Instance.GetFlyDistance();

        GameObject flag = Instantiate(flagPrefab);
        flag.transform.SetParent(flagRoot);
        flag.transform.localPosition = new Vector3(GameDataManager.distance, 0f);
        flag.transform.localScale = Vector3.one;
        flag.GetComponent<Flag>().SetDistanceText((int)GameDataManager.distance);

        flag.GetComponent<SpriteRenderer>().sortingOrder = 23;
        flag.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingOrder = 24;

        flagCur = flag;
    }

    public void InstantiateFlagHighAndCrown()
    {
        GameObject flag = Instantiate(flagPrefab);
        flag.transform.SetParent(flagRoot);
        // When no record is above 1, the flag is placed at x = -100, behind the start.
        flag.transform.localPosition = new Vector3((GameDataManager.highDistance <= 1f) ? -100f : GameDataManager.highDistance, 0f);
        flag.transform.localScale = Vector3.one;
        flag.GetComponent<Flag>().SetDistanceText((int)GameDataManager.highDistance);
        flag.GetComponent<SpriteRenderer>().sortingOrder = 21;
        flag.GetComponentInChildren<UnityEngine.Rendering.SortingGroup>().sortingOrder = 22;

        flagHigh = flag;

        GameObject crownObj = Instantiate(crownPrefab);
        crownObj.transform.SetParent(flagHigh.transform);
        crownObj.transform.localPosition = new Vector3(0.125f, 1.72f, 0f);
        crownObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

        crown = crownObj;
    }

    /// <summary>
    /// Destroys the crown, record flag and current flag if present and nulls each reference, so
    /// later null checks see them as gone.
    /// </summary>
    public void DestroyFlags()
    {
        if (crown != null)
        {
            Destroy(crown);
            crown = null;
        }

        if(flagHigh != null)
        {
            Destroy(flagHigh);
            flagHigh = null;
        }

        if (flagCur != null)
        {
            Destroy(flagCur);
            flagCur = null;
        }
    }

    /// <summary>
    /// Returns every detached bird to the Game pool, then empties the list so no bird is despawned
    /// twice.
    /// </summary>
    public void DespawnDetachedBirds()
    {
        for(int i =0; i< detachedBirdList.Count; i++)
        {
            var tempTransform = detachedBirdList[i].transform;
            PoolManager.Pools["Game"].Despawn(tempTransform);
        }
        
        detachedBirdList.Clear();
    }

    /// <summary>
    /// Refreshes the UI each frame according to state. ChewingGum shows the unchanging random
    /// angle, Aiming also sweeps it, and Fly updates the booster gauge; other states update
    /// nothing.
    /// </summary>
    void updateAimingControl()
    {
        if (currentPlayState == PlayerState.ChewingGum)
        {
            updateAimingBar();
        }
        else if (currentPlayState == PlayerState.Aiming)
        {
            updateAimingAngle();
            updateAimingBar();
        }
        else if (currentPlayState == PlayerState.Fly)
        {
            updateBoostProgressBar();
        }
    }

    /// <summary>
    /// Sweeps the angle at 250 degrees per second, bouncing off 0 and 89. For example, at 88 and
    /// rising with a 0.016 s frame it reaches 92, is clamped to 89 and turns downward.
    /// </summary>
    void updateAimingAngle()
    {
        float speed = 250f;
        aimingDegree += aimingDir * speed * Time.deltaTime;

        if (aimingDegree > 89f)
        {
            aimingDegree = 89f;
            aimingDir = -aimingDir;
        }

        if (aimingDegree < 0f)
        {
            aimingDegree = 0f;
            aimingDir = -aimingDir;
        }
    }

    void updateAimingBar()
    {
        MonoSingleton<UIManager>.Instance.updateAimingArrowDegree(aimingDegree);
        MonoSingleton<UIManager>.Instance.updateAimingArrowFirePower(firePower);
        MonoSingleton<UIManager>.Instance.updateShakeAimingArrow();
    }

    void updateBoostProgressBar()
    {
        MonoSingleton<UIManager>.Instance.updateBoosterGage();
    }

    /// <summary>
    /// Leaves Aiming at once by switching to FireSlow, so Update stops reading input. It then
    /// resets the boost bird count and starts the timed launch.
    /// </summary>
    public void FireBullet()
    {
        UIManager.needShakeAimingBoardWeak = false;
        currentPlayState = PlayerState.FireSlow;
        MonoSingleton<UIManager>.Instance.SetAimingBoard(false);
        InitBirdCountForBoost();
        StartCoroutine(processFireBullet());
    }

    public void InitBirdCountForBoost()
    {
        GameDataManager.birdCountForBoost = 0;
    }

    IEnumerator processFireBullet()
    {
        MonoSingleton<SoundManager>.Instance.StopLoopSound();
        MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.sfx_fire);
        MonoSingleton<BgmManager>.Instance.PlayBgm2();

        // Realtime waits keep these delays the same while timeScale is lowered below.
        yield return new WaitForSecondsRealtime(0.1f);

        bool isOmg = false;

        // The angle is capped at 87 before the OMG check and the launch vector use it.
        if (aimingDegree >= 87f)
            aimingDegree = 87f;

        // A shot between 37 and 53 degrees inclusive counts as OMG and gets 1.5 times the power.
        if(aimingDegree >= 37f && aimingDegree <= 53f)
        {
            isOmg = true;
            MonoSingleton<EffectManager>.Instance.SpawnOmgEff();
        }

        // Slow motion for one real second; normal speed returns before the gum is spawned.
        Time.timeScale = 0.2f;

        yield return new WaitForSecondsRealtime(1f);

        Time.timeScale = 1f;

        // Any gum left from an earlier shot is removed, so only one gum flies.
        if (bulletGum != null)
        {
            Destroy(bulletGum);
            bulletGum = null;
        }

        bulletGum = Instantiate(prefabBulletGum);
        bulletGum.transform.position = mouthPos.position;


        bulletGum.GetComponent<BulletGum>().gumRoofEffectRoot.localScale = Vector3.zero;

        //.스킨 변경
        bulletGum.GetComponent<BulletGum>().RefreshGumSkin();
        bulletGum.GetComponent<BulletGum>().RefreshTailEff();

        // Auto-aiming overrides angle and power after the OMG check, so OMG still depends on the
        // angle the player had.
        if(GameDataManager.isAutoAiming)
        {
            aimingDegree = 45f;
            firePower = SpecDataManager.GetMaxPower();
        }

        // Unit direction from the angle, scaled below by firePower. For example, 45 degrees at
        // power 1000 gives about (707, 707), or (1061, 1061) for OMG.
        float radians = aimingDegree * Mathf.Deg2Rad;
        Vector2 degreeVector = new Vector3(Mathf.Cos(radians), Mathf.Sin(radians));

        //.appEvent
        float powerRangeRatio = firePower / SpecDataManager.GetMaxPower();
        //POWER_RANGE
        AppEventManager.PowerRange powerRange = AppEventManager.PowerRange.Full;
        if (powerRangeRatio >= 1f)
        {
            powerRange = AppEventManager.PowerRange.Full;
        }
        else if(powerRangeRatio >= 0.8f)
        {
            powerRange = AppEventManager.PowerRange.High;
        }
        else if (powerRangeRatio >= 0.5f)
        {
            powerRange = AppEventManager.PowerRange.Medium;
        }
        else
        {
            powerRange = AppEventManager.PowerRange.Low;
        }
        AppEventManager.m_TempBox.powerRange = powerRange;
        //aimingDegree / ANGLE_RANGE
        AppEventManager.AngleRange angleRange = AppEventManager.AngleRange.Middle;

        // Uses the same 37–53 band as the OMG check, but with the angle after any auto-aim
        // override.
        if(aimingDegree < 37f)
        {
            angleRange = AppEventManager.AngleRange.Lower;
        }
        else if (aimingDegree > 53f)
        {
            angleRange = AppEventManager.AngleRange.Upper;
        }
        AppEventManager.m_TempBox.angleRange = angleRange;


        if (!isOmg)
        {
            degreeVector.x *= firePower;
            degreeVector.y *= firePower;
        }
        else
        {
            degreeVector.x *= (firePower*1.5f);
            degreeVector.y *= (firePower*1.5f);
            bulletGum.GetComponent<BulletGum>().effGumOmg.SetActive(true);
        }


        Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> FIRE !!!!! / " + aimingDegree + " // " +  firePower);

        float gravityScale = MonoSingleton<DataManager>.Instance.DBDatas.header.GravityScale;

        Debug.Log("**********=========> / gravityScale / " + gravityScale);

        // Gravity comes from DataManager's header data. The force is added once as a single push,
        // with a small spin.
        bulletGum.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
        bulletGum.GetComponent<Rigidbody2D>().AddForce(degreeVector);
        bulletGum.GetComponent<Rigidbody2D>().AddTorque(2f);        

        // Fly makes updateAimingControl drive the booster gauge.
        currentPlayState = PlayerState.Fly;

        MonoSingleton<EffectManager>.Instance.DespawnAllOmgEff();

        MonoSingleton<UIManager>.Instance.uiBoosterGageObj.SetActive(true);

        if (isOmg)
        {
            MonoSingleton<EffectManager>.Instance.SpawnOmgCameraEff();
            StartCoroutine(processSpawnOmgCameraEff());
        }
    }

    /// <summary>
    /// Ends the OMG camera effect after two seconds and hides the gum's OMG effect if the gum still
    /// exists.
    /// </summary>
    IEnumerator processSpawnOmgCameraEff()
    {
        yield return new WaitForSeconds(2f);

        MonoSingleton<EffectManager>.Instance.DespawnOmgCameraEff();
        if (bulletGum != null)
            bulletGum.GetComponent<BulletGum>().effGumOmg.SetActive(false);
    }

    /// <summary>
    /// Ends a flight, and does nothing if there is no gum. Otherwise it plays the destroy effect,
    /// and a blood effect if birds were caught. The birds are detached before the gum is destroyed.
    /// It then sets Destroy and starts the result flow.
    /// </summary>
    public void DestroyFireBullet()
    {
        if(bulletGum != null)
        {
            MonoSingleton<EffectManager>.Instance.ShowDestroyEffect(bulletGum.transform.position, bulletGum.transform.Find("GumRoofEffect").localScale);

            if (bulletGum.GetComponent<BulletGum>().birdList.Count > 0)
            {
                MonoSingleton<EffectManager>.Instance.SpawnBloodEff(bulletGum.transform.position);
            }

            bulletGum.GetComponent<BulletGum>().DetachBirdsFromGum(); // 묻은 새들 ! 

            Destroy(bulletGum);
            bulletGum = null;
            currentPlayState = PlayerState.Destroy;

            MonoSingleton<BgmManager>.Instance.StopBgm();
            MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.sfx_goal_2);

            // processContinueResultFlow clears this again about 0.2 seconds later.
            CameraManager.needShakeCameraStrong = true;

            MonoSingleton<GamePlayManager>.Instance.ContinueResultFlow();
        }
    }

    /// <summary>
    /// The flight distance is the main camera's x position, clamped so it is never negative.
    /// </summary>
    public float GetFlyDistance()
    {
        float tempDistance = Camera.main.transform.position.x;

        if (tempDistance < 0)
            tempDistance = 0;

        return tempDistance;
    }

    public void ContinueResultFlow()
    {
        StartCoroutine(processContinueResultFlow());
    }

    /// <summary>
    /// Result sequence: a strong shake for about 0.2 s, a further 1 s, flag placement and the
    /// record check, another 1 s, then the result panel.
    /// </summary>
    IEnumerator processContinueResultFlow()
    {
        MonoSingleton<EffectManager>.Instance.DespawnAllOmgEff();

        yield return new WaitForSeconds(0.2f);

        CameraManager.needShakeCameraStrong = false;

        yield return new WaitForSeconds(1f);

        // Also sets distance from the camera, which must happen before the record check below.
        MonoSingleton<GamePlayManager>.Instance.InstantiateFlagCur();

        //.3 취합 결과 보여줌

        bool isNewRecord = false;

        // Only a strictly longer flight is a record; an equal one is not.
        if(GameDataManager.distance > GameDataManager.highDistance)
        {
            GameDataManager.highDistance = GameDataManager.distance;
            isNewRecord = true;
            AppEventManager.m_TempBox.isHighScore = true;
        }

        if (isNewRecord)
        {
           
            MonoSingleton<BgmManager>.Instance.PlayBgm4();

            //.이동
            MoveCrownToFlagCur();
        }

        yield return new WaitForSeconds(1f);

        MonoSingleton<UIManager>.Instance.TurnOnPanel(PanelState.Result);

        float waitSec = 1f;

        // When caught birds include ones to announce, the notice is shown and the next wait
        // doubles to 2 seconds.
        if(MonoSingleton<UIManager>.Instance.CountCatchedBirds() > 0 && MonoSingleton<UIManager>.Instance.CountNoticeBird() > 0)
        {
            MonoSingleton<UIManager>.Instance.birdNotice.SetActive(true);
            MonoSingleton<UIManager>.Instance.InstantiateNoticeBird();
            waitSec = 2f;
        }

        StartCoroutine(processContinueResultFlow2(waitSec));
    }

    /// <summary>
    /// Clears the notice and waits for the bird results sequence to finish. It then reports the
    /// game-ended funnel step and opens the reward popup.
    /// </summary>
    IEnumerator processContinueResultFlow2(float waitSec)
    {
        yield return new WaitForSeconds(waitSec);

        MonoSingleton<UIManager>.Instance.DestroyBirdNotices();
        MonoSingleton<UIManager>.Instance.birdNotice.SetActive(false);

        yield return StartCoroutine(MonoSingleton<UIManager>.Instance.processInstantiateBirdResults());

        MonoSingleton<UIManager>.Instance.DestroyBirdResults();

        // Step 3 is sent only until it is recorded. After that, step 10 is sent, and only in the
        // first session of a first install.
        int tempStep = 3;
        if (MonoSingleton<AppEventManager>.Instance.CheckContainInitialFunnelStep(tempStep))
            SendGameEndedInitialFunnel();            
        else
            MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(tempStep, AppEventManager.InitialLaunchFunnelParameter.Null, 0);

        MonoSingleton<UIManager>.Instance.TurnOnPopup(PopupType.GameReward);
    }

    /// <summary>
    /// Returns to the lobby after the reward step.
    /// </summary>
    public void ContinueResultFlow3()
    {
        StartCoroutine(processContinueResultFlow3());
    }

    IEnumerator processContinueResultFlow3()
    {
        MonoSingleton<BgmManager>.Instance.StopBgm();
        yield return new WaitForSeconds(0.5f);  

        MonoSingleton<BgmManager>.Instance.PlayBgm3();
        MonoSingleton<UIManager>.Instance.TurnOnPanel(PanelState.Lobby);

        // The info popup shows on the first two returns (counts 0 and 1); from the third on, the
        // rating popup check runs instead.
        int infoCount = PlayerPrefs.GetInt("INFO_COUNT", 0);
		if (infoCount < 2)
        {
            MonoSingleton<UIManager>.Instance.TurnOnInfoPopup();
            infoCount++;
            PlayerPrefs.SetInt("INFO_COUNT", infoCount);
        }
        else
        {
			MonoSingleton<UIManager>.Instance.CheckAndTurnOnRatingPopup();
        }
    }

    /// <summary>
    /// Starts a player animation only when the state has changed since the last frame. Fly and
    /// states not listed keep whatever animation is already playing.
    /// </summary>
    void updatePlayerAnimationByPlayState()
    {
        if (beforePlayState != currentPlayState)
        {     
            Debug.Log("@@@@@@ currentPlayState / " + currentPlayState);

            switch (currentPlayState)
            {
                case PlayerState.Lobby:
                case PlayerState.BeforeGum:
                    skeletonAnimationPlayer.AnimationState.SetAnimation(0, "idle", true);
                    break;
                case PlayerState.ChewingGum:                    
                    skeletonAnimationPlayer.AnimationState.SetAnimation(0, "Gum_start", false);                    
                    // Gum_loop is queued to start, looping, 1.2 seconds after Gum_start begins.
                    skeletonAnimationPlayer.AnimationState.AddAnimation(0, "Gum_loop", true, 1.2f);
                    break;
                case PlayerState.Aiming:
                    skeletonAnimationPlayer.AnimationState.SetAnimation(0, "Gum_end", false);
                    break;
                case PlayerState.FireSlow:
                    skeletonAnimationPlayer.AnimationState.SetAnimation(0, "Gum_fire", false);
                    break;
                case PlayerState.Fly:
                    break;
            }
        }

        beforePlayState = currentPlayState;
    }

    /// <summary>
    /// Forwards the boost to the flying gum; ignored when no gum exists.
    /// </summary>
    public void Boost()
    {
        if (bulletGum != null)
        {
            bulletGum.GetComponent<BulletGum>().Boost();
        }
    }

    /// <summary>
    /// Input state machine. A press in BeforeGum starts chewing, and a press in ChewingGum, once
    /// isAimingReady is set, hides the tutorial and starts aiming. In Aiming, holding charges
    /// power, and either releasing or holding past aimingMaxTime fires.
    /// </summary>
    void Update()
    {
        timeAfterColiision += Time.deltaTime;

        updatePlayerAnimationByPlayState();
        updateAimingControl();

        if(currentPlayState == PlayerState.BeforeGum)
        {
            if (Input.GetMouseButtonDown(0))
            {
                currentPlayState = PlayerState.ChewingGum;
            }
        }
        else if (currentPlayState == PlayerState.ChewingGum && isAimingReady == true)
        {
            if (Input.GetMouseButtonDown(0))
            {
               
                MonoSingleton<UIManager>.Instance.tutorialPanel.SetActive(false);

                aimingTime = 0f;
                currentPlayState = PlayerState.Aiming;

                MonoSingleton<SoundManager>.Instance.PlayLoopSound(SoundType.sfx_chewing_loop);
            }
        }
        else if (currentPlayState == PlayerState.Aiming)
        {
            if (Input.GetMouseButton(0))
            {
                // Uses unscaled time, so the hold limit does not depend on timeScale; after 3
                // seconds the board starts to shake.
                aimingTime += Time.unscaledDeltaTime;

                if(aimingTime > 3f)
                    UIManager.needShakeAimingBoardWeak = true;

                if (aimingTime > aimingMaxTime)
                {
                    AppEventManager.m_TempBox.isAutoRelease = true;
                    FireBullet();
                    // Returning skips the charge and release checks for this frame, since the
                    // state has already left Aiming.
                    return;
                }

                // Power rises by half the range per scaled second, so it goes from minimum to
                // maximum in 2 seconds. For example, 500 to 1500 gains 500 per second.
                firePower += Time.deltaTime * (maxSpeed - minSpeed) * 0.5f;

                if (firePower > maxSpeed)
                    firePower = maxSpeed;
            }

            if (Input.GetMouseButtonUp(0))
            {
                AppEventManager.m_TempBox.isAutoRelease = false;
                FireBullet();
            }
        }
    }

    /// <summary>
    /// Once launch has completed, regaining focus checks for a reward popup and losing focus saves
    /// user info.
    /// </summary>
    void OnApplicationFocus(bool focus)
    {
        Debug.Log("@@@ OnApplicationFocus / " + focus);

        if (isAppLaunchCompleted == false)
        {
            Debug.Log("!!! app launch is not completed yet !!!");
            return;
        }
           

        if (focus == true)
        {
            MonoSingleton<UIManager>.Instance.CheckAndShowRewardPopup();
        }
        else
        {
            Debug.Log("save user info by focus false");
            LocalDataManager.Save_USER_INFO();
        }
    }

    void OnApplicationQuit()
    {
        if (deletedAllbyCheat == false)
        {
            LocalDataManager.Save_USER_INFO();
        }
            
    }

    /// <summary>
    /// Set to UtcNow on each pause. The IsAppPause check ensures the resume branch only measures
    /// from such a value, never from this local-time initial value.
    /// </summary>
    DateTime appPauseLastTime = DateTime.Now;
    bool IsAppPause;

    void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            appPauseLastTime = DateTime.UtcNow;
            IsAppPause = true;
        }
        else
        {
            //.한 세션 종료할 지 안할지 판단하기..
            if(IsAppPause == true)
            {
                Debug.Log("=========== IsAppPause / " + IsAppPause + " // " + MonoSingleton<GameDataManager>.Instance.IsFirstSession);

				GameDataManager.SetSessionStartDateTimeString();


                // A pause of at least sessionTimeSec starts a new analytics session, reported as
                // Resumed with the whole hours away. It also ends first-session status.
                TimeSpan durationTimeSpan = DateTime.UtcNow - appPauseLastTime;

                //.10분이 지난 후 재시작
                if (durationTimeSpan.TotalSeconds >= GameDefine.sessionTimeSec)
                {
                    Debug.Log("@@@@@@@@@  durationTimeSpan.TotalSeconds / " + durationTimeSpan.TotalSeconds);

                    MonoSingleton<GameDataManager>.Instance.IsFirstSession = false;

                    MonoSingleton<AppEventManager>.Instance.SendAppEventPlayerSessionStart((int)(DateTime.UtcNow - appPauseLastTime).TotalHours, AppEventManager.SessionStartedAs.Resumed);

                    GameDataManager.SetSessionEndDateTimeString();
                }
            }
        }
    }

    /// <summary>
    /// Both funnel helpers send only during the first session of a first install: step 9 marks a
    /// later game start and step 10 a later game end.
    /// </summary>
    void SendGameStartedInitialFunnel()
    {
        if (MonoSingleton<GameDataManager>.Instance.IsFirstAppInstall == false)
            return;

        if (MonoSingleton<GameDataManager>.Instance.IsFirstSession == false)
            return;

        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(9, AppEventManager.InitialLaunchFunnelParameter.Null, 0);
    }

    void SendGameEndedInitialFunnel()
    {
        if (MonoSingleton<GameDataManager>.Instance.IsFirstAppInstall == false)
            return;

        if (MonoSingleton<GameDataManager>.Instance.IsFirstSession == false)
            return;

        MonoSingleton<AppEventManager>.Instance.SendAppEventInitialLaunchFunnel(10, AppEventManager.InitialLaunchFunnelParameter.Null, 0);
    }
}
