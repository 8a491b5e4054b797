// The game's four scenes, built as a Unity scene file would hold them: the objects and filled fields that the
// scripts look up or are given, and the prefabs they instantiate. Sprites, clips and textures are blank
// placeholders named as the scripts match them; there is no art.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

/// <summary>
/// Each scene is a builder method that Register hands to UnityHost together with an index and a
/// name; the builders create plain GameObjects and fill the scripts' public fields by hand.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// GamePlayController loads scene 1 for the menu, so Menu has to stay at index 1.
    /// </summary>
    public const int StartUp = 0, Menu = 1, GamePlay = 2, PlayGames = 3;
    /// <summary>
    /// GunStore and each play-mode series both build their gun sprites from this list, so sprite i
    /// carries the same name in both.
    /// </summary>
    static readonly string[] gunNames = { "M 107", "MK 11", "AK 47", "M 16", "HK MP5", "M4A 1" };

    public static void Register()
    {
        // The StartUp scene holds a single object carrying PlayServiceStartup.
        UnityHost.AddScene(StartUp, "StartUp", () => Obj("PlayServiceStartup").AddComponent<PlayServiceStartup>());
        UnityHost.AddScene(Menu, "MainMenu", BuildMenu);
        UnityHost.AddScene(GamePlay, "GamePlay", BuildGamePlay);
        UnityHost.AddScene(PlayGames, "PlayServices", BuildPlayGames);
    }

    /// <summary>
    /// With a parent given, SetParent(parent, false) keeps the new object's local position and
    /// rotation; with no parent, the object stays a scene root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }
    static T Add<T>(string name, Transform parent) where T : Component, new() => Obj(name, parent).AddComponent<T>();
    static Text Txt(string name, Transform parent) => Add<Text>(name, parent);
    static Image Img(string name, Transform parent) => Add<Image>(name, parent);
    /// <summary>
    /// Sprites and clips carry only a name, and that name is what Show prints in brackets.
    /// </summary>
    static Sprite Spr(string name) => new Sprite { name = name };
    static Sprite[] Sprites(params string[] names) => names.Select(Spr).ToArray();
    static AudioClip Clip(string name) => new AudioClip { name = name };
    /// <summary>
    /// Adds the AudioSource before the script, so both end up on the same object.
    /// </summary>
    static T Sounding<T>(GameObject go) where T : Component, new()
    {
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }
    /// <summary>
    /// Every button is an object with an Image, a child Text named "Text" and a Button, so
    /// GetComponentInChildren&lt;Text&gt; finds its label.
    /// </summary>
    static Button Btn(string name, Transform parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<Image>();
        Txt("Text", go.transform);
        return go.AddComponent<Button>();
    }
    /// <summary>
    /// The CanvasGroup lets a panel be hidden by its alpha; Show skips a branch whose group is at
    /// alpha 0.
    /// </summary>
    static GameObject Panel(string name, Transform parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<CanvasGroup>();
        return go;
    }

    /// <summary>
    /// The popup is a prefab for GameController to instantiate; its text and button fields point at
    /// the prefab's own children.
    /// </summary>
    static GameObject PopUpPrefab()
    {
        var go = UnityHost.Prefab("PopUp");
        var p = Sounding<PopUp>(go);
        p.title = Txt("Title", go.transform);
        p.msg = Txt("Message", go.transform);
        p.buttonText = Btn("Button", go.transform).GetComponentInChildren<Text>();
        p.clicked = Clip("click");
        p.popupSound = Clip("popup");
        return go;
    }

    /// <summary>
    /// One builder serves both result screens: lost adds GameOver beside GameUp and names the
    /// button Continue rather than Collect.
    /// </summary>
    static GameObject ResultPrefab(string name, bool lost)
    {
        var go = UnityHost.Prefab(name);
        if (lost) go.AddComponent<GameOver>();
        var up = go.AddComponent<GameUp>();
        var t = go.transform;
        up.LevelRewardCash = Txt("LevelRewardCash", t);
        up.LevelRewardGold = Txt("LevelRewardGold", t);
        up.BonusRewardCash = Txt("BonusRewardCash", t);
        up.XPReward = Txt("XPReward", t);
        up.XPNeededTxt = Txt("XPNeeded", t);
        up.LvLTxt = Txt("Level", t);
        up.ScoreTxt = Txt("Score", t);
        up.xpBar = Img("XPBar", t);
        up.CollectButtton = Btn(lost ? "Continue" : "Collect", t).gameObject;
        up.LvLParticles = Add<ParticleSystem>("LevelUpParticles", t);
        return go;
    }

    static void BuildMenu()
    {
        // The services come first, so that their Start has run when the menu's scripts call them.
        Obj("AllAds").AddComponent<AllAds>();
        // Analytics and notifications are roots as well, created alongside AllAds before the menu
        // scripts.
        Obj("GoogleAnalytics").AddComponent<GoogleAnalyticsV4>();
        Obj("NotificationManager").AddComponent<NotificationManager>();
        // The canvas is a root, and GameController with all its UI sits under it.
        var canvas = Obj("Canvas").transform;
        // The popup prefab is made first so it can be assigned to gc.popup below.
        var popup = PopUpPrefab();

        var gcObj = Obj("GameController", canvas);
        var gc = gcObj.AddComponent<GameController>();
        // The header's texts, bars and back button become GameController's display fields.
        var header = Obj("Header", gcObj.transform).transform;
        gc.cashTxt = Txt("Cash", header);
        gc.goldTxt = Txt("Gold", header);
        gc.lvlTxt = Txt("Level", header);
        gc.xpText = Txt("XP", header);
        gc.xpBar = Img("XPBar", header);
        gc.energyBar = Img("EnergyBar", header);
        gc.scoreTxt = Txt("Score", header);
        gc.PowerUpText = Txt("PowerUps", header);
        gc.callback = Txt("Callback", header);
        gc.backBtnTxt = Btn("BackButton", header).GetComponentInChildren<Text>();
        gc.CashEffect = Add<ParticleSystem>("CashEffect", gcObj.transform);
        gc.GoldEffect = Add<ParticleSystem>("GoldEffect", gcObj.transform);
        gc.Claim = Obj("Claim", gcObj.transform);
        gc.popup = popup;
        // The won and lost result screens are separate prefabs built by ResultPrefab.
        gc.GameUp = ResultPrefab("GameUp", false);
        gc.GameOver = ResultPrefab("GameOver", true);

        var menus = Obj("Menus", gcObj.transform).transform;
        // Menues keeps this order, so Menues[0] is MainMenu and Menues[9] is MoreGames.
        string[] menuNames = { "MainMenu", "SeasonSelection", "LevelSelection", "Tasks", "GunStore", "GameStore", "HealthPacks", "Settings", "DailySpin", "MoreGames" };
        gc.Menues = menuNames.Select(n => Panel(n, menus)).ToArray();
        // Looks a panel up by name; First throws if the name is not in menuNames.
        GameObject M(string n) => gc.Menues.First(m => m.name == n);
        gc.LiveDeerObj = Obj("LiveDeer", M("LevelSelection").transform);
        var tasks = M("Tasks").transform;
        // Tasks[0] holds the daily tasks and Tasks[1] the achievements, which get the four entries
        // below.
        gc.Tasks = new[] { Panel("DailyTasks", tasks), Panel("GameAch", tasks) };
        // Each entry gives a name, a kill_type, a goal setter, a reward type and an amount;
        // DeerKills counts "deer" up to 10 and rewards 500 cash.
        Achievement("DeerKills", gc.Tasks[1].transform, "deer", a => a.totalKill = 10, "cash", 500);
        Achievement("CashAchievement", gc.Tasks[1].transform, "ach_cash", a => a.totalCash = 5000, "gold", 20);
        Achievement("GoldAchievement", gc.Tasks[1].transform, "ach_gold", a => a.totalGold = 100, "cash", 1000);
        Achievement("LevelAchievement", gc.Tasks[1].transform, "ach_level", a => a.totalLevel = 5, "gold", 50);

        var clicks = Sounding<ButtonClickActions>(Obj("ButtonClickActions", canvas));
        clicks.ClickSound = Clip("click");
        // The music source is a child of the ButtonClickActions object, not of the canvas.
        clicks.MusicSource = Add<AudioSource>("Music", clicks.transform);
        clicks.MusicSource.clip = Clip("music");
        var settings = M("Settings").transform;
        // The sound and music toggles sit in the Settings panel.
        clicks.Sounds = Add<Toggle>("SoundToggle", settings);
        clicks.Musics = Add<Toggle>("MusicToggle", settings);

        BuildGunStore(M("GunStore"));
        BuildGameStore(M("GameStore"));
        BuildHealthPacks(M("HealthPacks"));
        // Season selection reaches into both panels: the buttons go on the season menu, and the
        // background and weather go on the level menu.
        BuildSeasons(M("SeasonSelection").transform, M("LevelSelection").transform);
        BuildPlayModes(M("LevelSelection").transform);

        var profile = Obj("Profile", M("MainMenu").transform);
        var board = profile.AddComponent<LeaderBoardManager>();
        board.UserName = Txt("UserName", profile.transform);
        board.UserIcon = Img("UserIcon", profile.transform);
        // A 64 by 64 texture stands in as the default user icon.
        board.defaultTexture = new Texture2D(64, 64) { name = "DefaultIcon" };

        var tutorial = Obj("Tutorial", gcObj.transform).AddComponent<TutorialGame>();
        // Three step objects and one Hand object sit under the tutorial.
        tutorial.Steps = new[] { "step_1", "step_2", "step_3" }.Select(n => Obj(n, tutorial.transform)).ToArray();
        tutorial.Objects = new[] { Obj("Hand", tutorial.transform) };

        var effects = Obj("UIEffects", canvas).AddComponent<UIEffects>();
        effects.CashEffect = Add<ParticleSystem>("CashEffect", effects.transform);
        effects.GoldEffect = Add<ParticleSystem>("GoldEffect", effects.transform);
        effects.EnergyEffect = Add<ParticleSystem>("EnergyEffect", effects.transform);

        var more = M("MoreGames").transform;
        // The slider's ScrollRect is on its own object, and the grid layout is on its Content
        // child.
        var slider = Obj("Slider", more).AddComponent<DynamicHorizontalSlider>();
        slider.scrollRect = slider.gameObject.AddComponent<ScrollRect>();
        slider.scrollContent = (RectTransform)Obj("Content", slider.transform).transform;
        slider.gridLayout = slider.scrollContent.gameObject.AddComponent<GridLayoutGroup>();
        // The content and each cell are both 200 by 200, with three items.
        slider.scrollContent.sizeDelta = new Vector2(200, 200);
        slider.noOfItems = 3;
        slider.cellPos = new Rect(0, 0, 200, 200);
        // The item prefab is made inactive before its ScrollItem is added.
        var item = UnityHost.Prefab("ScrollItem");
        item.SetActive(false);
        var scrollItem = item.AddComponent<ScrollItem>();
        scrollItem.indexText = Txt("Index", item.transform);
        // Each item keeps a reference back to the slider that owns it.
        scrollItem.dynamicScrollView = slider;
        slider.item = item;

        // These three objects are scene roots.
        Obj("LoadXML").AddComponent<LoadXML>();
        Obj("PlayerLevels").AddComponent<PlayerLevels>();
        Obj("GameControllerSingleton").AddComponent<GameControllerSingleton>();
    }

    /// <summary>
    /// goal sets the single target field that matches kind, for example totalGold for "ach_gold".
    /// </summary>
    static void Achievement(string name, Transform parent, string kind, System.Action<GameAchievementComponents> goal, string reward, int value)
    {
        var a = Sounding<GameAchievementComponents>(Obj(name, parent));
        a.TaskTitle = Txt("Title", a.transform);
        a.rewardText = Txt("Reward", a.transform);
        a.taskStatus = Txt("Status", a.transform);
        a.bar = Img("Bar", a.transform);
        a.btn = Btn("ClaimButton", a.transform);
        a.RewardIcon = Img("RewardIcon", a.transform);
        a.iconCash = Spr("Cash");
        a.icooGold = Spr("Gold");
        a.clicked = Clip("click");
        a.Completed = Clip("completed");
        a.Collected = Clip("collected");
        // kill_type is set before goal runs; goal then sets only its own total.
        a.kill_type = kind;
        goal(a);
        a.TypeOfReward = reward;
        a.RewardValue = value;
    }

    /// <summary>
    /// GameDataReader and GunStore share the GunStore panel; the reader fills AllGuns in its Awake.
    /// </summary>
    static void BuildGunStore(GameObject menu)
    {
        var t = menu.transform;
        menu.AddComponent<GameDataReader>();
        var store = Sounding<GunStore>(menu);
        store.CurrentGunName = Txt("GunName", t);
        store.CurrentGunPrice = Txt("GunPrice", t);
        store.priceIcon = Img("PriceIcon", t);
        store.cashIcon = Spr("CashIcon");
        store.goldIcon = Spr("GoldIcon");
        store.buyBtn = Btn("BuyButton", t);
        store.buySprite = Spr("Buy");
        store.equipSprite = Spr("Equip");
        store.equippedSprite = Spr("Equipped");
        store.clicksound = Clip("click");
        // The sniper and rifle contents are separate objects, switched by the SniperTab and
        // RifleTab buttons.
        store.SniperContent = Obj("SniperGuns", t);
        store.RifleContent = Obj("RifleGuns", t);
        store.rangeBar = Img("Range", t);
        store.clipBar = Img("Clip", t);
        store.accuracyBar = Img("Accuracy", t);
        store.damageBar = Img("Damage", t);
        store.GunImg = Img("GunImage", t);
        // The gun sprites are named from gunNames, in that order.
        store.GunSprites = Sprites(gunNames);
        store.selected = Spr("Selected");
        store.unselected = Spr("Unselected");
        store.SniperGuns = Btn("SniperTab", t);
        store.RifleGuns = Btn("RifleTab", t);
    }

    /// <summary>
    /// IAPs and InappStore share the GameStore panel.
    /// </summary>
    static void BuildGameStore(GameObject menu)
    {
        var t = menu.transform;
        menu.AddComponent<IAPs>();
        var store = Sounding<InappStore>(menu);
        string[] tabs = { "CashPacks", "GoldPacks", "OfferPacks", "FeaturedPacks" };
        // packs[i] and Btns[i] share a tab index, so index 1 is GoldPacks in both.
        store.packs = tabs.Select(n => Obj(n, t)).ToArray();
        var tabBar = Obj("Tabs", t).transform;
        store.Btns = tabs.Select(n => Btn(n, tabBar)).ToArray();
        store.selected = Spr("Selected");
        store.unselected = Spr("Unselected");
        store.clicksound = Clip("click");
        // V makes a Text named by what plus a 1-based number under a pack tab; V(0, 2, "Price") is
        // Price3 under CashPacks.
        Text V(int tab, int i, string what) => Txt(what + (i + 1), store.packs[tab].transform);
        store.CashUI = Enumerable.Range(0, 3).Select(i => new InappStore.cash_UI { UI_value = V(0, i, "Value"), UI_price = V(0, i, "Price") }).ToArray();
        store.GoldUI = Enumerable.Range(0, 3).Select(i => new InappStore.gold_UI { UI_value = V(1, i, "Value"), UI_price = V(1, i, "Price") }).ToArray();
        store.OfferUI = Enumerable.Range(0, 3).Select(i => new InappStore.offer_UI { UI_value = V(2, i, "Value"), UI_price = V(2, i, "Price") }).ToArray();
        store.FeaturedUI = Enumerable.Range(0, 3).Select(i => new InappStore.featured_UI { UI_value = V(3, i, "Value"), UI_price = V(3, i, "Price") }).ToArray();
        // PriceText lists six price objects: the three cash prices, renamed cp_1 to cp_3, then the
        // three gold prices, renamed gp_1 to gp_3; the offer and featured prices are left out.
        store.PriceText = store.CashUI.Select((ui, i) => { ui.UI_price.name = "cp_" + (i + 1); return ui.UI_price.gameObject; })
            .Concat(store.GoldUI.Select((ui, i) => { ui.UI_price.name = "gp_" + (i + 1); return ui.UI_price.gameObject; })).ToArray();
    }

    static void BuildHealthPacks(GameObject menu)
    {
        var t = menu.transform;
        var packs = Sounding<HealthPacks>(menu);
        string[] tabs = { "HP", "Armor", "Missile" };
        // Tab i lines up with PowerUpsSprite[i]: HP with Healthpack, Armor with Armor, Missile
        // with Missile.
        packs.packs = tabs.Select(n => Obj(n, t)).ToArray();
        var tabBar = Obj("Tabs", t).transform;
        packs.Btns = tabs.Select(n => Btn(n, tabBar)).ToArray();
        packs.selected = Spr("Selected");
        packs.unselected = Spr("Unselected");
        packs.clicksound = Clip("click");
        packs.PowerUpsSprite = Sprites("Healthpack", "Armor", "Missile");
        packs.PowerUpsImage = Img("PowerUpImage", t);
        packs.PowerUpCounter = Txt("PowerUpCount", t);
    }

    static void BuildSeasons(Transform seasonMenu, Transform levelMenu)
    {
        // The LevelSelection script sits on a Seasons child of the season menu.
        var seasons = Sounding<LevelSelection>(Obj("Seasons", seasonMenu).gameObject);
        seasons.clicksound = Clip("click");
        seasons.spring = Btn("Spring", seasonMenu);
        seasons.snow = Btn("Snow", seasonMenu);
        seasons.LevelImage = Img("Background", levelMenu);
        // The backgrounds follow the spring, snow, autumn order.
        seasons.LevelSpritesBG = Sprites("SpringBackground", "SnowBackground", "AutumnBackground");
        seasons.springImage = Spr("Spring");
        seasons.snowImage = Spr("Snow");
        seasons.autumnImage = Spr("Autumn");
        var weather = Obj("Weather", levelMenu).transform;
        seasons.seasonImage = Img("SeasonImage", weather);
        seasons.temperatureText = Txt("Temperature", weather);
        seasons.fogText = Txt("Fog", weather);
        seasons.humidityText = Txt("Humidity", weather);
        seasons.visibilityText = Txt("Visibility", weather);
        // The level header's UIManager gets season, series and level texts.
        var ui = Obj("LevelHeader", levelMenu).AddComponent<UIManager>();
        ui.seasonText = Txt("Season", ui.transform);
        ui.seriesText = Txt("Series", ui.transform);
        ui.levelText = Txt("Level", ui.transform);
    }

    static void BuildPlayModes(Transform levelMenu)
    {
        var modes = Sounding<PlayModes>(Obj("PlayModes", levelMenu));
        var t = modes.transform;
        modes.click = Clip("click");
        modes.sunnyIcon = Spr("Sunny");
        modes.cloudyIcon = Spr("Cloudy");
        modes.PlayGameBtn = Btn("PlayButton", t);
        modes.SniperSeriesBtn = Btn("SniperSeries", t);
        modes.AssaultSeriesBtn = Btn("AssaultSeries", t);
        // Two series are built, Rifle and Shotgun, each with its own panel and button.
        modes.GameSeries = new[] { Series("Rifle", t, PlayModes.series.type.Rifle), Series("Shotgun", t, PlayModes.series.type.Shot_Gun) };
        // The loading screen is a prefab whose Loading script drives a Bar image.
        var loading = UnityHost.Prefab("Loading");
        loading.AddComponent<Loading>().bar = Img("Bar", loading.transform);
        modes.LoadingObj = loading;
    }

    /// <summary>
    /// Builds a NamePanel holding the series texts, plus a separate NameButton beside it under
    /// parent; currentLevel_info is the Info text inside that button.
    /// </summary>
    static PlayModes.series Series(string name, Transform parent, PlayModes.series.type type)
    {
        var t = Obj(name + "Panel", parent).transform;
        return new PlayModes.series
        {
            Series_type = type,
            panel_title_series = Txt("Title", t),
            panel_currentLevelText = Txt("Level", t),
            panel_currentObjText = Txt("Objective", t),
            panel_currentCashRewardText = Txt("CashReward", t),
            panel_currentGoldRewardText = Txt("GoldReward", t),
            panel_currentGunText = Txt("GunText", t),
            weatherIcon = Img("Weather", t),
            panel_currentGun = Img("Gun", t),
            myGuns = Sprites(gunNames),
            equip = Spr("Equip"),
            equiped = Spr("Equipped"),
            equipBtn = Btn("EquipButton", t),
            currentLevel_info = Txt("Info", Btn(name + "Button", parent).transform),
        };
    }

    static void BuildGamePlay()
    {
        // Each GamePlay object is a root, apart from the HUD under the player.
        var controller = Obj("GamePlayController").AddComponent<GamePlayController>();
        var player = Obj("Player");
        // The player object carries the tag "Player".
        player.tag = "Player";
        var look = player.AddComponent<MouseLooking>();
        // Both look sensitivities start at 0.4.
        look.sensitivityX = look.sensitivityY = 0.4f;
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        var fps = player.AddComponent<FPSInputControllerMobile>();
        var damage = player.AddComponent<PlayerDamageController>();
        var hud = Obj("HUD", player.transform).transform;
        damage.gameplaycontroller = controller;
        damage.fps = fps;
        damage.HealthBar = Img("HealthBar", hud);
        damage.HP = Btn("HealthPackButton", hud).gameObject;
        damage.Missile = Txt("Missiles", hud);
        damage.MissileButton = Btn("MissileButton", hud);
        damage.source = player.AddComponent<AudioSource>();
        damage.Clip = new[] { Clip("launch"), Clip("blast") };
        // The two blast positions are roots at (0,0,30) and (30,0,0);
        // FPSInputControllerMobile.tempo selects index 0 or 1.
        damage.BlastPos = new[] { Obj("BlastPos1").transform, Obj("BlastPos2").transform };
        damage.BlastPos[0].position = new Vector3(0, 0, 30);
        damage.BlastPos[1].position = new Vector3(30, 0, 0);
        // The blast is a prefab carrying ExplosionPhysicsForce.
        var blast = UnityHost.Prefab("Blast");
        blast.AddComponent<ExplosionPhysicsForce>();
        damage.Blast = blast;
        // The crate has a Rigidbody and sits 5 units past BlastPos[0] along z.
        var crate = Obj("Crate");
        crate.transform.position = new Vector3(0, 0, 35);
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<Collider>();

        // The deer and the bear are placed on opposite sides of the player's forward axis.
        MakeAnimal("Deer", Animal.Animals.Deer, new Vector3(20, 0, 20));
        MakeAnimal("Bear", Animal.Animals.Bear, new Vector3(-30, 0, 30));

        var enemy = Obj("Enemy");
        // The enemy is tagged EnemyBody, and EnemyBodyCollision points back at the enemy's own
        // object.
        enemy.tag = "EnemyBody";
        enemy.transform.position = new Vector3(10, 0, 40);
        enemy.AddComponent<Enemy_Controller>();
        enemy.AddComponent<EnemyBodyCollision>().Enemy = enemy;
        // This object carries only the EnemyBullet tag.
        Obj("EnemyBullet").tag = "EnemyBullet";

        var scenery = Obj("SceneManager").AddComponent<SceneManager>();
        // Three scenery roots follow the spring, snow, autumn order, and each season gets a day
        // sky and a dusk sky material.
        scenery.SeasonsObject = new[] { Obj("SpringScenery"), Obj("SnowScenery"), Obj("AutumnScenery") };
        scenery.spring = new Material { name = "SpringSky" };
        scenery.spring_dusk = new Material { name = "SpringDuskSky" };
        scenery.snow = new Material { name = "SnowSky" };
        scenery.snow_dusk = new Material { name = "SnowDuskSky" };
        scenery.autumn = new Material { name = "AutumnSky" };
        scenery.autumn_dusk = new Material { name = "AutumnDuskSky" };
        scenery.directionalLightObj = Add<Light>("DirectionalLight", scenery.transform);

        // The pause menu prefab gets its own AudioSource; GamePlayController instantiates it when
        // the game is paused.
        var pause = Sounding<PauseMenu>(UnityHost.Prefab("PauseMenu"));
        pause.click = Clip("click");
        pause.SensitivitySlider = Add<Slider>("Sensitivity", pause.transform);
        controller.pauseMenu = pause.gameObject;
    }

    static void MakeAnimal(string name, Animal.Animals type, Vector3 position)
    {
        var go = Obj(name);
        go.transform.position = position;
        go.AddComponent<NavMeshAgent>();
        var anim = go.AddComponent<Animation>();
        var animal = go.AddComponent<Animal>();
        animal.TypeOfAnimal = type;
        animal.walkAnim = new[] { "walk" };
        animal.runAnim = new[] { "run" };
        animal.idleAnim = new[] { "idle", "graze" };
        animal.attackAnim = "attack";
        // Each name used in the walk, run, idle and attack arrays gets a clip of that name in the
        // Animation.
        foreach (var clip in new[] { "walk", "run", "idle", "graze", "attack" }) anim.AddClip(new AnimationClip(), clip);
        // There are two coat materials to choose from, and the skin starts with a single material
        // named Coat.
        animal.Mats = new[] { new Material { name = "Coat1" }, new Material { name = "Coat2" } };
        animal.Skin = Add<SkinnedMeshRenderer>("Body", go.transform);
        animal.Skin.materials = new[] { new Material { name = "Coat" } };
    }

    static void BuildPlayGames()
    {
        var screen = Obj("PlayServices");
        var play = screen.AddComponent<PlayServiceExample>();
        play.UserName = Txt("UserName", screen.transform);
        play.UserImage = Add<RawImage>("UserImage", screen.transform);
        play.ConnectionObj = Btn("Connect", screen.transform).gameObject;
        // The Connect button's label is set here, and ConnectedObj stays inactive, so Show skips
        // it until it is turned on.
        play.ConnectionObj.GetComponentInChildren<Text>().text = "Connect";
        play.ConnectedObj = Obj("Connected", screen.transform);
        play.ConnectedObj.SetActive(false);
    }
}
