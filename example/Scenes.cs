/*
 * Builds the Loader and Game scenes in code: Register hands UnityPlayer a builder for each scene
 * name, and loading that name runs it. Small helpers make named objects, optionally parented or
 * inactive, and add components, placeholder sprites named after their object, box colliders and
 * buttons with persistent listeners. BuildGame runs the managers, then the level, then the UI; the
 * UI is given the ball so that skin button i drives the ball's skin child i, both made from
 * k_Skins in the same order. Object names double as the keys Program's click and type commands
 * look up and appear in Screenshot paths.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the Loader and Game scenes hold: the objects, their components, the fields a
/// scene sets and the buttons it wires. Art is blank placeholders named after the field they fill.
/// </summary>
public static class Scenes
{
    public const string k_LoaderScene = "Loader";
    /// <summary>
    /// Sets the number of platforms, the container's height (8 - 4 = 4) and how far the last
    /// platform drops.
    /// </summary>
    public const int k_PlatformCount = 8;
    /// <summary>
    /// Bricks per platform, laid along z at j - 5 / 2, which is -2 to 2 with integer division; also
    /// the z depth of the platform triggers and spike rows.
    /// </summary>
    public const int k_BrickCount = 5;

    /// <summary>
    /// The skins: a free one, one bought with diamonds, one unlocked by videos and a social one.
    /// </summary>
    public static readonly SkinData[] k_Skins =
    {
        new SkinData { SkinType = "Default" },
        new SkinData { SkinType = "Ruby", Diamonds = 50 },
        new SkinData { SkinType = "Star", Diamonds = 1000, Videos = 3 },
        new SkinData { SkinType = "Instagram", Diamonds = 1000, Url = "https://www.instagram.com/" }
    };

    public static void Register()
    {
        // Constants.k_MainScene is also the scene GameManager.GameOver loads after each game over.
        UnityPlayer.RegisterScene(k_LoaderScene, BuildLoader);
        UnityPlayer.RegisterScene(Constants.k_MainScene, BuildGame);
    }

    private static GameObject create(string i_Name, GameObject i_Parent = null, bool i_Active = true)
    {
        GameObject gameObject = new GameObject(i_Name);
        if (i_Parent != null)
        {
            // With worldPositionStays false the child keeps its zero local position, so it sits on
            // the parent's origin.
            gameObject.transform.SetParent(i_Parent.transform, false);
        }

        // Activation comes after parenting; pool items and hidden panels pass false.
        gameObject.SetActive(i_Active);
        return gameObject;
    }

    private static T add<T>(string i_Name, GameObject i_Parent = null, bool i_Active = true) where T : Component
    {
        return create(i_Name, i_Parent, i_Active).AddComponent<T>();
    }

    private static Sprite sprite(string i_Name)
    {
        // Placeholder art: only the name is set, and that name is what Screenshot prints for an
        // image.
        return new Sprite { name = i_Name };
    }

    private static Text text(string i_Name, GameObject i_Parent, string i_Text = "")
    {
        Text text = add<Text>(i_Name, i_Parent);
        text.text = i_Text;
        return text;
    }

    private static Image image(string i_Name, GameObject i_Parent, bool i_Active = true)
    {
        Image image = add<Image>(i_Name, i_Parent, i_Active);
        image.sprite = sprite(i_Name);
        return image;
    }

    /// <summary>
    /// A button wired in the scene; a call into a manager goes to the live one.
    /// </summary>
    private static Button button(string i_Name, GameObject i_Parent, UnityAction i_OnClick = null)
    {
        Button button = add<Button>(i_Name, i_Parent);
        // Each button gets its own Image with a sprite of the button's name, so it also prints as
        // an image line.
        button.gameObject.AddComponent<Image>().sprite = sprite(i_Name);
        // Buttons made without a listener, such as the message box Yes and No, get none here.
        if (i_OnClick != null)
        {
            button.onClick.AddPersistentListener(i_OnClick);
        }

        return button;
    }

    private static BoxCollider box(GameObject i_GameObject, Vector3 i_Size, Vector3 i_Center = default(Vector3))
    {
        // The default center is the object's origin; spawns pass half their height so the box
        // rests on the origin instead of straddling it.
        BoxCollider collider = i_GameObject.AddComponent<BoxCollider>();
        collider.size = i_Size;
        collider.center = i_Center;
        return collider;
    }

    public static void BuildLoader()
    {
        // SplashLoader below takes an AudioListener found with FindObjectOfType, which the one
        // made here can supply.
        add<AudioListener>("Loader Camera");
        GameObject canvas = create("LoaderCanvas", null);
        canvas.AddComponent<Canvas>();
        CanvasGroup canvasGroup = canvas.AddComponent<CanvasGroup>();
        // Splash is a child of the loader canvas; both canvas groups go to SplashLoader, and the
        // logo and slider sit under Splash.
        CanvasGroup splashGroup = add<CanvasGroup>("Splash", canvas);

        CanvasSplash canvasSplash = add<CanvasSplash>("Logo", splashGroup.gameObject);
        canvasSplash.CanvasGroup = canvasSplash.gameObject.AddComponent<CanvasGroup>();
        canvasSplash.SplashImage = image("SplashImage", canvasSplash.gameObject);

        SplashLoader splashLoader = add<SplashLoader>("SplashLoader");
        splashLoader.CurrentAudioListener = Object.FindObjectOfType<AudioListener>();
        splashLoader.CanvasGroup = canvasGroup;
        splashLoader.CanvasGroupSplash = splashGroup;
        splashLoader.Slider = add<Slider>("Slider", splashGroup.gameObject);
    }

    public static void BuildGame()
    {
        // Order matters: GameManager, built with the level, reads DataManager.Instance in its
        // Awake and finds the analytics object by Constants.k_GAv4, both made with the managers,
        // and the UI needs the ball's skin children.
        buildManagers();
        BallPlayer ball = buildLevel();
        buildUI(ball);
    }

    private static MessageBox messageBox(string i_Name, GameObject i_Canvas, string i_Text)
    {
        // Text, Yes and No are direct children of the dialog, the depth
        // ExtensionMethods.SetActiveRecursivelyF reaches.
        MessageBox messageBox = add<MessageBox>(i_Name, i_Canvas);
        messageBox.Text = text("Text", messageBox.gameObject, i_Text);
        messageBox.Yes = button("Yes", messageBox.gameObject);
        messageBox.No = button("No", messageBox.gameObject);
        return messageBox;
    }

    private static void buildManagers()
    {
        GameObject managers = create(Constants.k_Managers);
        managers.AddComponent<DontDestroyOnLoad>();
        managers.AddComponent<DataManager>();

        SoundManager soundManager = managers.AddComponent<SoundManager>();
        soundManager.MusicSource = add<AudioSource>("Music", managers);
        soundManager.SoundSource = add<AudioSource>("Sound", managers);
        // Each public AudioClip field of SoundManager gets a blank clip named after the field, so
        // a new clip field needs no change here.
        foreach (System.Reflection.FieldInfo field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(soundManager, new AudioClip { name = field.Name });
            }
        }

        managers.AddComponent<InputManager>();
        managers.AddComponent<SwipeManager>();

        SocialManager socialManager = managers.AddComponent<SocialManager>();
        GameObject signIn = create("SignIn", managers);
        // The play-service sign-in is shown on Android.
        signIn.AddComponent<PlatformEnabler>().Android = true;
        socialManager.ImageSignedIn = image("ImageSignedIn", signIn).gameObject;
        socialManager.ImageSignedOut = image("ImageSignedOut", signIn).gameObject;

        AdsManager adsManager = managers.AddComponent<AdsManager>();
        adsManager.CrossPromotionAd = image("CrossPromotion", managers, false).gameObject;

        managers.AddComponent<NotificationStairz>();
        // Named Constants.k_GAv4 because GameManager.Awake finds it by that name when its GA field
        // is empty.
        add<GoogleAnalyticsV4>(Constants.k_GAv4, managers);

        MessageBoxFactory factory = managers.AddComponent<MessageBoxFactory>();
        // Made with a RectTransform from the start, which create does not add, then parented
        // without moving.
        GameObject canvas = new GameObject("MessageBoxCanvas", typeof(RectTransform));
        canvas.transform.SetParent(managers.transform, false);
        factory.Canvas = canvas.AddComponent<Canvas>();
        factory.PanelBackground = image("PanelBackground", canvas).gameObject;
        factory.InfoMessageBox = messageBox("InfoMessageBox", canvas, string.Empty);

        factory.RateMessageBox = messageBox("RateMessageBox", canvas, "Enjoying the game? Rate it!");
        StarsRate starsRate = factory.RateMessageBox.gameObject.AddComponent<StarsRate>();
        starsRate.NormalColor = new Color(1, 0.8f, 0);
        GameObject stars = create("Stars", factory.RateMessageBox.gameObject);
        starsRate.Stars = new Button[5];
        for (int i = 0; i < starsRate.Stars.Length; i++)
        {
            // rating copies i on each pass: a for variable is one variable shared by all passes,
            // so lambdas capturing i would all read 5 after the loop; here Star1 to Star5 rate 1
            // to 5.
            int rating = i + 1;
            starsRate.Stars[i] = button("Star" + rating, stars, () => starsRate.SetRating(rating));
        }

        RateSendData rateSendData = factory.RateMessageBox.gameObject.AddComponent<RateSendData>();
        // Named RatingText, the name a type command uses to fill it; the Send button below calls
        // SendData.
        rateSendData.RatingText = add<InputField>("RatingText", factory.RateMessageBox.gameObject);
        rateSendData.StarsRate = starsRate;
        rateSendData.MessageBox = factory.RateMessageBox;
        button("Send", factory.RateMessageBox.gameObject, rateSendData.SendData);

        factory.SubscribeMessageBox = messageBox("SubscribeMessageBox", canvas, "Subscribe for news");
        SubscribeSendData subscribeSendData = factory.SubscribeMessageBox.gameObject.AddComponent<SubscribeSendData>();
        // EmailAddress is likewise the name a type command looks up.
        subscribeSendData.EmailAddressText = add<InputField>("EmailAddress", factory.SubscribeMessageBox.gameObject);
        subscribeSendData.MessageBox = factory.SubscribeMessageBox;

        factory.QuitMessageBox = messageBox("QuitMessageBox", canvas, "Quit the game?");

        factory.SkinUnlockMessageBox = messageBox("SkinUnlockMessageBox", canvas, "Unlock Skin");
        UnlockSkinUpdater unlockSkinUpdater = factory.SkinUnlockMessageBox.gameObject.AddComponent<UnlockSkinUpdater>();
        unlockSkinUpdater.VideoContainer = create("VideoContainer", factory.SkinUnlockMessageBox.gameObject);
        // VideosLeft is a grandchild of the dialog, under VideoContainer, so SetActiveRecursivelyF
        // on the dialog does not set it directly.
        unlockSkinUpdater.VideosLeftText = text("VideosLeft", unlockSkinUpdater.VideoContainer);
        unlockSkinUpdater.SkinImage = image("SkinImage", factory.SkinUnlockMessageBox.gameObject);
        unlockSkinUpdater.MessageBox = factory.SkinUnlockMessageBox;

        factory.GiftMessageBox = messageBox("GiftMessageBox", canvas, "Watch a video to get your gift now?");
        factory.ContinueMessageBox = messageBox("ContinueMessageBox", canvas, "Continue?");
    }

    private static Spawn spawn<T>(string i_Name, GameObject i_Pool, List<Spawn> i_List, Vector3 i_Size) where T : Spawn
    {
        // Pool items start inactive under Pool; each is added to the manager list given, and the
        // base Spawn is returned, hence the cast for diamonds.
        GameObject gameObject = create(i_Name, i_Pool, false);
        T spawn = gameObject.AddComponent<T>();
        box(gameObject, i_Size, new Vector3(0, i_Size.y * 0.5f, 0));
        i_List.Add(spawn);
        return spawn;
    }

    private static BallPlayer buildLevel()
    {
        GameObject container = create("LevelContainer");
        // At y 4 the container puts platform i, at local (i, -i), at world (i, 4 - i): Platform0
        // at (0, 4), Platform6 at (6, -2), and Platform7 at local -14, world -10, below the game
        // over box at -6.
        container.transform.position = new Vector3(0, k_PlatformCount - 4, 0);

        PlatformManager platformManager = add<PlatformManager>("PlatformManager");
        platformManager.Platforms = new Platform[k_PlatformCount];
        for (int i = 0; i < k_PlatformCount; i++)
        {
            Platform platform = add<Platform>("Platform" + i, container);
            // The last platform waits below the stream until the first move raises it.
            platform.transform.localPosition = new Vector3(i, i == k_PlatformCount - 1 ? -i - 7 : -i, 0);
            platform.Bricks = new Brick[k_BrickCount];
            for (int j = 0; j < k_BrickCount; j++)
            {
                platform.Bricks[j] = add<Brick>("Brick" + j, platform.gameObject);
                // Brick j sits at z j - 2, so brick 2 is centred on the platform.
                platform.Bricks[j].transform.localPosition = new Vector3(0, 0, j - k_BrickCount / 2);
            }

            platform.SpawnsParent = create("Spawns", platform.gameObject).transform;
            platform.SetPlayerParentCollider = add<SetPlayerParentCollider>("PlayerTrigger", platform.gameObject);
            // The trigger reaches half a unit above the platform's top, so it catches the ball on its
            // way down before the hop ends; narrow in x, so the ball taking off is clear of the next
            // platform's trigger and a ramp's double hop passes over the skipped platform.
            platform.SetPlayerParentCollider.BoxCollider = box(platform.SetPlayerParentCollider.gameObject, new Vector3(0.5f, 0.6f, k_BrickCount), new Vector3(0, 0.2f, 0));
            platform.SetPlayerParentCollider.Platform = platform;
            platformManager.Platforms[i] = platform;
            // Platforms keeps build order by index; PlatformsOrder starts in the same order and is
            // what Screenshot prints.
            platformManager.PlatformsOrder.Add(platform);
        }

        GameObject pool = create("Pool");
        // Six spikes and six diamonds, then three each of spike rows, ramps and moving spikes;
        // KillPlayer goes on spikes, spike rows and moving spikes, not on diamonds or ramps.
        for (int i = 0; i < 6; i++)
        {
            spawn<Spike>("Spike" + i, pool, platformManager.SpikeList, new Vector3(0.6f, 0.5f, 0.6f)).gameObject.AddComponent<KillPlayer>();
            Diamond diamond = (Diamond)spawn<Diamond>("Diamond" + i, pool, platformManager.DiamondList, new Vector3(0.6f, 0.6f, 0.6f));
            diamond.Container = create("Container", diamond.gameObject);
            diamond.Explosion = add<ParticleSystem>("Explosion", diamond.gameObject, false);
        }

        for (int i = 0; i < 3; i++)
        {
            spawn<SpikeRow>("SpikeRow" + i, pool, platformManager.SpikeRowList, new Vector3(0.6f, 0.5f, k_BrickCount)).gameObject.AddComponent<KillPlayer>();
            // Half a unit high, so the ball lands in it before the hop ends and the next hop doubles.
            spawn<Ramp>("Ramp" + i, pool, platformManager.RampList, new Vector3(0.8f, 0.5f, 0.8f));
            spawn<MovingSpike>("MovingSpike" + i, pool, platformManager.MovingSpikeList, new Vector3(0.6f, 0.5f, 0.6f)).gameObject.AddComponent<KillPlayer>();
        }

        MySequence sequence = add<MySequence>("MySequence");
        sequence.LevelContainer = container;
        // MySequence and PlatformManager share the same Platforms array.
        sequence.Platforms = platformManager.Platforms;
        sequence.PlatformManager = platformManager;

        Levels levels = add<Levels>("Levels");
        LevelData level = add<LevelData>("Level1", levels.gameObject);
        level.Number = 1;
        level.UniqueID = "level-1";
        // Brick 5 / 2 = 2, the middle brick of Platform0, at z 0.
        level.StartBrick = platformManager.Platforms[0].Bricks[k_BrickCount / 2];
        levels.LevelsData.Add(level);

        BallPlayer ball = add<BallPlayer>("Ball", container);
        ball.tag = Constants.k_PlayerTag;
        // Local y 0.5 puts the ball at world (0, 4.5, 0), half a unit above Platform0's origin.
        ball.transform.localPosition = new Vector3(0, 0.5f, 0);
        box(ball.gameObject, Vector3.one);
        Rigidbody body = ball.gameObject.AddComponent<Rigidbody>();
        // Kinematic and without gravity, the body is moved by code, not by forces; Unity only
        // sends collision and trigger messages when one of a pair has a Rigidbody, and no other
        // collider built here has one.
        body.isKinematic = true;
        body.useGravity = false;
        ball.Axis1 = new Vector3(0, 0, -90);
        ball.Axis2 = new Vector3(0, 0, -90);
        ball.Skins = new GameObject[k_Skins.Length];
        for (int i = 0; i < k_Skins.Length; i++)
        {
            // Skin children follow k_Skins order; buildUI pairs skin button i with Skins[i].
            ball.Skins[i] = create(k_Skins[i].SkinType, ball.gameObject);
        }

        ball.Explosion = add<ParticleSystem>("Explosion", ball.gameObject, false);
        ball.PlayerLanded = add<PlayerLanded>("PlayerLanded", container);

        Camera camera = add<Camera>("Main Camera");
        camera.tag = Constants.k_CameraTag;
        camera.transform.position = new Vector3(6.1f, 9.5f, -6.1f);
        camera.transform.rotation = Quaternion.Euler(new Vector3(30, -45, 0));
        camera.gameObject.AddComponent<CompleteCameraController>().player = ball.gameObject;
        // The camera is set on GameManager here, so its fallback to Camera.main is not used.
        add<GameManager>("GameManager").Camera = camera;

        BoxCollider gameOver = box(create("GameOverCollider"), new Vector3(100, 1, 100));
        // A 100 by 1 by 100 box at y -6 spans y -6.5 to -5.5.
        gameOver.transform.position = new Vector3(0, -6, 0);
        gameOver.gameObject.AddComponent<GameOverCollider>();

        CameraAdjuster slowDown = add<CameraAdjuster>("CameraAdjusterSlowDown");
        CameraAdjuster speedUp = add<CameraAdjuster>("CameraAdjusterSpeedUp");
        slowDown.transform.position = new Vector3(3, 0, 0);
        speedUp.transform.position = new Vector3(-3, 0, 0);
        foreach (CameraAdjuster adjuster in new[] { slowDown, speedUp })
        {
            adjuster.MySequence = sequence;
            adjuster.Player = ball;
            // Each adjuster points at the other, and only the one at x 3 is IsSlowDown.
            adjuster.CameraAdjuster2 = adjuster == slowDown ? speedUp : slowDown;
            adjuster.IsSlowDown = adjuster == slowDown;
            adjuster.BoxCollider = box(adjuster.gameObject, new Vector3(0.2f, 50, 50));
        }

        // Only the slow-down box at x 3 starts live; the speed-up box at x -3 starts disabled.
        speedUp.BoxCollider.enabled = false;

        // Scenery: a fading backdrop drawn in the transparent queue, a sky that stays put while the
        // level climbs, and a drifting cloud.
        MeshRenderer backdrop = add<MeshRenderer>("Backdrop");
        backdrop.sharedMaterial = new Material("Backdrop");
        backdrop.gameObject.AddComponent<AlphaFader>().Renderer = backdrop;
        backdrop.gameObject.AddComponent<SetRenderQueue>();
        add<FreezePosition>("Sky", container);
        Lerper cloud = add<Lerper>("Cloud");
        cloud.transform.position = new Vector3(-3, 8, 6);
        cloud.PointA = new Vector3(2, 0, 0);
        cloud.PointB = new Vector3(2, 0, 0);
        // The ball is returned for buildUI's skin buttons.
        return ball;
    }

    private static void buildUI(BallPlayer i_Ball)
    {
        // The canvas is sized to the screen in pixels, the range Screenshot.onScreen tests x
        // against.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        canvas.AddComponent<Canvas>();

        ScoreUpdater score = add<ScoreUpdater>("Score", canvas);
        score.Score = text("ScoreText", score.gameObject);
        score.NewHighScore = text("NewHighScore", score.gameObject, "New High Score!").gameObject;
        // Hidden until a new high score.
        score.NewHighScore.SetActive(false);
        HighScoreUpdater highScore = add<HighScoreUpdater>("HighScore", canvas);
        highScore.HighScore = text("HighScoreText", highScore.gameObject);
        DiamondsUpdater diamonds = add<DiamondsUpdater>("Diamonds", canvas);
        diamonds.Diamonds = text("DiamondsText", diamonds.gameObject);

        Gift gift = add<Gift>("Gift", canvas);
        button("GiftButton", gift.gameObject, gift.GrantGift);
        gift.Text = text("GiftText", gift.gameObject);
        gift.Progress = image("Progress", gift.gameObject);
        gift.GiftGlow = image("GiftGlow", gift.gameObject, false);
        gift.DiamondGiftAmountText = text("GiftAmount", gift.gameObject);

        SettingsManager settingsManager = add<SettingsManager>("SettingsManager", canvas);
        button("SettingsButton", canvas, settingsManager.ToggleSetting);
        GameObject settings = create("Settings", canvas);
        settingsManager.Settings = settings;
        MusicToggle musicToggle = button("Music", settings).gameObject.AddComponent<MusicToggle>();
        musicToggle.Icon = musicToggle.GetComponent<Image>();
        musicToggle.MusicOn = sprite("MusicOn");
        musicToggle.MusicOff = sprite("MusicOff");
        // The toggle is added after button() has run, so its listener is attached here by hand.
        musicToggle.GetComponent<Button>().onClick.AddPersistentListener(musicToggle.Toggle);
        button("SignIn", settings, () => SocialManager.Instance.ToggleLogin());
        button("Achievements", settings, () => SocialManager.Instance.ShowAchievementsUI());
        button("Leaderboard", settings, () => SocialManager.Instance.ShowLeaderboardUI());
        button("Rate", settings, () => MessageBoxFactory.Instance.ShowRateMessageBox());
        button("Subscribe", settings, () => MessageBoxFactory.Instance.ShowSubscribeMessageBox());

        SkinsManager skinsManager = add<SkinsManager>("SkinsManager", canvas);
        GameObject skinSelect = create("SkinSelect", canvas);
        skinsManager.SkinsSelection = image("SkinsSelection", skinsManager.gameObject).gameObject;
        skinsManager.SkinSelectionModal = skinsManager.SkinsSelection.GetComponent<Image>();
        // The modal backdrop is black at 80% alpha; Screenshot skips only fully transparent
        // graphics, so it still prints.
        skinsManager.SkinSelectionModal.color = new Color(0, 0, 0, 0.8f);
        MyTween panel = add<MyTween>("Panel", skinsManager.SkinsSelection);
        // Once the panel lies past a screen edge, Screenshot leaves out its graphics and buttons.
        panel.Side = eSide.Right;
        skinsManager.MyTween = new[] { panel };
        skinsManager.SkinSelectionScrollRect = add<ScrollRect>("Scroll", panel.gameObject);
        skinsManager.SkinSelectionContainer = create("SkinsContainer", skinsManager.SkinSelectionScrollRect.gameObject);
        button("Back", panel.gameObject, skinsManager.Hide);
        for (int i = 0; i < k_Skins.Length; i++)
        {
            SkinData data = k_Skins[i];
            // Every SkinSelect button opens the same selection panel through Show, whichever skin
            // it names.
            button(data.SkinType, skinSelect, skinsManager.Show);
            Skin skin = button(data.SkinType, skinsManager.SkinSelectionContainer).gameObject.AddComponent<Skin>();
            // A fresh SkinData per Skin, so changes made through the Skin do not touch k_Skins.
            skin.SkinData = new SkinData { SkinType = data.SkinType, Diamonds = data.Diamonds, Videos = data.Videos, Url = data.Url };
            skin.Image = skin.GetComponent<Image>();
            skin.SkinsManager = skinsManager;
            // Pairs the UI skin with the ball skin of the same index.
            skin.SkinPlayer = i_Ball.Skins[i];
            skin.LockedColor = new Color32(20, 20, 20, 255);
            skin.DiamondsAndVideoContainer = create("DiamondsAndVideo", skin.gameObject);
            // The price shows as the skin's Diamonds value in text, for example 50 for Ruby.
            skin.DiamondsText = text("Diamond Text", skin.DiamondsAndVideoContainer, data.Diamonds.ToString());
            text("VideosText", add<RewardVideoUpdater>("Videos", skin.DiamondsAndVideoContainer).gameObject);
            image("Selected", create("Selection", skin.gameObject).AddComponent<SelectionUpdater>().gameObject);
            skinsManager.SkinsUI.Add(skin);
        }

        TimeScaleToggle pause = add<TimeScaleToggle>("PausePanel", canvas, false);
        // Pause only activates the inactive panel; Resume, inside it, deactivates it again.
        button("Pause", canvas, () => pause.gameObject.SetActive(true));
        button("Resume", pause.gameObject, () => pause.gameObject.SetActive(false));

        Fader fader = add<Fader>("Fader", canvas);
        fader.Text = text("FaderText", fader.gameObject, "Tap to jump, swipe to move");
        add<Pulse>("Pulse", gift.gameObject);

        ParticlesManager particles = add<ParticlesManager>("ParticlesManager");
        particles.Delay = 0.5f;
        for (int i = 0; i < 3; i++)
        {
            ParticlesScroller scroller = add<ParticlesScroller>("Particles" + i, particles.gameObject);
            // Three scrollers at x -16, -14 and -12, each at y -8 and z 15.
            scroller.transform.position = new Vector3(-16 + i * 2, -8, 15);
            scroller.TrailRenderer = scroller.gameObject.AddComponent<TrailRenderer>();
            particles.ParticlesScroller.Add(scroller);
        }
    }
}
