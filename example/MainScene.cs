/*
 * Builds by hand the objects and prefabs the game's scripts expect from the Main scene, assigning
 * each reference field directly. Build creates the managers first, giving ReferenceManager its
 * audio handler and Canvas prefab. It then adds ads placements, IAP products, remote-settings
 * defaults and input, and finally UtilityRefrences with the track, player and camera prefabs. The
 * Canvas prefab carries UIManager and a list of panel prefabs, each tagged with its own name. The
 * track is two patch prefabs, each holding a two-way obstacle chained to a one-way obstacle, with
 * trigger activators in front of them. Host.Start calls Build after resetting PlayerLoop and
 * before LoadScene.
 */
using System.Collections.Generic;
using System.Linq;
using RTL.Components;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// The Main scene and its prefabs, built from the game's own classes as the scene file would hold them.
/// Art is blank placeholders; values the scene would set are set as the code needs them.
/// </summary>
public static class MainScene
{
    /// <summary>
    /// Length of one track patch, used three ways: the spawner's PatchLength, the proximity
    /// trigger's detection distance and the head-start point offset, which is -48 + 2 = -46.
    /// </summary>
    public const float PatchLength = 48f;

    /// <summary>
    /// Twenty-four names, one for each mission row. BuildMissions reads them by index 0 to 23, so
    /// this array and its two Many(24, ...) calls must keep the same count.
    /// </summary>
    public static readonly string[] MissionNames =
    {
        "Reach 50m", "Play 5 times", "Collect 10 coins", "Unlock 3 heads", "Unlock 3 bodies", "Reach 100m",
        "Play 15 times", "Collect 20 coins", "Unlock 9 heads", "Unlock 6 bodies", "Reach 200m", "Play 50 times",
        "Collect 40 coins", "Unlock 18 heads", "Unlock 9 bodies", "Reach 300m", "Play 150 times", "Collect 60 coins",
        "Reach 600m", "Play 250 times", "Collect 100 coins", "Reach 1000m", "Play 500 times", "Collect 150 coins",
    };

