/*
 * Creates the whole scene once at start-up: Build brackets all creation between
 * EngineLoop.BeginLoad and EngineLoop.EndLoad, makes the camera, ground, player and every manager
 * with its field references and prefab templates, and calls BuildUI last. BuildUI makes the canvas
 * with its panels, buttons, labels, toggles and the popup prefabs and wires them into UIManager.
 * Helpers such as Make, Label, Button, AdSet and Prefab do the repeated creation steps. The static
 * canvas, popupRoot and player fields are read by Program for clicks and the screen dump, and
 * toggleGroups is filled here and read by Tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

// The main scene, built in code as the host's part: the objects, components, field references and prefabs that the
// Unity scene file would hold. No game logic lives here.
public static class Scene
{
    /// <summary>
    /// Set in BuildUI; Program reads its direct children as the panels for the screen dump, so it
    /// is null before Build runs.
    /// </summary>
    public static Transform canvas;
    /// <summary>
    /// Also stored in UIManager.popupRoot; Program lists its children as popups and leaves it out
    /// of the panel list.
    /// </summary>
    public static Transform popupRoot;
    /// <summary>
    /// Program reads its skeleton skin name and animation name for the screen dump.
    /// </summary>
    public static SkeletonAnimation player;
    /// <summary>
    /// Each array is one group in which Tap keeps a single toggle on; a toggle is found by
    /// membership, so it should belong to only one group.
    /// </summary>
    static readonly List<Toggle[]> toggleGroups = new List<Toggle[]>();

    public static void Build()
    {
        // All scene objects and prefabs are created before EndLoad; new parts of the scene belong
        // above that call.
        EngineLoop.BeginLoad();

        // The MainCamera tag is the one Unity's Camera.main looks for.
        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        // At z = -10 the camera sits in front of the z = 0 plane on which the points and sprites
        // are placed.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Make("Sky").AddComponent<Sky>().mainCamera = camera.transform;
        GameObject ground = Make("Ground", null, "Ground");
        ground.transform.position = new Vector3(0f, -13f, 0f);
        // With the box centred at y = -13 and 20 high, its top edge lies at -13 + 20 / 2 = -3, the
        // same height as the player's position; the very large width keeps the ground under any
        // horizontal distance reached.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(10000000f, 20f);
        Make("Game").AddComponent<SpawnPool>();
        Make("CM_main").AddComponent<CM_main>();

        player = Make("Player").AddComponent<SkeletonAnimation>();
        player.transform.position = new Vector3(-4f, -3f, 0f);
        GamePlayManager gamePlay = Make("GamePlayManager").AddComponent<GamePlayManager>();
        gamePlay.skeletonAnimationPlayer = player;
        // The mouth, slow-focus and aiming points share one position, (-3.2, -1.2), which is 0.8
        // right of and 1.8 above the player at (-4, -3).
        gamePlay.mouthPos = Point("MouthPos", -3.2f, -1.2f);
        gamePlay.slowFocusPos = Point("SlowFocusPos", -3.2f, -1.2f);
        gamePlay.aiminingPos = Point("AimingPos", -3.2f, -1.2f);
        // Root objects at the origin, used only as parents for objects created later.
        gamePlay.detachedBirdsRoot = Point("DetachedBirds", 0f, 0f);
        gamePlay.flagRoot = Point("FlagRoot", 0f, -3f);
        // Each template is built as a scene object first and then passed through Prefab, so only
        // the returned object is kept as the template.
        gamePlay.prefabBulletGum = BulletGumPrefab();
        gamePlay.flagPrefab = FlagPrefab();
        gamePlay.crownPrefab = Prefab(Sprite("Crown"));

        Make("DataManager").AddComponent<DataManager>();
        Make("GameDataManager").AddComponent<GameDataManager>();
        Make("AppEventManager").AddComponent<AppEventManager>();
        Make("AdManager").AddComponent<AdManager>();
        Make("TimeManager").AddComponent<TimeManager>();
        Make("LocalNotificationManager").AddComponent<LocalNotificationManager>();
        Make("GameServerLogManager").AddComponent<GameServerLogManager>();
        Make("CameraManager").AddComponent<CameraManager>();

        BgmManager bgm = Make("BgmManager").AddComponent<BgmManager>();
        // The AudioSource lives on the BgmManager object; Program reads its clip, isPlaying and
        // volume for the music line.
        bgm.audioSource = bgm.gameObject.AddComponent<AudioSource>();
        bgm.bgm1 = Clip("bgm1");
        bgm.bgm2 = Clip("bgm2");
        bgm.bgm3 = Clip("bgm3");
        bgm.bgm4 = Clip("bgm4");
        SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
        // The chewing loop gets its own child object and AudioSource, separate from any other
        // sound source.
        sound.audioSourceChewingLoop = Make("ChewingLoop", sound.transform).AddComponent<AudioSource>();

        SpriteManager sprites = Make("SpriteManager").AddComponent<SpriteManager>();
        // Birds are numbered 1 to 24, giving names bird_1 to bird_24; the sprite array, the
        // skeleton array below and UIManager.catchedBirdCounts all have 24 entries.
        sprites.birdsSpr = Enumerable.Range(1, 24).Select(i => Blank("bird_" + i)).ToArray();
        sprites.gumIconSpr = Enumerable.Range(1, 6).Select(i => Blank("gum_icon_" + i)).ToArray();
        sprites.cloudSpr = Enumerable.Range(1, 3).Select(i => Blank("cloud_" + i)).ToArray();
        sprites.birdSkeletonData = Enumerable.Range(1, 24).Select(i => new SkeletonDataAsset { name = "bird_" + i }).ToArray();
        // Colour channels are bytes in 0-255, with alpha 255 for fully opaque.
        sprites.BoostTextYellow = new Color32(255, 216, 0, 255);

        BackgroundManager background = Make("BackgroundManager").AddComponent<BackgroundManager>();
        background.backgroundDepth1CompatiblePrefab = Prefab(Sprite("BgDepth1"));
        background.backgroundDepth2CompatiblePrefab = Prefab(Sprite("BgDepth2"));
        background.backgroundDepth3CompatiblePrefab = Prefab(Sprite("BgDepth3"));
        background.backgroundDepth4CompatiblePrefab = Prefab(Sprite("BgDepth4"));
        background.backgroundCloudCompatiblePrefabs = Prefab(Sprite("Cloud"));
        background.starPrefab = Prefab(Sprite("Star"));
        background.birdCompatiblePrefab = BirdPrefab();
        background.mapPrefab = MapPrefab();

        EffectManager effects = Make("EffectManager").AddComponent<EffectManager>();
        // The CoinEff script is added to the sprite object, and its gameObject is passed on so the
        // template holds both the SpriteRenderer and the script.
        effects.coinEffPrefab = Prefab(Sprite("CoinEff").AddComponent<CoinEff>().gameObject);
        GameObject wtf = Make("WtfEff");
        // Both child sprites are created under the WtfEff object before Prefab is called, so they
        // are part of the template, and their renderers are linked into the script.
        WtfEff wtfEff = wtf.AddComponent<WtfEff>();
        wtfEff.spr1 = Sprite("WtfText", wtf.transform).GetComponent<SpriteRenderer>();
        wtfEff.spr2 = Sprite("WtfBurst", wtf.transform).GetComponent<SpriteRenderer>();
        effects.wtfEffPrefab = Prefab(wtf);
        effects.bloodEffPrefab = Prefab(Sprite("BloodEff").AddComponent<BloodEff>().gameObject);
        effects.birdDeadEffPrefab = Prefab(Sprite("BirdDeadEff"));
        effects.destroyEffPrefab = Prefab(Sprite("GumDestroyEff"));
        effects.omgEffPrefab = Prefab(Sprite("OmgEff"));
        effects.omgCameraEffPrefab = Prefab(Sprite("OmgCameraEff"));
        effects.step3CameraEffPrefab = Prefab(Sprite("Step3CameraEff"));
        effects.boostStep1EffPrefab = Prefab(Sprite("BoostStep1Eff"));

        // The UI is built last, after every manager it may refer to exists, and before EndLoad.
        BuildUI(Make("UIManager").AddComponent<UIManager>());

        EngineLoop.EndLoad();
    }

    static void BuildUI(UIManager ui)
    {
        // Every panel created below is a direct child of the canvas; Program prints each active
        // one by name.
        canvas = Make("Canvas").transform;

        Transform lobbyLeft = (ui.lobbyLeftPanel = Make("LobbyLeftPanel", canvas)).transform;
        // Button<T> adds the script and registers the handler's method on that new script instance
        // as the click listener.
        Button<SettingButton>("SettingButton", lobbyLeft, b => b.OnClick);
        GameObject gumButton = Button<GumButton>("GumButton", lobbyLeft, b => b.OnClick).gameObject;
        ui.refreshNewGumIcon = Make("NewGumIcon", gumButton.transform).AddComponent<IconNew>();
        ui.refreshNewGumIcon.icon = Label("NewGumIconText", ui.refreshNewGumIcon.transform, "NEW").gameObject;
        Button<InfoButton>("InfoButton", lobbyLeft, b => b.OnClick);
        LobbyIconCrossPromotion crossIcon = Button<LobbyIconCrossPromotion>("CrossPromotionIcon", lobbyLeft, b => b.OnPressButtonCrossPromotion);
        // The RawImage is added to the same object as the cross-promotion button script.
        ui.ImageDorteriaCrossPromotionButtonIcon = crossIcon.gameObject.AddComponent<RawImage>();

        Transform lobbyRight = (ui.lobbyRightPanel = Make("LobbyRightPanel", canvas)).transform;
        // The names are handled by index: 0 is Scale, 1 is Power and 2 is CoinBonus, and every
        // array below uses the same index.
        string[] upgrades = { "Scale", "Power", "CoinBonus" };
        ui.upgradeButtonOn = new GameObject[3];
        ui.upgradeButtonOff = new GameObject[3];
        ui.upgradeCoinSetOn = new GameObject[3];
        ui.upgradeCoinSetOff = new GameObject[3];
        ui.upgradeAdSetOn = new GameObject[3];
        ui.upgradeAdSetOff = new GameObject[3];
        ui.levelTexts = new Text[3];
        ui.priceTexts = new Text[3];
        ui.levelOffTexts = new Text[3];
        ui.priceOffTexts = new Text[3];
        for (int i = 0; i < 3; i++)
        {
            string name = upgrades[i];
            // The cast to Component gives the conditional chain one common type, since each branch
            // adds a different button script; only the transform is needed afterwards.
            Transform on = (i == 0 ? (Component)Button<ScaleButton>(name + "Button", lobbyRight, b => b.OnClick)
                : i == 1 ? Button<PowerButton>(name + "Button", lobbyRight, b => b.OnClick)
                : Button<CoinBonusButton>(name + "Button", lobbyRight, b => b.OnClick)).transform;
            // Each upgrade has an "on" object, a real button with level, coin and ad parts, and an
            // "off" object with the same parts.
            ui.upgradeButtonOn[i] = on.gameObject;
            ui.levelTexts[i] = Label(name + "Level", on);
            ui.upgradeCoinSetOn[i] = Make(name + "CoinSet", on);
            ui.priceTexts[i] = Label(name + "Price", ui.upgradeCoinSetOn[i].transform);
            ui.upgradeAdSetOn[i] = AdSet(name + "AdSet", on);
            // The off variant starts inactive and has no Button component, so a click by its name
            // such as ScaleButtonOff finds nothing to invoke.
            Transform off = (ui.upgradeButtonOff[i] = Make(name + "ButtonOff", lobbyRight, null, false)).transform;
            ui.levelOffTexts[i] = Label(name + "LevelOff", off);
            ui.upgradeCoinSetOff[i] = Make(name + "CoinSetOff", off);
            ui.priceOffTexts[i] = Label(name + "PriceOff", ui.upgradeCoinSetOff[i].transform);
            ui.upgradeAdSetOff[i] = AdSet(name + "AdSetOff", off);
        }
        // The button scripts get the same Text objects held in UIManager's arrays, so both write
        // to one label per upgrade.
        ScaleButton scale = ui.upgradeButtonOn[0].GetComponent<ScaleButton>();
        (scale.levelText, scale.priceText) = (ui.levelTexts[0], ui.priceTexts[0]);
        PowerButton power = ui.upgradeButtonOn[1].GetComponent<PowerButton>();
        (power.levelText, power.priceText) = (ui.levelTexts[1], ui.priceTexts[1]);
        CoinBonusButton coinBonus = ui.upgradeButtonOn[2].GetComponent<CoinBonusButton>();
        (coinBonus.levelText, coinBonus.priceText) = (ui.levelTexts[2], ui.priceTexts[2]);

        Transform lobbyCenter = (ui.lobbyCenterPanel = Make("LobbyCenterPanel", canvas)).transform;
        Button<StartButton>("StartButton", lobbyCenter, b => b.OnClick);

        Transform gameUp = (ui.gameUpCenterPanel = Make("GameUpCenterPanel", canvas)).transform;
        Transform gage = (ui.uiBoosterGageObj = Make("BoosterGage", gameUp)).transform;
        ui.uiBoosterGageProgressBar = Make("BoosterGageBar", gage).AddComponent<Image>();
        // StepText adds an Animator to each step label.
        ui.textBoosterStep1 = StepText("BoosterStep1", gage, "x1");
        ui.textBoosterStep2 = StepText("BoosterStep2", gage, "x2");
        ui.textBoosterStep3 = StepText("BoosterStep3", gage, "x3");
        ui.textBoosterStep1Obj = ui.textBoosterStep1.gameObject;
        ui.textBoosterStep2Obj = ui.textBoosterStep2.gameObject;
        ui.textBoosterStep3Obj = ui.textBoosterStep3.gameObject;
        BoostButton boost = Button<BoostButton>("BoostButton", gage, b => b.OnClick);
        // Button<T> always adds an Image, so this finds it; Program's gray check reads the colour
        // of this Image.
        ui.buttonBoosterImage = boost.GetComponent<Image>();
        ui.textButtonBooster = Label("BoostButtonText", boost.transform, "BOOST");
        // Of the three booster button states, only Off starts active; Step1 and Step3 are created
        // inactive.
        ui.buttonBoosterOff = Make("BoostButtonOff", boost.transform);
        ui.buttonBoosterStep1 = Make("BoostButtonStep1", boost.transform, null, false);
        ui.buttonBoosterStep3 = Make("BoostButtonStep3", boost.transform, null, false);

        Transform gameRight = (ui.gameRightPanel = Make("GameRightPanel", canvas)).transform;
        Button<ResetButton>("ResetButton", gameRight, b => b.OnClick);
        Button<MoneyCheatButton>("MoneyCheatButton", gameRight, b => b.OnClick);
        Button<AimingCheatButton>("AimingCheatButton", gameRight, b => b.OnClick);
        Button<DeleteCheatButton>("DeleteCheatButton", gameRight, b => b.OnClick);
        // Each debug script sits on the object that already holds its Text label.
        Label("DebugAimingModeText", gameRight).gameObject.AddComponent<DebugAimingModeText>();
        Label("DebugBirdCountText", gameRight).gameObject.AddComponent<DebugBirdCountText>();
        Label("DebugVeloText", gameRight).gameObject.AddComponent<DebugVeloText>();

        Transform gameCenter = (ui.gameCenterPanel = Make("GameCenterPanel", canvas)).transform;
        ui.aimingBoard = Make("AimingBoard", gameCenter, null, false);
        ui.aimingArrowRoot = Make("AimingArrowRoot", ui.aimingBoard.transform).transform;
        ui.aimingArrow = Make("AimingArrow", ui.aimingArrowRoot).transform;
        ui.aimingArrow.gameObject.AddComponent<Image>();
        ui.aimingArrow.gameObject.AddComponent<Outline>();
        ui.aimingArrow.gameObject.AddComponent<Shadow>();

        // Both tutorial panels start inactive, so the screen dump lists them only after they are
        // activated.
        ui.tutorialPanel = Make("TutorialPanel", canvas, null, false);
        Label("TutorialText", ui.tutorialPanel.transform, "Tap and hold to aim, release to spit!");
        ui.tutorialBoost = Make("TutorialBoost", canvas, null, false);
        Label("TutorialBoostText", ui.tutorialBoost.transform, "Tap BOOST!");

        ui.resultTextPanel = Make("ResultTextPanel", canvas, null, false);
        Transform resultCenter = (ui.resultCenterPanel = Make("ResultCenterPanel", canvas)).transform;
        ui.birdNotice = Make("BirdNotice", resultCenter, null, false);
        Label("BirdNoticeText", ui.birdNotice.transform, "NEW BIRD!");
        ui.birdNoticeIconRoot = Make("BirdNoticeIconRoot", ui.birdNotice.transform).transform;
        ui.birdResultRoot = Make("BirdResultRoot", resultCenter).transform;
        // The notice icon is made at the scene root, its Image linked into the script, and then
        // turned into a prefab.
        GameObject notice = Make("NoticeIcon");
        notice.AddComponent<NoticeIcon>().iconImage = notice.AddComponent<Image>();
        ui.birdNoticePrefab = Prefab(notice);
        // The bird result template holds its own Image and two child labels for count and coin.
        GameObject result = Make("BirdResult");
        BirdResult birdResult = result.AddComponent<BirdResult>();
        birdResult.iconImage = result.AddComponent<Image>();
        birdResult.countText = Label("BirdResultCount", result.transform);
        birdResult.coinText = Label("BirdResultCoin", result.transform);
        ui.birdResultPrefab = Prefab(result);
        // One counter per bird, 24 in all, matching the bird sprite and skeleton arrays.
        ui.catchedBirdCounts = new int[24];

        GumPanel gumPanel = (ui.gumPanel = Make("GumPanel", canvas, null, false)).AddComponent<GumPanel>();
        // The object is created with a RectTransform so the cast below succeeds; a plain
        // GameObject would have an ordinary Transform and the cast would throw. SetParent with
        // false keeps its local values.
        GameObject content = new GameObject("GumContent", typeof(RectTransform));
        content.transform.SetParent(gumPanel.transform, false);
        gumPanel.contentRt = (RectTransform)content.transform;
        gumPanel.gridRoot = Make("GumGrid", gumPanel.contentRt).transform;
        gumPanel.gumItemPrefab = GumItemPrefab();
        // The back button is a direct child of the canvas, so while active it appears in the
        // screen dump as a panel.
        ui.gumBackButton = Button<GumPanelBackButton>("GumBackButton", canvas, b => b.OnClick).gameObject;
        ui.gumBackButton.SetActive(false);
        ui.gumCoinUI = Make("GumCoinUI", canvas, null, false);

        SettingPanel setting = (ui.settingPanel = Make("SettingPanel", canvas, null, false)).AddComponent<SettingPanel>();
        // The sound toggles start on and off respectively, and are registered as one group so a
        // Tap on the off one turns it on and the other off.
        setting.soundToggleOn = Toggle<SoundToggleOn>("SoundToggleOn", setting.transform, true);
        setting.soundToggleOff = Toggle<SoundToggleOff>("SoundToggleOff", setting.transform, false);
        toggleGroups.Add(new[] { setting.soundToggleOn.GetComponent<Toggle>(), setting.soundToggleOff.GetComponent<Toggle>() });
        Button<SettingCreditButton>("SettingCreditButton", setting.transform, b => b.OnClick);
        Button<SettingExitButton>("SettingExitButton", setting.transform, b => b.OnClick);
        // Like the gum back button, it sits on the canvas and starts inactive.
        ui.settingBackButton = Button<SettingBackButton>("SettingBackButton", canvas, b => b.OnClick).gameObject;
        ui.settingBackButton.SetActive(false);

        ui.popupBackground = Make("PopupBackground", canvas, null, false);
        // The same object is stored both in UIManager and in the static field Program reads.
        ui.popupRoot = popupRoot = Make("PopupRoot", canvas).transform;
        // Positions 0 to 6 hold reward, GDPR, rating, info, game reward, cross promotion and
        // credit, in that order; inserting or moving one shifts every later position.
        ui.popupPrefabs = new[]
        {
            RewardPopup(), GdprPopup(), RatingPopup(), PlainPopup("PopupInfo", "Info", "Chew, aim and spit the gum as far as you can!"),
            GameRewardPopup(), CrossPromotionPopup(), PlainPopup("PopupCredit", "Credit", "Credits")
        };
    }

    static GameObject RewardPopup()
    {
        // Popups are made inactive at the scene root and then passed through Prefab, so the
        // template starts hidden.
        GameObject popup = Make("PopupReward", null, null, false);
        PopupReward script = popup.AddComponent<PopupReward>();
        Label("RewardTitle", popup.transform, "Welcome back!");
        script.bonusCoinText = Label("RewardCoinText", popup.transform);
        Listen(Button("RewardGetButton", popup.transform), script.OnClickGet);
        // The ad button comes from AdSet, which already has an Image and an AdRewardButton; a
        // Button is added to it here. It gets no ClickSound, unlike the buttons made with
        // Button(name, parent).
        AdSet("RewardAdButton", popup.transform).AddComponent<Button>().onClick.AddListener(script.OnClickAd);
        Listen(Button("RewardCloseButton", popup.transform), script.OnClickClose);
        return Prefab(popup);
    }

    static GameObject GdprPopup()
    {
        GameObject popup = Make("PopupGdpr", null, null, false);
        PopupGdpr script = popup.AddComponent<PopupGdpr>();
        Label("GdprText", popup.transform, "We use your data to show ads and improve the game.");
        Listen(Button("GdprLinkButton", popup.transform), script.OnClickLink);
        Listen(Button("GdprCloseButton", popup.transform), script.OnClickClose);
        return Prefab(popup);
    }

    static GameObject RatingPopup()
    {
        GameObject popup = Make("PopupRating", null, null, false);
        PopupRating script = popup.AddComponent<PopupRating>();
        Label("RatingText", popup.transform, "Enjoying the game? Rate us!");
        Listen(Button("RateButton", popup.transform), script.OnClickRating);
        Listen(Button("RatingCloseButton", popup.transform), script.OnClickClose);
        return Prefab(popup);
    }

    /// <summary>
    /// The prefix names the children: PlainPopup("PopupInfo", "Info", ...) makes InfoText and
    /// InfoCloseButton, with the close button calling Popup.OnClickClose.
    /// </summary>
    static GameObject PlainPopup(string name, string prefix, string text)
    {
        GameObject popup = Make(name, null, null, false);
        Popup script = popup.AddComponent<Popup>();
        Label(prefix + "Text", popup.transform, text);
        Listen(Button(prefix + "CloseButton", popup.transform), script.OnClickClose);
        return Prefab(popup);
    }

    static GameObject GameRewardPopup()
    {
        GameObject popup = Make("PopupGameReward", null, null, false);
        PopupGameReward script = popup.AddComponent<PopupGameReward>();
        // Four labels are linked into the script, one per coin value shown in the popup.
        script.birdCoinText = Label("BirdCoinText", popup.transform);
        script.distanceCoinText = Label("DistanceCoinText", popup.transform);
        script.addCoinText = Label("AddCoinText", popup.transform);
        script.bonusCoinText = Label("GameRewardCoinText", popup.transform);
        Listen(Button("GameRewardGetButton", popup.transform), script.OnClickGet);
        AdSet("GameRewardAdButton", popup.transform).AddComponent<Button>().onClick.AddListener(script.OnClickAd);
        Listen(Button("GameRewardCloseButton", popup.transform), script.OnClickClose);
        return Prefab(popup);
    }

    static GameObject CrossPromotionPopup()
    {
        GameObject popup = Make("PopupCrossPromotion", null, null, false);
        Popup script = popup.AddComponent<Popup>();
        GameObject image = Make("CrossPromotionImage", popup.transform);
        // The RawImage is on the same object as CrossPromotionImage and is linked into its
        // ImageBanner field.
        image.AddComponent<CrossPromotionImage>().ImageBanner = image.AddComponent<RawImage>();
        // Button<T> adds an Image and a Button but no ClickSound.
        Button<CrossPromotionButton>("CrossPromotionButton", popup.transform, b => b.OnClick);
        Listen(Button("CrossPromotionCloseButton", popup.transform), script.OnClickClose);
        return Prefab(popup);
    }

    /// <summary>
    /// A gum item has three state roots: GumActive, GumInactive and GumPossess. In the active state
    /// the coin button and the ad button are real buttons; in the inactive state the coin and ad
    /// parts are plain objects without a Button. The possess root is itself a button that calls the
    /// same OnClick as the active coin button.
    /// </summary>
    static GameObject GumItemPrefab()
    {
        GameObject item = Make("GumItem");
        GumItem gum = item.AddComponent<GumItem>();
        Transform active = (gum.activeObj = Make("GumActive", item.transform)).transform;
        gum.activeImage = Make("GumActiveImage", active).AddComponent<Image>();
        gum.activeNameText = Label("GumActiveName", active);
        // Listen returns the button object, so the registration and the assignment happen in one
        // step.
        gum.activeButtonCoin = Listen(Button("GumBuyCoinButton", active), gum.OnClick);
        gum.activePriceText = Label("GumActivePrice", gum.activeButtonCoin.transform);
        gum.activeButtonAd = AdSet("GumBuyAdButton", active);
        // The ad button gets a Button added after AdSet, with OnClickAd as its listener.
        gum.activeButtonAd.AddComponent<Button>().onClick.AddListener(gum.OnClickAd);
        gum.activeAdCountText = Label("GumActiveAdCount", gum.activeButtonAd.transform);
        Transform inactive = (gum.inactiveObj = Make("GumInactive", item.transform)).transform;
        gum.inactiveImage = Make("GumInactiveImage", inactive).AddComponent<Image>();
        gum.inactiveNameText = Label("GumInactiveName", inactive);
        gum.inactiveButtonCoin = Make("GumInactiveCoin", inactive);
        gum.inactivePriceText = Label("GumInactivePrice", gum.inactiveButtonCoin.transform);
        gum.inactiveButtonAd = Make("GumInactiveAd", inactive);
        gum.inactiveAdCountText = Label("GumInactiveAdCount", gum.inactiveButtonAd.transform);
        gum.possessObj = Listen(Button("GumPossess", item.transform), gum.OnClick);
        gum.possessImage = Make("GumPossessImage", gum.possessObj.transform).AddComponent<Image>();
        gum.possessNameText = Label("GumPossessName", gum.possessObj.transform);
        gum.possessCheckObj = Make("GumPossessCheck", gum.possessObj.transform);
        gum.possesseStateText = Label("GumPossessState", gum.possessObj.transform);
        return Prefab(item);
    }

    static GameObject BulletGumPrefab()
    {
        GameObject gum = Make("BulletGum");
        BulletGum script = gum.AddComponent<BulletGum>();
        // The Rigidbody2D is added with default settings and is not linked into the script.
        gum.AddComponent<Rigidbody2D>();
        script.circleCol = gum.AddComponent<CircleCollider2D>();
        // The collider radius is given in world units.
        script.circleCol.radius = 0.28f;
        script.skeletonAnimation = gum.AddComponent<SkeletonAnimation>();
        script.gumRoofEffectRoot = Make("GumRoofEffect", gum.transform).transform;
        script.effBooster3 = Make("EffBooster3", gum.transform, null, false);
        script.effGumOmg = Make("EffGumOmg", gum.transform, null, false);
        // Six tail effect templates, TailEff1 to TailEff6, each a sprite object turned into its
        // own prefab.
        script.tailEffsPrefabs = Enumerable.Range(1, 6).Select(i => Prefab(Sprite("TailEff" + i))).ToArray();
        return Prefab(gum);
    }

    static GameObject FlagPrefab()
    {
        GameObject flag = Sprite("Flag");
        // The distance label is a TextMesh on a child object; Program's screen dump prints
        // TextMesh text as well as UI Text.
        flag.AddComponent<Flag>().distanceText = Make("FlagDistance", flag.transform).AddComponent<TextMesh>();
        Make("FlagSortingGroup", flag.transform).AddComponent<SortingGroup>();
        return Prefab(flag);
    }

    static GameObject BirdPrefab()
    {
        GameObject bird = Make("Bird");
        Bird script = bird.AddComponent<Bird>();
        script.col = bird.AddComponent<CircleCollider2D>();
        // As a trigger, the bird's collider reports overlaps without any physical response.
        script.col.isTrigger = true;
        script.skeletonAnimation = Make("BirdSkeleton", bird.transform).AddComponent<SkeletonAnimation>();
        script.birdSpr = Sprite("BirdSprite", bird.transform).GetComponent<SpriteRenderer>();
        return Prefab(bird);
    }

    static GameObject MapPrefab()
    {
        GameObject map = Make("Map");
        Map script = map.AddComponent<Map>();
        script.backGroundDepth1Root = Make("BackGroundDepth1", map.transform).transform;
        script.backGroundDepth2Root = Make("BackGroundDepth2", map.transform).transform;
        script.backGroundDepth3Root = Make("BackGroundDepth3", map.transform).transform;
        script.backGroundDepth4Root = Make("BackGroundDepth4", map.transform).transform;
        script.birdsRoot = Make("Birds", map.transform).transform;
        // The list and the two arrays start empty rather than null.
        script.birds = new List<GameObject>();
        script.planetDepth2 = new GameObject[0];
        script.planetDepth3 = new GameObject[0];
        return Prefab(map);
    }

    // A tap on a toggle of a group turns it on and the others off; a tap on the one that is on changes nothing.
    public static void Tap(Toggle toggle)
    {
        Toggle[] group = toggleGroups.FirstOrDefault(g => g.Contains(toggle));
        // A toggle not found in any group flips on each tap.
        if (group == null) { toggle.isOn = !toggle.isOn; return; }
        if (toggle.isOn) return;
        toggle.isOn = true;
        // Every other member of the group is turned off after the tapped one is on.
        foreach (Toggle other in group.Where(t => t != toggle)) other.isOn = false;
    }

    /// <summary>
    /// Creates a named object at the scene root unless a parent is given. The tag is set only when
    /// one is passed, and deactivation happens last, after parenting.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local position, rotation and scale instead of preserving the
        // world placement.
        if (parent != null) go.transform.SetParent(parent, false);
        if (tag != null) go.tag = tag;
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The point is made at the root, so its world position equals its local position; z is always
    /// 0.
    /// </summary>
    static Transform Point(string name, float x, float y)
    {
        Transform point = Make(name).transform;
        point.position = new Vector3(x, y, 0f);
        return point;
    }

    /// <summary>
    /// Every template in the scene is passed through EngineLoop.Prefab, and only the returned
    /// object is stored.
    /// </summary>
    static GameObject Prefab(GameObject go) => EngineLoop.Prefab(go);

    static GameObject Sprite(string name, Transform parent = null)
    {
        GameObject go = Make(name, parent);
        // The sprite gets the same name as its object, which is the only data such a sprite
        // carries.
        go.AddComponent<SpriteRenderer>().sprite = Blank(name);
        return go;
    }

    /// <summary>
    /// The sprite holds only a name.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// The text defaults to empty, so a label without text shows as "text Name: " in the screen
    /// dump.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Text StepText(string name, Transform parent, string text)
    {
        Text label = Label(name, parent, text);
        label.gameObject.AddComponent<Animator>();
        return label;
    }

    /// <summary>
    /// The Image is added to the same object and linked as the AdRewardButton's buttonImage.
    /// </summary>
    static GameObject AdSet(string name, Transform parent)
    {
        GameObject set = Make(name, parent);
        set.AddComponent<AdRewardButton>().buttonImage = set.AddComponent<Image>();
        return set;
    }

    /// <summary>
    /// Adds an Image, a Button and a ClickSound but no listener; Listen attaches one afterwards.
    /// </summary>
    static GameObject Button(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        go.AddComponent<ClickSound>();
        return go;
    }

    static GameObject Listen(GameObject button, UnityAction action)
    {
        // The Button component must already be on the object, as Button(name, parent) ensures.
        button.GetComponent<Button>().onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// The handler receives the new script instance, so b =&gt; b.OnClick binds the click to that
    /// instance's method. Unlike the other Button helper, this one adds no ClickSound.
    /// </summary>
    static T Button<T>(string name, Transform parent, Func<T, UnityAction> handler) where T : Component
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        T script = go.AddComponent<T>();
        button.onClick.AddListener(handler(script));
        return script;
    }

    static T Toggle<T>(string name, Transform parent, bool isOn) where T : Component
    {
        GameObject go = Make(name, parent);
        // The Toggle's starting state is set before the script is added; callers reach the Toggle
        // through GetComponent on the returned script.
        go.AddComponent<Toggle>().isOn = isOn;
        return go.AddComponent<T>();
    }
}
