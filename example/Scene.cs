// The game's scene, built in code: what Unity's scene file would hold. Every object that a script's
// field references, wired as the inspector would, with blank art and sound.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Scene
{
    /// <summary>Where God asks for the time: the TimeServer on this machine.</summary>
    public static string timeServer = "http://127.0.0.1:8765/phpcontroller.php";

    /// <summary>
    /// A file's position here is its language index, because LocalizationManager.Start picks
    /// _languages[God._god.currentLanguage]. Each name is read from Localization/&lt;name&gt;.txt
    /// next to the executable. A missing file makes Build throw.
    /// </summary>
    static readonly string[] languageFiles = { "en", "pt", "ja", "es", "fr", "zh", "ko", "ru" };
    /// <summary>
    /// Three rows, one for each value of w in the world loop below. Each row holds background, fog
    /// and light colour in that order. Every world gets the same three rows.
    /// </summary>
    static readonly Color[][] weatherColors =
    {
        new[] { new Color(0.55f, 0.8f, 1f), new Color(1f, 0.9f, 0.8f), new Color(1f, 1f, 0.95f) },
        new[] { new Color(0.95f, 0.55f, 0.35f), new Color(0.9f, 0.6f, 0.5f), new Color(1f, 0.8f, 0.6f) },
        new[] { new Color(0.1f, 0.1f, 0.3f), new Color(0.2f, 0.2f, 0.4f), new Color(0.5f, 0.5f, 0.8f) },
    };

    /// <summary>
    /// The character is built first because the camera and the game manager both take it.
    /// BuildScreens runs after BuildGameManager because it fills fields of the manager that manager
    /// returns.
    /// </summary>
    public static void Build()
    {
        Physics.gravity = new Vector3(0, -30, 0);

        // God is built before the LocalizationManager, whose Start reads God._god.currentLanguage.
        var character = BuildCharacter();
        BuildGod();
        Obj("LocalizationManager").AddComponent<LocalizationManager>()._languages = System.Array.ConvertAll(languageFiles,
            l => new TextAsset(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Localization", l + ".txt"))) { name = l });
        BuildSound();

        var camera = Obj("Main Camera");
        camera.transform.position = new Vector3(0, 0, -20);
        var cam = camera.AddComponent<Camera>();
        // Follows the character's transform, smoothed by dampTime, with maxY as a cap. The camera
        // starts 20 units in front of the scene along z.
        var folow = camera.AddComponent<CameraFolow>();
        folow.cam = cam;
        folow.target = character.transform;
        folow.dampTime = 0.2f;
        folow.maxY = 10;

        var m = BuildGameManager(character);
        var ui = Obj("Canvas").transform;
        BuildScreens(m, ui);

        Obj("AdsManager").AddComponent<AdsManager>();
        Obj("GuiManager").AddComponent<GuiManager>();
    }

    static GameObject BuildCharacter()
    {
        var go = Obj("Character");
        // Starts at y -28, twelve units above the game manager's wide collider at y -40.
        go.transform.position = new Vector3(0, -28, 6);
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        var c = go.AddComponent<Character>();
        c.energy = 2;
        c.scaleFactor = 1;
        c.maxFallSpeed = 40;
        c.alive = true;
        c._model = Obj("Model", go.transform);
        c._model.AddComponent<Animator>();
        // The effect pools hang under a separate root rather than under the character, so they
        // don't move with it.
        var fx = Obj("Effects").transform;
        // Each pool entry is an inactive popup that hides itself 0.5 s after it is shown, for
        // example Particle0 to Particle3.
        c._particles = Pool("Particle", fx, 4, 0.5f);
        c._boxParticles = Pool("BoxParticle", fx, 3, 0.5f);
        c.bombParticles = Pool("BombParticle", fx, 3, 0.5f);
        c.miniCombos = Pool("MiniCombo", fx, 3, 0.6f);
        // Starts inactive as a child of the character, so it moves with the character while it is
        // shown.
        c.superPowerFx = Obj("SuperPowerFx", go.transform, false);
        // Sits at the scene root, not under the character. Duck.SetPosition places it in world
        // space below the character, and it then stays put while the character moves.
        c.duck = Obj("Duck", null, false);
        c.duck.AddComponent<BoxCollider>().size = new Vector3(4, 1, 2);
        c.duck.AddComponent<Duck>();
        // An inactive popup that hides itself 1.5 s after being shown. The Text added next is the
        // one that shows the power-up's name.
        c.avisoPowerup = Popup("PowerupNotice", null, 1.5f);
        c.powerupTxt = c.avisoPowerup.AddComponent<Text>();
        return go;
    }

    static void BuildGod()
    {
        var god = Obj("God").AddComponent<God>();
        // Copied here, at build time, so a later change to timeServer does not reach God.
        god.phpController = timeServer;
        god._mombos = new God.Mombos[11];
        for (int i = 0; i < god._mombos.Length; i++)
        {
            var model = GameObject.Prefab("Mombo" + i);
            // The animator on each mombo prefab starts disabled.
            model.AddComponent<Animator>().enabled = false;
            // Mombos cycle through the seven worlds by index: mombo 9 gets world 9 % 7 = 2. Only
            // mombo 0 starts unlocked.
            god._mombos[i] = new God.Mombos { name = "Mombo " + i, model = model, wolrdType = i % 7, unlocked = i == 0, powerColor = Color.white };
        }
        god._animais = new God.Animal[23];
        for (int i = 0; i < god._animais.Length; i++)
            god._animais[i] = new God.Animal { name = "Animal " + i, model = Creature<BaseEnemy>(GameObject.Prefab("Animal" + i), 4).gameObject, unlocked = i < 3 };
    }

    static void BuildSound()
    {
        var go = Obj("SoundManager");
        var s = go.AddComponent<SoundManager>();
        // Two separate AudioSources on one object: effects play one-shot on the first, and the
        // second, looping, carries the music.
        s.effectsSource = go.AddComponent<AudioSource>();
        s.musicSource = go.AddComponent<AudioSource>();
        s.musicSource.loop = true;
        s.hit = Clip("Hit"); s.bomb = Clip("Bomb"); s.loose = Clip("Loose"); s.getPowerUp = Clip("PowerUp");
        s.openGift = Clip("OpenGift"); s.unlockAnimal = Clip("UnlockAnimal"); s.unlockMombo = Clip("UnlockMombo");
        s.pop = Clip("Pop"); s.levelUp = Clip("LevelUp"); s.bestScore = Clip("BestScore");
        // PlayMusic(i) indexes this array: 0 is Menu, 1 is Run and 2 is End.
        s.musics = new[] { Clip("Menu"), Clip("Run"), Clip("End") };
    }

    static InGameSceneManager BuildGameManager(GameObject character)
    {
        var go = Obj("InGameSceneManager");
        go.transform.position = new Vector3(0, -40, 6);
        // A 200 by 4 by 40 box at y -40, centred under the spawn points and the character's start.
        go.AddComponent<BoxCollider>().size = new Vector3(200, 4, 40);
        var m = go.AddComponent<InGameSceneManager>();
        m.savesPerLevel = 10;
        m.initialSavesPerLevel = 10;
        m.savesPerLevelIncrement = 2;
        m.baseXp = 150;
        m.xpPerLevel = 50;
        m.character = character;

        // Two spawn points mirrored at x -6 and x 6, both at y -16.
        m.spawnPoints = new[] { Obj("SpawnLeft").transform, Obj("SpawnRight").transform };
        m.spawnPoints[0].position = new Vector3(-6, -16, 6);
        m.spawnPoints[1].position = new Vector3(6, -16, 6);
        var pools = Obj("Pools").transform;
        // Each pool holds three inactive objects. PooledObject.SetPosition turns vel into speed as
        // (vel + gameLevel) * d, so a bomb (vel 6) launched with d = -1 at game level 2 moves at
        // -8 along x.
        m.pigs = Creatures<Pig>("Pig", pools, 3, 8);
        m.bombs = Creatures<Bomb>("Bomb", pools, 3, 6);
        m.secretBoxes = Creatures<SecretBox>("SecretBox", pools, 3, 9);
        m.coinFx = Pool("CoinFx", pools, 4, 0.5f);
        m.goldText = new Gold[4];
        for (int i = 0; i < m.goldText.Length; i++)
        {
            // The hide event here is "SetActiveFalse", not the default, so Popup adds no
            // ActiveFalse component. The event is left to the components added to the object
            // below.
            var gold = Popup("Gold" + i, pools, 0.8f, "SetActiveFalse");
            m.goldText[i] = gold.AddComponent<Gold>();
            m.goldText[i].goldText = gold.AddComponent<TMP_Text>();
        }

        m._backgrounds = new InGameSceneManager.Background[7];
        m._mundosInicias = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            m._backgrounds[i] = new InGameSceneManager.Background { name = "World" + i, backgroundPrefab = GameObject.Prefab("Background" + i) };
            // Writes into _colors without creating it, so each new Background must already hold an
            // array of at least three slots.
            for (int w = 0; w < 3; w++)
            {
                m._backgrounds[i]._colors[w] = new InGameSceneManager.Background._Colors { backgroundColor = weatherColors[w][0], fogColor = weatherColors[w][1], lightColor = weatherColors[w][2] };
            }
            m._mundosInicias[i] = GameObject.Prefab("StartingWorld" + i);
        }
        m.sky = Obj("Sky").AddComponent<SpriteRenderer>();
        // Sprites with names only, in the same Morning, Evening, Night order as the weather rows.
        m.barSprites = new[] { new Sprite { name = "Morning" }, new Sprite { name = "Evening" }, new Sprite { name = "Night" } };

        m.clowdGroup = Obj("Clouds");
        for (int i = 0; i < 3; i++)
        {
            var cloud = Obj("Cloud" + i, m.clowdGroup.transform);
            // Clouds are spread out and rising: i = 0 gives (-30, 4, 30), i = 1 gives (-5, 10, 30)
            // and i = 2 gives (20, 16, 30).
            cloud.transform.position = new Vector3(-30 + i * 25, 4 + i * 6, 30);
            cloud.AddComponent<Rigidbody>().useGravity = false;
            cloud.AddComponent<BoxCollider>().size = new Vector3(6, 2, 2);
            // Each cloud has a body without gravity, a 6 by 2 by 2 box and vel -3.
            cloud.AddComponent<Nuvem>().vel = -3;
        }
        var wall = Obj("CloudWall", m.clowdGroup.transform);
        // A box 200 units tall at x -40, left of every cloud and at the clouds' depth of 30.
        wall.transform.position = new Vector3(-40, 0, 30);
        wall.AddComponent<BoxCollider>().size = new Vector3(2, 200, 4);
        return m;
    }

    static void BuildScreens(InGameSceneManager m, Transform ui)
    {
        // The initial group, with its mombo and cannon, sits at the scene root rather than under
        // the canvas.
        m.initialGroup = Obj("InitialGroup");
        m._momboInicial = Obj("MomboInicial", m.initialGroup.transform);
        m._canhaoAnim = Obj("Cannon", m.initialGroup.transform).AddComponent<Animator>();
        m.bestScoreGroup = Obj("BestScoreGroup", ui);
        m.bestScoreTxt = Obj("BestScore", m.bestScoreGroup.transform).AddComponent<TMP_Text>();
        m.mainIcons = Obj("MainIcons", ui);
        m.playBt = Button("PlayBt", m.mainIcons.transform, "Play");
        // The daily reward button starts hidden. BuildDailyReward later hands this same object to
        // DailyReward as its buttonGift.
        m.dailyrewardBt = Button("DailyRewardBt", m.mainIcons.transform, "Daily reward", false);
        m.logo = Obj("Logo", ui);
        m.logo.AddComponent<Animator>();
        // The fade is a popup that hides itself 0.8 s after being shown. Only its Animator is
        // kept.
        m._fadeAnim = Popup("Fade", ui, 0.8f).GetComponent<Animator>();
        m.coinGroup = Obj("CoinGroup", ui);
        m.coinText = Obj("Coins", m.coinGroup.transform).AddComponent<TMP_Text>();

        // The in-run displays from here on start inactive. The initial screen's objects above
        // start active.
        m.scoreGameObj = Obj("ScoreGroup", ui, false);
        m.scoreText = Obj("Score", m.scoreGameObj.transform).AddComponent<TMP_Text>();
        m._scoreAnimator = m.scoreText.gameObject.AddComponent<Animator>();
        m.comboGroup = Obj("ComboGroup", ui, false);
        m.comboGroup.AddComponent<Animator>();
        m.comboNumber = Obj("ComboNumber", m.comboGroup.transform).AddComponent<TMP_Text>();
        m._comboNumberAnim = m.comboNumber.gameObject.AddComponent<Animator>();
        m.comboBar = Obj("ComboBar", m.comboGroup.transform).transform;
        m.comboBar.gameObject.AddComponent<Image>();
        // Five tier objects named ComboTier1 to ComboTier5, stored at indexes 0 to 4.
        m.comboModels = new GameObject[5];
        for (int i = 0; i < m.comboModels.Length; i++)
            m.comboModels[i] = Obj("ComboTier" + (i + 1), m.comboGroup.transform, false);
        // Six self-hiding popups. The TMP_Text each one shows is added after the pool is made.
        m.pointsText = Pool("Points", ui, 6, 0.6f);
        foreach (var p in m.pointsText)
            p.AddComponent<TMP_Text>();
        m.doubleCoinsObj = Obj("DoubleCoins", ui, false);
        m.doubleScoreObj = Obj("DoubleScore", ui, false);
        m.dayGroup = Obj("DayGroup", ui, false);
        m.dayBar = Obj("DayBar", m.dayGroup.transform).AddComponent<Image>();
        m.frontBar = Obj("FrontBar", m.dayGroup.transform).AddComponent<Image>();
        // The day bar starts empty.
        m.dayBar.fillAmount = 0;
        m.charController = Obj("CharController", ui, false);

        m.tutoAllGroup = Obj("TutoAllGroup", ui, false);
        m.tutoGroup = Obj("TutoGroup", m.tutoAllGroup.transform, false);
        m.tutoText = Obj("Tuto", m.tutoGroup.transform).AddComponent<Text>();
        m.handTuto = Obj("HandTuto", m.tutoAllGroup.transform, false);

        m.continueGroup = Obj("ContinueGroup", ui, false);
        m.continuarTimer = Obj("ContinueTimer", m.continueGroup.transform).AddComponent<TMP_Text>();
        m.custoReviverTxt = Obj("ContinueCost", m.continueGroup.transform).AddComponent<Text>();
        m.pauseScreen = Button("PauseScreen", ui, "Paused", false);

        // End of run
        m.giftBarGroup = Obj("GiftBarGroup", ui, false);
        m.giftBar = Obj("GiftBar", m.giftBarGroup.transform).AddComponent<Image>();
        m.giftBottonBarText = Obj("GiftBarBottom", m.giftBarGroup.transform).AddComponent<Text>();
        m.giftTopBarText = Obj("GiftBarTop", m.giftBarGroup.transform).AddComponent<Text>();
        m.fogos = Obj("Fireworks", ui, false);
        m.trofeuGroup = Button("TrophyGroup", ui, "New best score!", false);
        m.retryBt = Button("RetryBt", ui, "Retry", false);
        m.replayBt = Button("ReplayBt", ui, "Play again", false);
        m.leaderboardBt = Button("LeaderboardBt", ui, "Leaderboard", false);
        m.newMomboBt = Button("NewMomboBt", ui, "New mombo", false);
        m.freeGiftBar = Button("FreeGiftBar", ui, "Free gift", false);
        m.objetivoCompl = Button("ObjectiveCompleted", ui, "Objective completed", false);
        m.rateUsbar = Button("RateUsBar", ui, "Rate us", false);
        m.giftTimer = Button("GiftTimer", ui, "Next free gift in 6 hours", false);
        m.rewardGroup = Obj("RewardGroup", ui, false);
        m.earnCoinsBar = Button("EarnCoinsBar", ui, "Watch a video: +100 coins", false);
        // ChooseVideo and its two inactive buttons sit on the earn-coins bar itself.
        var video = m.earnCoinsBar.AddComponent<ChooseVideo>();
        video.unityAdsBt = Obj("UnityAdsBt", m.earnCoinsBar.transform, false);
        video.adcolonyBt = Obj("AdColonyBt", m.earnCoinsBar.transform, false);
        m.coinsToCharBar = Obj("CoinsToMomboBar", ui, false);
        // The MoedasFaltantes script and the Text it writes to are on the same object.
        m.coinsToCharBar.AddComponent<MoedasFaltantes>().coinsText = m.coinsToCharBar.AddComponent<Text>();

        var giftObj = Obj("GiftScreen", ui, false);
        // One object serves as both the received-gift effect and the gift screen.
        m.receivedGiftFx = giftObj;
        var gift = giftObj.AddComponent<GiftScreen>();
        gift._anim = giftObj.AddComponent<Animator>();
        // Animation events by state: in ReceiveGift, SetOpenFalse fires at 1 s. In OpeningGift,
        // GetCoins fires at 0.8 s and then ActiveFalse at 2 s, so the coins are given before the
        // screen hides.
        gift._anim.AddEvent("ReceiveGift", 1f, "SetOpenFalse");
        gift._anim.AddEvent("OpeningGift", 0.8f, "GetCoins");
        gift._anim.AddEvent("OpeningGift", 2f, "ActiveFalse");
        gift.amountGroup = Obj("AmountGroup", giftObj.transform);
        gift.amountTxt = Obj("GiftAmount", gift.amountGroup.transform).AddComponent<TMP_Text>();

        BuildDailyReward(m, ui);
        // One array instance is shared by the animals screen and the mombo selection screen, so
        // both screens act on the same five objects.
        var disabled = new[] { m.initialGroup, m.mainIcons, m.logo, m.bestScoreGroup, m.coinGroup };
        BuildAnimalsScreen(ui, disabled);
        // The selection screen is built first because the new-mombo screen takes its object.
        var select = BuildSelectMomboScreen(ui, disabled);
        BuildNewMomboScreen(ui, select);
    }

    static void BuildDailyReward(InGameSceneManager m, Transform ui)
    {
        var go = Obj("DailyReward", ui, false);
        var d = go.AddComponent<DailyReward>();
        d.claimBt = Button("ClaimBt", go.transform, "Claim", false);
        d.timer = Obj("Timer", go.transform, false);
        d.timerText = d.timer.AddComponent<Text>();
        // Five days, Day1 to Day5 at indexes 0 to 4. Each day's Image and Text are on the same
        // object.
        d.dayBack = new Image[5];
        d.dayText = new Text[5];
        for (int i = 0; i < 5; i++)
        {
            var day = Obj("Day" + (i + 1), go.transform);
            d.dayBack[i] = day.AddComponent<Image>();
            d.dayText[i] = day.AddComponent<Text>();
        }
        d._green = new Color(0.28f, 0.87f, 0.36f);
        d._purple = new Color(0.52f, 0.25f, 0.8f);
        d._yellow = new Color(1f, 0.85f, 0.2f);
        d.rewardGroup = Obj("DailyRewardGroup", go.transform, false);
        d.coinText = Obj("DailyCoins", d.rewardGroup.transform).AddComponent<TMP_Text>();
        // The same button object that BuildScreens placed in the main icons.
        d.buttonGift = m.dailyrewardBt;
        d.backTomorrow = Button("BackTomorrow", go.transform, "Come back tomorrow", false);
    }

    static void BuildAnimalsScreen(Transform ui, GameObject[] disabled)
    {
        var go = Obj("AnimalsScreen", ui, false);
        var a = go.AddComponent<AnimalsScreen>();
        a.disabledGameobjects = disabled;
        a.questGroup = Obj("QuestGroup", go.transform).transform;
        a.quantidadeAnimais = Obj("AnimalsCount", go.transform).AddComponent<Text>();
        a.pigText = Obj("PigQuest", a.questGroup).AddComponent<Text>();
        // Twenty-three quests, one for each of God's 23 animals.
        a.questList = new GameObject[23];
        for (int i = 0; i < a.questList.Length; i++)
        {
            var q = Obj("Quest" + i, a.questGroup);
            var animal = q.AddComponent<Animal>();
            animal.unlockedModel = Obj("Model", q.transform);
            animal.grayModel = Obj("Gray", q.transform);
            animal.info = q.AddComponent<Text>();
            animal.background = q.AddComponent<Image>();
            a.questList[i] = q;
        }
        a.newAnimScreen = Obj("NewAnimalScreen", go.transform, false);
        a.newAnimName = Obj("NewAnimalName", a.newAnimScreen.transform).AddComponent<Text>();
        a.objCompleted = Obj("ObjectiveText", a.newAnimScreen.transform).AddComponent<Text>();
        // Index i holds NewAnimal(i + 3), so the 20 entries cover animals 3 to 22, which are
        // exactly those God does not unlock from the start.
        a.newAnimals = new GameObject[20];
        for (int i = 0; i < a.newAnimals.Length; i++)
            a.newAnimals[i] = Obj("NewAnimal" + (i + 3), a.newAnimScreen.transform, false);
        a.fogos = Obj("AnimalFireworks", a.newAnimScreen.transform, false);
    }

    static GameObject BuildSelectMomboScreen(Transform ui, GameObject[] disabled)
    {
        var go = Obj("SelectMomboScreen", ui, false);
        var s = go.AddComponent<SelectMomboScreen>();
        s.disabledGameobjects = disabled;
        s.momboGroup = Obj("MomboGroup", go.transform).transform;
        // Eleven models, one for each of God's mombos, and momboPosition records each one's index.
        for (int i = 0; i < 11; i++)
        {
            var model = Obj("MomboModel" + i, s.momboGroup);
            var mm = model.AddComponent<MomboModels>();
            mm.momboPosition = i;
            mm.unlockedMombo = Obj("Unlocked", model.transform);
            mm.lockedMombo = Obj("Locked", model.transform);
            mm._anim = model.AddComponent<Animator>();
            // Adds to _mombos without creating it, so SelectMomboScreen must already hold an empty
            // list.
            s._mombos.Add(model);
        }
        s.nameTxt = Obj("MomboName", go.transform).AddComponent<Text>();
        s.worldText = Obj("WorldName", go.transform).AddComponent<Text>();
        s.mombosUnlockedTxt = Obj("MombosUnlocked", go.transform).AddComponent<Text>();
        s._worlds = new GameObject[7];
        for (int i = 0; i < 7; i++)
            s._worlds[i] = Obj("SelectWorld" + i, go.transform, false);
        s.selectBt = Button("SelectBt", go.transform, "Select");
        s.buyButton = Button("BuyBt", go.transform, "Buy");
        s.backBt = Obj("BackBt", go.transform);
        s.particles = Obj("UnlockParticles", go.transform, false);
        return go;
    }

    static void BuildNewMomboScreen(Transform ui, GameObject select)
    {
        var go = Obj("NewMomboScreen", ui, false);
        var n = go.AddComponent<NewMomboScreen>();
        n.door = Obj("Door", go.transform);
        n.door.AddComponent<Animator>();
        n.mombosScreen = select;
        n.backBt = Obj("NewMomboBackBt", go.transform);
        n.newMomboBt = Button("OpenDoorBt", go.transform, "Open for 500 coins");
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // With worldPositionStays false, the new object keeps its local position, rotation and
        // scale under the parent.
        if (parent != null)
            go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>A button or bar, with its label.</summary>
    static GameObject Button(string name, Transform parent, string label, bool active = true)
    {
        var go = Obj(name, parent, active);
        go.AddComponent<Text>().text = label;
        return go;
    }

    /// <summary>An inactive popup whose animation hides it after seconds, by an animation event.</summary>
    static GameObject Popup(string name, Transform parent, float seconds, string hide = "SelfActiveFalse")
    {
        var go = Obj(name, parent, false);
        // ActiveFalse is added only for the default hide event. Any other event name must be
        // handled by a component the caller adds.
        if (hide == "SelfActiveFalse")
            go.AddComponent<ActiveFalse>();
        var anim = go.AddComponent<Animator>();
        // The popup's animation starts in a "Show" state, and the hide event is placed in that
        // state at the given number of seconds.
        anim.defaultState = "Show";
        anim.AddEvent("Show", seconds, hide);
        return go;
    }

    static GameObject[] Pool(string name, Transform parent, int count, float seconds)
    {
        var pool = new GameObject[count];
        // Objects are named after the pool plus their index, for example Gold0 to Gold3.
        for (int i = 0; i < count; i++)
            pool[i] = Popup(name + i, parent, seconds);
        return pool;
    }

    static GameObject[] Creatures<T>(string name, Transform parent, int count, float vel) where T : MonoBehaviour, new()
    {
        var pool = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            pool[i] = Creature<T>(Obj(name + i, parent, false), vel).gameObject;
        }
        return pool;
    }

    /// <summary>Something that crosses the screen: a body without gravity, a 2-unit box and its script.</summary>
    static T Creature<T>(GameObject go, float vel) where T : MonoBehaviour, new()
    {
        go.AddComponent<Rigidbody>().useGravity = false;
        go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        var script = go.AddComponent<T>();
        // Sets the public field vel by reflection. If T has no such field, GetField returns null
        // and the call throws. If vel isn't a float, SetValue throws ArgumentException.
        typeof(T).GetField("vel").SetValue(script, vel);
        return script;
    }

    static AudioClip Clip(string name)
    {
        // A clip with only a name and no sound data.
        return new AudioClip { name = name };
    }
}