    public static void Build()
    {
        var gameManager = Add<GameManager>(Obj("GameManager"));
        gameManager.ShouldPlayGamePlayMusic = true;
        Fill(gameManager);

        // The managers that ReferenceManager holds.
        var references = Obj("ReferenceManager");
        var referenceManager = Add<ReferenceManager>(references);
        referenceManager.currencyManager = Add<CurrencyManager>(references);
        referenceManager.heartsManager = Add<HeartsManager>(references);
        referenceManager.loginManager = Add<LoginManager>(references);
        referenceManager.audioHandler = BuildAudio();
        referenceManager.canvasPrefab = BuildCanvas();

        var ads = Add<AdsManager>(Obj("AdsManager"));
        // Three placements, one for each ad-kind flag. Each gets its own new UnityEvent as its
        // callback, so no two share listeners.
        ads.AdPlacements = new[]
        {
            new PlacementType { AdName = "StaticInterstitial", PlacementTag = "static_interstitial", IsStaticInterstitial = true, CallbackEvent = new UnityEvent() },
            new PlacementType { AdName = "VideoInterstitial", PlacementTag = "video_interstitial", IsVideoInterstitial = true, CallbackEvent = new UnityEvent() },
            new PlacementType { AdName = "RewardedVideo", PlacementTag = "rewarded_video", IsRewardedVideo = true, CallbackEvent = new UnityEvent() },
        };

        var iapObject = Obj("IAPManager");
        var iap = Add<IAPManager>(iapObject);
        var callbacks = Add<IapCallBakManager>(iapObject);
        // The products are listed in the same order as the callback methods OnIAP_1 to OnIAP_4,
        // and the Store builds four price labels to match.
        iap.Iaps = new[]
        {
            Product("remove_ads", UnityEngine.Purchasing.ProductType.NonConsumable, callbacks.OnIAP_1),
            Product("coins_5500", UnityEngine.Purchasing.ProductType.Consumable, callbacks.OnIAP_2),
            Product("coins_2500", UnityEngine.Purchasing.ProductType.Consumable, callbacks.OnIAP_3),
            Product("lives_5", UnityEngine.Purchasing.ProductType.Consumable, callbacks.OnIAP_4),
        };

        var remote = Add<RemoteSettingManager>(Obj("RemoteSettingManager"));
        // Default remote settings. Each value is a string array, here holding one entry each.
        remote._RemoteSettings = new List<RemoteSettingEntry>
        {
            new RemoteSettingEntry { key = "CrossPromoEnabled", value = new[] { "False" } },
            new RemoteSettingEntry { key = "CrossPromoVideos", value = new[] { "Null" } },
            new RemoteSettingEntry { key = "CrossPromoLinks", value = new[] { "https://play.google.com/store/apps/details?id=com.example.promo" } },
        };

        Add<GAManager>(Obj("GAManager"));
        var input = Add<InputHandler>(Obj("InputHandler"));
        // The particles object becomes a prefab first, and DestroyAfterTime is then added to that
        // prefab object, so the handler holds a prefab that already carries it.
        input.TapParticles = PlayerLoop.MakePrefab(Obj("TapParticles"));
        Add<DestroyAfterTime>(input.TapParticles);
        // The hit event is given an empty UnityEvent here rather than left unset.
        Add<EventManager>(Obj("EventManager")).OnPlayerHitWrongObstacle = new UnityEvent();

        var utility = Add<UtilityRefrences>(Obj("UtilityRefrences"));
        utility.AdsManager = ads;
        utility.IAPManager = iap;
        utility.RemoteSettingsManager = remote;
        utility.GameCentreManager = Add<GameCentreManager>(Obj("GameCentreManager"));
        utility.environmentSpawnManager = BuildTrack();
        utility.tutorialObstacle = BuildTutorialObstacle();
        utility.playerPrefab = BuildPlayer();
        utility.playerCameraPrefab = BuildFollowCamera();
        utility.startCameraScript = BuildStartCamera();
        utility.playerClone = PlayerLoop.MakePrefab(Add<PlayerCloneManager>(Obj("PlayerClone")));
        utility.WinParticles = Obj("WinParticles", null, false);

        var demo = Add<AdDemo>(Obj("AdDemo"));
        demo.adsManager = ads;
        demo.rewardPanel = Obj("AdDemoRewardPanel", demo.transform, false);

        var rtl = Add<UPersianTextExample>(Obj("RtlExample"));
        // upText is private, so it is set by reflection. The string must match the field name
        // exactly, or GetField returns null and the SetValue call throws.
        typeof(UPersianTextExample).GetField("upText", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(rtl, Add<HybridRtlText>(Obj("HybridRtlText", rtl.transform)));
    }

    static IapItem Product(string id, UnityEngine.Purchasing.ProductType type, UnityAction onBought)
    {
        var item = new IapItem { ProductId = id, Type = type };
        // AddListener adds a runtime listener, not a persistent one, so Host.Click's switched-off
        // check never sees purchase callbacks.
        item.OnPurchased.AddListener(onBought);
        return item;
    }

    static AudioHandler BuildAudio()
    {
        // The music source sits on the handler's own object and the sound-effect source on the
        // child Sfx. GetComponentsInChildren on the handler therefore returns both, which is why
        // Host.Screen filters the music out.
        var go = Obj("AudioHandler");
        var music = Add<AudioSource>(go);
        var handler = Add<AudioHandler>(go);
        handler.BgMusic = Clip("BgMusic", 120);
        handler.BgGamePlayMusic = Clip("BgGamePlayMusic", 120);
        handler.EmaraMusic = Clip("EmaraMusic", 120);
        handler.BgGameLostMusic = Clip("BgGameLostMusic", 120);
        // Music starts on the menu track, loops, and is not played on Awake.
        music.clip = handler.BgMusic;
        music.loop = true;
        music.playOnAwake = false;
        handler.MusicAudioSource = music;
        handler.sfxAudioSource = Add<AudioSource>(Obj("Sfx", go.transform));
        handler.sfxAudioSource.playOnAwake = false;
        // Bounds of the random pitch value, 0.05 to 0.1.
        handler.minRandomPitchVal = 0.05f;
        handler.maxRandomPitchVal = 0.1f;
        Fill(handler);
        return handler;
    }

    // The UI: the Canvas prefab with UIManager and one panel prefab for each tag the code uses.

    static GameObject BuildCanvas()
    {
        // The Canvas becomes a prefab only at the end, after every panel is attached and tagged,
        // and ReferenceManager stores that prefab.
        var canvas = Obj("Canvas");
        var ui = Add<UIManager>(canvas);
        ui.UICanvas = Add<Canvas>(canvas);
        ui.splash = Obj("Splash", canvas.transform);
        Label(ui.splash.transform, "SplashTitle", "LAVA HERO");
        ui.AdPanelFull = BuildCrossPromo();
        // Panels whose close buttons the scene wires straight to GameObject.SetActive(false).
        ui.LeaderBoardPanel = PlayerLoop.MakePrefab(Obj("LeaderBoard"));
        Label(ui.LeaderBoardPanel.transform, "Title", "LEADERBOARD");
        // Fourteen panel prefabs. Tutorial is the only one built inline from TutorialManager
        // alone.
        ui.Panels = new List<GameObject>
        {
            BuildMainMenu(), BuildHud(), BuildLooseScreen(), BuildMissions(), BuildSettings(), BuildShop(), BuildStore(),
            BuildReward(), Panel<TutorialManager>("Tutorial").gameObject, BuildRemoveAds(), BuildMissionNotifier(),
            BuildFireballStore(), BuildGameStats(), BuildCredits(),
        };
        // Each panel's tag is set to its object name, so the HUD panel gets the tag "HUD", and
        // renaming a panel changes its tag too.
        ui.Panels.ForEach(p => p.tag = p.name);
        return PlayerLoop.MakePrefab(canvas);
    }

    /// <summary>
    /// Every panel built this way is a prefab with the script T on its root, and Fill is then run
    /// on that script.
    /// </summary>
    static T Panel<T>(string name) where T : Component
    {
        var panel = Add<T>(PlayerLoop.MakePrefab(Obj(name)));
        Fill(panel);
        return panel;
    }

    /// <summary>
    /// The same builder serves the main menu (isMainMenu true) and the lose screen (false). Its
    /// reward icon is a ScaleRepeate child.
    /// </summary>
    static DailyRewardManager DailyReward(Transform parent, bool isMainMenu)
    {
        var reward = Sub<DailyRewardManager>(parent, "DailyReward");
        reward.isMainMenu = isMainMenu;
        reward.scaleAnimation = Sub<ScaleRepeate>(reward.transform, "RewardIcon");
        return reward;
    }

    static GameObject BuildMainMenu()
    {
        var menu = Panel<MainMenu>("MainMenu");
        menu.Hints = new[] { "Tap to move the glowing obstacle out of your way.", "Every 25m pays 5 gems.", "50 fire rubies make a heart." };
        menu.dailyRewardMainMenu = DailyReward(menu.transform, true);
        menu.listForNormalPlayer = new[] { Obj("NormalPlayerLook", menu.transform) };
        menu.listForPlayerOfTheDay = new[] { Obj("PlayerOfTheDayLook", menu.transform, false) };
        Label(menu.listForPlayerOfTheDay[0].transform, "Crown", "PLAYER OF THE DAY");
        Hints(menu.buyItemsText, menu.missionsText);
        Wire(menu.PlayButton, menu.OnPlayButton);
        var pod = Sub<PlayerOfTheDayUI>(menu.transform, "PlayerOfTheDay");
        pod.anim = Add<Animator>(pod.gameObject);
        // Idle loops, while Dethroned plays once and is given the pair 1f, ChangeNameNow.
        pod.anim.clips.Add(AnimClip("Idle", 1f, true));
        pod.anim.clips.Add(AnimClip("Dethroned", 1f, false, (1f, "ChangeNameNow")));
        // The name and score texts move under pod.parent, so they show and hide with it.
        pod.playerName.transform.SetParent(pod.parent.transform, false);
        pod.PlayerScore.transform.SetParent(pod.parent.transform, false);
        menu.playerOfDayUiScript = pod;
        Label(menu.transform, "Title", "LAVA HERO");
        return menu.gameObject;
    }

    static GameObject BuildHud()
    {
        var hud = Panel<HUD>("HUD");
        hud.ParticlesObjectives = Sub<ParticlesObjectives>(hud.transform, "ParticlesObjectives", false);
        // Three cheer objects, Cheer0 to Cheer2, go under the objectives object.
        hud.ParticlesObjectives.Texts = Many(3, i => Obj("Cheer" + i, hud.ParticlesObjectives.transform, false));
        hud.goTextScript = Sub<GoTextUi>(hud.transform, "GoText");
        // GoText gets a Text before its transform is cast to RectTransform on the next line; that
        // cast throws if the transform is a plain Transform.
        Add<Text>(hud.goTextScript.gameObject);
        hud.goTextScript.GoRectTransform = (RectTransform)hud.goTextScript.transform;
        // Tween settings: in (1, 1), out (0, 0), a 0.3 s tween after a 0.5 s delay.
        hud.goTextScript.MoveInValue = Vector2.one;
        hud.goTextScript.MoveOutValue = Vector2.zero;
        hud.goTextScript.TweenTime = 0.3f;
        hud.goTextScript.Delay = 0.5f;
        hud.Multiplier = Sub<MultiplierTweening>(hud.transform, "Multiplier", false);
        hud.Multiplier.coinsTweenObject = Sub<ScaleSizeAnim>(hud.Multiplier.transform, "Coins");
        // Nine power-up sprites, PowerUp0 to PowerUp8.
        hud.PowerUpIcon = Many(9, i => SpriteNamed("PowerUp" + i));
        return hud.gameObject;
    }

    // The hint popups' texts, so that they show on screen when they come up.
    static void Hints(GameObject buyItems, GameObject missions)
    {
        // The main menu and the lose screen both call this with their own popups, so the same two
        // labels appear on each.
        Label(buyItems.transform, "BuyItemsHint", "NEW HEADS AND BODIES IN THE SHOP!");
        Label(missions.transform, "MissionsHint", "COMPLETE MISSIONS FOR GEMS!");
    }

    static GameObject BuildLooseScreen()
    {
        var lose = Panel<LooseScreen>("LooseScreen");
        // The lose screen's own AudioSource takes whatever clip LoseScreenSfx holds at this point.
        Add<AudioSource>(lose.gameObject).clip = lose.LoseScreenSfx;
        lose.FireScaleAnimation = Sub<ScaleRepeate>(lose.transform, "FireIcon");
        // Five seconds for the continue offer.
        lose.continueTime = 5f;
        lose.dailyRewardLooseScreen = DailyReward(lose.transform, false);
        // The native ad image gets a Button so it can be pressed, for example with Host.Press, and
        // moves under its parent object.
        Add<Button>(lose.NativeAdImage.gameObject);
        lose.NativeAdImage.transform.SetParent(lose.NativeAdParent.transform, false);
        lose.ContinueText.SetActive(true);
        Hints(lose.buyItemsText, lose.missionsText);
        // The score texts move under their screens, so each shows and hides with the screen it
        // belongs to.
        lose.ContScoreText.transform.SetParent(lose.ContinueScreen.transform, false);
        lose.contTimeText.transform.SetParent(lose.ContinueScreen.transform, false);
        lose.ScoreText.transform.SetParent(lose.ReplayScreen.transform, false);
        return lose.gameObject;
    }

    static GameObject BuildMissions()
    {
        var missions = Panel<MissionsScript>("Missions");
        // The scroller gets a Viewport child with a Content child inside it, and the mission rows
        // go under Content.
        missions.Scroller.viewport = Obj("Viewport", missions.Scroller.transform).transform as RectTransform;
        missions.Scroller.content = Obj("Content", missions.Scroller.viewport).transform as RectTransform;
        // Rows are spaced 120 units apart downward: row 0 sits at y 0 and row 23 at y -2760. Each
        // row knows its index and the panel that handles it.
        missions.Missions = Many(24, i =>
        {
            var row = Sub<MissionObject>(missions.Scroller.content, "Mission" + i);
            row.MissionHandler = missions;
            row.MissionNumber = i;
            row.transform.localPosition = new Vector3(0, -120 * i, 0);
            return row;
        });
        // Each message pairs MissionNames[i] with mission number i and a reward of 10 gems.
        missions.Messages = Many(24, i => new DisplayMessages { Message = MissionNames[i], MissionNumber = i, gemAmount = 10 });
        return missions.gameObject;
    }

    static SocialButtonScript Social(Transform parent, string name)
    {
        var social = Sub<SocialButtonScript>(parent, name);
        social.Bar.SetActive(true);
        // The bar holds the gem reward, so it goes once the gems are paid.
        social.GemsText.transform.SetParent(social.Bar.transform, false);
        social.GemImage.transform.SetParent(social.Bar.transform, false);
        // The kind flags come from the name's prefix, so "RateUsReward" sets only isRateUs, and a
        // name with none of the three prefixes sets none.
        social.isFacebook = name.StartsWith("Facebook");
        social.isInstagram = name.StartsWith("Instagram");
        social.isRateUs = name.StartsWith("RateUs");
        return social;
    }

    static GameObject BuildSettings()
    {
        var settings = Panel<SettingsScript>("Settings");
        settings.facebookButtonScript = Social(settings.SettingsPanel.transform, "FacebookReward");
        settings.instagramButtonScript = Social(settings.SettingsPanel.transform, "InstagramReward");
        settings.rateUsButtonScript = Social(settings.SettingsPanel.transform, "RateUsReward");
        // The three background images are private fields read by reflection, and each moves under
        // SettingsPanel. The strings must match the field names, or GetField returns null and the
        // line below throws.
        foreach (var image in new[] { "VibrateImageBG", "SoundImageBG", "TutorialImageBG" })
            ((Component)typeof(SettingsScript).GetField(image, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(settings)).transform.SetParent(settings.SettingsPanel.transform, false);
        Label(settings.CreditsPanel.transform, "CreditsText", "A GAME BY EXAMPLE STUDIO");
        return settings.gameObject;
    }

    static GameObject BuildShop()
    {
        var shop = Panel<Shop>("Shop");
        shop.ItemScroller = Sub<ScrollSnap>(shop.transform, "ItemScroller");
        // The snap scroller drives the shop's ScrollRect with pages 1080 units wide, and the pages
        // go under a Pages content object.
        shop.ItemScroller.scrollRect = shop.ShopScroller;
        shop.ItemScroller.PageWidth = 1080;
        shop.ShopScroller.content = Obj("Pages", shop.ShopScroller.transform).transform as RectTransform;
        shop.ItemTweener = Sub<ShopItemAnimator>(shop.transform, "ItemUnlocked", false);
        // 18 head, 9 body and 10 perk sprites for the unlock animation.
        shop.ItemTweener.headItems = Many(18, i => SpriteNamed("Head" + i));
        shop.ItemTweener.bodyItems = Many(9, i => SpriteNamed("Body" + i));
        shop.ItemTweener.perkItems = Many(10, i => SpriteNamed("Perk" + i));
        // HeadsPage2's previousCount is 9, the tile count of HeadsPage1, and the two nine-tile
        // pages together match the 18 head sprites. The bodies page starts again at 0.
        shop.PanelInList = new List<ShopScrollPanel>
        {
            ShopPage(shop, "HeadsPage1", 0, false), ShopPage(shop, "HeadsPage2", 9, false), ShopPage(shop, "BodiesPage", 0, true),
        };
        // The perks page is built with zero tiles, and its ten perks are added separately below.
        var perksPage = ShopPage(shop, "PerksPage", 0, false, 0);
        shop.PanelInList.Add(perksPage);
        var perks = Add<PerksPanelHandler>(perksPage.gameObject);
        perks.ShopParent = shop;
        perks.ItemTweener = shop.ItemTweener;
        Fill(perks);
        // The display text starts hidden, and the direct-buy label moves under its button.
        perks.DisplayText.gameObject.SetActive(false);
        perks.DirectBuyButtonText.transform.SetParent(perks.DirectBuyButton.transform, false);
        // Ten perks. Indices 0 to 8 are named Perk0 to Perk8 and cost 300. Index 9 is PerkRandom,
        // flagged random and priced at Constants.RandomPerkValue.
        perks.Perks = Many(10, i =>
        {
            var perk = Obj(i < 9 ? "Perk" + i : "PerkRandom", perksPage.transform);
            Add<Button>(perk);
            Add<AudioSource>(perk).playOnAwake = false;
            var item = Add<PerkItem>(perk);
            item.PerksPanel = perks;
            item.MyIndex = i;
            item.isRandom = i == 9;
            item.MyPrice = i == 9 ? Constants.RandomPerkValue : 300;
            Fill(item);
            return item;
        });
        shop.PerksPanel = perks;
        // The not-enough-coins popup, with its sound and message label.
        var notEnough = Obj("NotEnoughCoins", shop.transform, false);
        Add<AudioSource>(notEnough).playOnAwake = false;
        Add<NotEnoughCoins>(notEnough).isNotEnoughCoins = true;
        Label(notEnough.transform, "Message", "NOT ENOUGH COINS");
        return shop.gameObject;
    }

    static ShopScrollPanel ShopPage(Shop shop, string name, int previousCount, bool bodies, int tiles = 9)
    {
        var page = Sub<ShopScrollPanel>(shop.ShopScroller.content, name);
        page.previousCount = previousCount;
        // Locked tiles use a dark grey of 0.3 and unlocked ones white.
        page.lockedColor = new Color(0.3f, 0.3f, 0.3f);
        page.UnlockedColor = Color.white;
        page.watchAdButton = Obj("WatchAdButton", page.transform, false);
        // The ads-left label starts empty, so Host.Screen leaves it out until text is set.
        Label(page.watchAdButton.transform, "AdsLeft", "");
        page.Tiles = Enumerable.Range(0, tiles).Select(i =>
        {
            var tile = Obj(name + "Tile" + i, page.transform);
            Add<Button>(tile);
            var item = Add<ShopItem>(tile);
            item.shopPanel = page;
            item.myIndex = i;
            item.IsColorMesh = bodies;
            item.isBody = bodies;
            item.isHead = !bodies;
            // Only the last tile is watch-to-unlock: with the default 9 tiles that is tile 8, and
            // with 0 tiles there is none. Heads and bodies pages differ only in the flags set from
            // bodies.
            item.isWatchToUnlock = i == tiles - 1;
            Fill(item);
            return item;
        }).ToList();
        return page;
    }

    static GameObject BuildStore()
    {
        var store = Panel<Store>("Store");
        store.HeartAnimation = Sub<HeartHandler>(store.transform, "HeartAnimation", false);
        store.PanelDisplayText.transform.SetParent(store.NotificationPanel.transform, false);
        // Four price labels, all reading "BUY" at first.
        store.pricesText = Many(4, i => Label(store.transform, "Price" + i, "BUY"));
        // The remove-ads button is wired persistently to OnIAP with argument 0. Because it is
        // persistent, this entry is what Host.Click checks before allowing OnIAP 0.
        UnityEventTools.AddIntPersistentListener(store.RemoveAdButton.onClick, store.OnIAP, 0);
        Add<ButtonClickSoundEffect>(store.RemoveAdButton.gameObject);
        // HeartUI goes on the store panel, with a hearts label that starts at "0".
        Add<HeartUI>(store.gameObject).HeartText = Label(store.transform, "Hearts", "0");
        return store.gameObject;
    }

    static GameObject BuildReward()
    {
        var reward = Panel<RewardScreen>("Reward");
        // The reward screen also gets HudElements on its root.
        Add<HudElements>(reward.gameObject);
        return reward.gameObject;
    }

    static GameObject BuildRemoveAds()
    {
        // A plain prefab with no script. Its offer text uses
        // Constants.NumberOfLivesRewardedOneRemoveAds.
        var panel = PlayerLoop.MakePrefab(Obj("RemoveAds"));
        Label(panel.transform, "Offer", "REMOVE ADS AND GET " + Constants.NumberOfLivesRewardedOneRemoveAds + " LIVES");
        return panel;
    }

    static GameObject BuildMissionNotifier()
    {
        var notifier = Panel<MissionNotifier>("MissionNotifier");
        // Notifier tween: in at y 800, out at y 1200, with a 2 s delay and a 0.3 s tween. Its gem
        // count and description move under the notifier transform.
        notifier.MoveInValue = new Vector3(0, 800, 0);
        notifier.MoveOutValue = new Vector3(0, 1200, 0);
        notifier.Delay = 2f;
        notifier.TweenTime = 0.3f;
        notifier.NoOfGemsText.transform.SetParent(notifier.notifier, false);
        notifier.Description.transform.SetParent(notifier.notifier, false);
        return notifier.gameObject;
    }

    static GameObject BuildFireballStore()
    {
        var fireballs = Panel<FireRubyBarHandler>("FireballStore");
        // The panel's AudioSource is created here and stored as mySource, silent on start.
        fireballs.mySource = Add<AudioSource>(fireballs.gameObject);
        fireballs.mySource.playOnAwake = false;
        fireballs.HeartAnimation = Sub<HeartHandler>(fireballs.transform, "HeartAnimation", false);
        // Both ruby bars top out at Constants.MaximumFireballsPerLife.
        fireballs.RubyBar.maxValue = Constants.MaximumFireballsPerLife;
        fireballs.RubyBarGlow.maxValue = Constants.MaximumFireballsPerLife;
        return fireballs.gameObject;
    }

    static GameObject BuildGameStats()
    {
        var stats = Panel<GameStatsHandler>("GameStats");
        // The same three social buttons as in Settings, but parented straight to the stats panel.
        stats.facebookButtonScript = Social(stats.transform, "FacebookReward");
        stats.instagramButtonScript = Social(stats.transform, "InstagramReward");
        stats.rateUsButtonScript = Social(stats.transform, "RateUsReward");
        return stats.gameObject;
    }

    static GameObject BuildCredits()
    {
        var credits = PlayerLoop.MakePrefab(Obj("Credits"));
        // Two credit items: the message, flagged isMessage, with target y 300, and the team line
        // with target y 600.
        var message = Add<CreditsItem>(Obj("ThanksMessage", credits.transform));
        message.isMessage = true;
        message.targetPosition = new Vector3(0, 300, 0);
        Label(message.transform, "Text", "THANKS FOR PLAYING");
        var names = Add<CreditsItem>(Obj("Team", credits.transform));
        names.targetPosition = new Vector3(0, 600, 0);
        Label(names.transform, "Text", "EXAMPLE STUDIO");
        return credits;
    }

    static GameObject BuildCrossPromo()
    {
        var promo = Panel<CrossPromoButton>("CrossPromo");
        // PlayAd lives on the same object as the promo button, linked to it through
        // crossPromoButton and given a ScaleTween there.
        var play = Add<PlayAd>(promo.gameObject);
        play.crossPromoButton = promo;
        play.tweenObject = Add<ScaleTween>(promo.gameObject);
        play.shouldShowLoading = true;
        Fill(play);
        // The click button starts switched off. Because Wire adds a persistent listener,
        // Host.Click refuses OnPromoClicked on CrossPromo until the button becomes interactable.
        play.ButtonForClick.interactable = false;
        Wire(play.ButtonForClick, promo.OnPromoClicked);
        return promo.gameObject;
    }

    /// <summary>A button whose press the editor wires to the method, with the click sound.</summary>
    static void Wire(Button button, UnityAction method)
    {
        // Persistent listeners are stored on the event itself, unlike AddListener ones, and only
        // these are read by Host.Click's check. The click-sound component goes on the button's
        // object.
        UnityEventTools.AddPersistentListener(button.onClick, method);
        Add<ButtonClickSoundEffect>(button.gameObject);
    }

    // The track: the tutorial obstacle, two patch prefabs, the player and the cameras.

    static EnvironmentSpawnManager BuildTrack()
    {
        // Two patches spawn at the start, each PatchLength long.
        var spawner = Add<EnvironmentSpawnManager>(Obj("EnvironmentSpawnManager"));
        spawner.PatchLength = PatchLength;
        spawner.InitialSpawnCount = 2;
        var patches = new List<EnvironmentPatch> { BuildPatch("PatchA", 18, 36), BuildPatch("PatchB", 22, 40) };
        // Four difficulty brackets, each holding both patches. ToList gives every bracket its own
        // separate list.
        spawner.EnvironmnetPatchPrefabs = Many(4, i => new EnvironmentPrefabDiffBracket { environList = patches.ToList() }).ToList();
        // Only bracket 0 is active, with chance 100; the other three have chance 0, and every cap
        // is 100.
        spawner.DifficultyChance = Many(4, i => new DifficultyChanceType { chance = i == 0 ? 100 : 0, cap = 100, isActive = i == 0 }).ToList();
        return spawner;
    }

    static EnvironmentPatch BuildPatch(string name, float twoWayAt, float oneWayAt)
    {
        var root = PlayerLoop.MakePrefab(Obj(name));
        var patch = Add<EnvironmentPatch>(root);
        patch.myDiffRating = Constants.EnvironmentDifficultyRating.Easy;
        // The proximity trigger is inverse, checks every 0.1 s over PatchLength and starts not
        // running. When it fires, it calls the patch's ProxyTrigger through a runtime listener.
        var trigger = Add<ProximityTrigger>(Obj("ProximityTrigger", root.transform));
        trigger.isInverse = true;
        trigger.detectionDistance = PatchLength;
        trigger.checkFreqency = 0.1f;
        trigger.isRunning = false;
        trigger.onTriggeredEvent = new UnityEvent();
        trigger.onTriggeredEvent.AddListener(patch.ProxyTrigger);
        patch.myProxyTrigger = trigger;
        // One head-start spawn point, built with offsets -PatchLength + 2 = -46 and 1.
        Add<HeadStartSpawnPointsHandler>(root).SpawnPoints = new[] { Obj("HeadStartPoint", root.transform, true, -PatchLength + 2, 1).transform };
        // The one-way obstacle is built first so the two-way one can take it as nextObstacle. In
        // PatchA they sit at offsets -18 (two-way) and -36 (one-way), and in PatchB at -22 and
        // -40.
        var oneWay = BuildObstacle(root.transform, "OneWayObstacle", Constants.ObstacleType.OneWay, oneWayAt, null);
        BuildObstacle(root.transform, "TwoWayObstacle", Constants.ObstacleType.TwoWay, twoWayAt, oneWay);
        return patch;
    }

    static Obstacle BuildObstacle(Transform patch, string name, Constants.ObstacleType type, float distance, Obstacle next)
    {
        // The obstacle is placed at -distance and its activator at -distance + 6, so an obstacle
        // at -18 has its activator at -12.
        var obstacle = Add<Obstacle>(Obj(name, patch, true, -distance));
        obstacle.obstacleType = type;
        // positionToReach is (0, 6, 0). The Target child holds the blocking collider, and the
        // SpawnPoint child is built at offsets -3, 1.
        obstacle.positionToReach = new Vector3(0, 6, 0);
        obstacle.targetParent = Obj("Target", obstacle.transform);
        Blocker(obstacle.targetParent.transform);
        obstacle.spawnPointForPlayer = Obj("SpawnPoint", obstacle.transform, true, -3, 1);
        obstacle.nextObstacle = next;
        obstacle.CanShakeCamera = true;
        Add<ShakeCameraOnOstacleHit>(obstacle.gameObject);
        Fill(obstacle);
        var activator = Add<ObstacleActivator>(Obj(name + "Activator", patch, true, -distance + 6));
        activator.myObstacle = obstacle;
        Trigger(activator.gameObject);
        return obstacle;
    }

    static void Blocker(Transform parent)
    {
        // The blocker is a 1×2×4 box collider whose ObstacleHit is set to affect the player, built
        // at offsets 0, 1 inside its parent.
        var blocker = Obj("Blocker", parent, true, 0, 1);
        Add<ObstacleHit>(blocker).CanEffectPlayer = true;
        Add<BoxCollider>(blocker).size = new Vector3(1, 2, 4);
    }

    static void Trigger(GameObject go)
    {
        // Activators use a 1×6×6 trigger box centred one unit up; as a trigger it reports overlaps
        // instead of blocking.
        var box = Add<BoxCollider>(go);
        box.isTrigger = true;
        box.size = new Vector3(1, 6, 6);
        box.center = new Vector3(0, 1, 0);
    }

    static TutorialObstacle BuildTutorialObstacle()
    {
        // The tutorial obstacle sits at -8 with its activator at -4, a 4-unit gap instead of the 6
        // used on patches. It gets no spawn point or next obstacle here.
        var tutorial = Add<TutorialObstacle>(Obj("TutorialObstacle", null, true, -8));
        tutorial.obstacleType = Constants.ObstacleType.OneWay;
        tutorial.positionToReach = new Vector3(0, 6, 0);
        tutorial.targetParent = Obj("Target", tutorial.transform);
        Blocker(tutorial.targetParent.transform);
        Fill(tutorial);
        var activator = Add<TutorialObstacleActivator>(Obj("TutorialObstacleActivator", null, true, -4));
        activator.myObstacle = tutorial;
        Trigger(activator.gameObject);
        return tutorial;
    }

    static PlayerScript BuildPlayer()
    {
        // The player prefab is tagged Constants.Player_Tag. Its animator gets a looping 1 s Idle
        // clip and a looping 0.6 s Run clip, and maxSpeed is 5.
        var root = PlayerLoop.MakePrefab(Obj("Player", null, true, 0, 1));
        root.tag = Constants.Player_Tag;
        Add<Rigidbody>(root);
        Add<CapsuleCollider>(root);
        var player = Add<PlayerScript>(root);
        player.maxSpeed = 5f;
        player.animator = Add<Animator>(root);
        player.animator.clips.Add(AnimClip("Idle", 1f, true));
        player.animator.clips.Add(AnimClip("Run", 0.6f, true));
        player.playerBody = Add<MeshRenderer>(Obj("Body", root.transform));
        player.playeBodyMesh = Obj("BodyMesh", player.playerBody.transform).transform;
        // The invincibility timer is built at offsets 0, 2.5, shows its count in a TextMesh and
        // has a 5 s tick clip. The head-start particles carry a 2 s whoosh clip, and both sources
        // are silent on start.
        var timer = Obj("InvincibilityTimer", root.transform, false, 0, 2.5f);
        player.invincibilityTimer = Add<InvincibilityTimer>(timer);
        player.invincibilityTimer.myText = Add<TextMesh>(timer);
        player.invincibilityTimer.mySource = Add<AudioSource>(timer);
        player.invincibilityTimer.mySource.playOnAwake = false;
        player.invincibilityTimer.mySource.clip = Clip("InvincibilityTick", 5);
        player.HeadStartParticles = Obj("HeadStartParticles", root.transform, false);
        var particles = Add<HeadStartParticles>(player.HeadStartParticles);
        particles.mySource = Add<AudioSource>(player.HeadStartParticles);
        particles.mySource.playOnAwake = false;
        particles.mySource.clip = Clip("Whoosh", 2);
        return player;
    }

    static PlayerCameraFollow BuildFollowCamera()
    {
        // The follow-camera root is built at 8, 6 with smoothness 5, death-camera speed 2 and
        // rotations 25 and -90. Its 1 s CameraIntro clip is given the pair 1f,
        // EndCameraStartAnimation.
        var root = PlayerLoop.MakePrefab(Obj("PlayerCamera", null, true, 8, 6));
        var follow = Add<PlayerCameraFollow>(root);
        follow.Smoothness = 5f;
        follow.PlayerDeathCameraSpeed = 2f;
        follow.RotationX = 25f;
        follow.RotationY = -90f;
        var animator = Add<Animator>(root);
        animator.clips.Add(AnimClip("CameraIntro", 1f, false, (1f, "EndCameraStartAnimation")));
        // The actual Camera sits on the child next to CameraZoominOnDeath, which links back to the
        // follow script. Host.Screen finds this Camera with GetComponentInChildren.
        var child = Obj("Camera", root.transform);
        Add<Camera>(child);
        var zoom = Add<CameraZoominOnDeath>(child);
        zoom.CameraFollow = follow;
        follow._ChildCamera = zoom;
        return follow;
    }

    static StartCameraScript BuildStartCamera()
    {
        // The start camera has its Camera on the root and a 2 s StartCameraIntro clip paired with
        // 2f, ActivatePlayerCamera.
        var root = PlayerLoop.MakePrefab(Obj("StartCamera", null, true, -10, 4, 8));
        var start = Add<StartCameraScript>(root);
        Add<Camera>(root);
        var animator = Add<Animator>(root);
        animator.clips.Add(AnimClip("StartCameraIntro", 2f, false, (2f, "ActivatePlayerCamera")));
        return start;
    }
}
