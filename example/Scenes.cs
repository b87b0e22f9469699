using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as Unity's scene files would hold them: each script in the scene where the game
/// uses it, with its public fields wired. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public const int Floor = 8, Units = 10;

    public static void Register()
    {
        Host.layers[Floor] = "Floor";
        Host.layers[Units] = "Units";
        Host.scenes[0] = Menu;
        for (int level = 1; level <= 50; level++) Host.scenes[level] = Stage;
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        if (parent) obj.transform.SetParent(parent);
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() => Make(name, parent, active).AddComponent<T>();

    static StageController Controller()
    {
        StageController controller = Add<StageController>("StageController");
        controller.tag = "GameController";
        controller.introMusic = controller.gameObject.AddComponent<AudioSource>();
        controller.introMusic.clip = new AudioClip { name = "intro" };
        Add<EventSystem>("EventSystem");
        return controller;
    }

    // A button with a text label as its child, as the shop's buttons are built.
    static T ShopButton<T>(Transform panel) where T : MonoBehaviour, new()
    {
        GameObject button = Make(typeof(T).Name, panel);
        button.AddComponent<Button>();
        Add<Text>("Label", button.transform).text = "BUY";
        return button.AddComponent<T>();
    }

    // A panel that fades in and leads to the mission screen once the Player reaches it or the stage is won.
    static MissionPanel MissionPanel(GameObject missionScreen)
    {
        MissionPanel panel = Add<MissionPanel>("MissionPanel");
        panel.gameObject.AddComponent<BoxCollider>();
        panel.endPanel = Make("EndPanel", null, false);
        panel.intro = Add<Image>("Fade", panel.endPanel.transform);
        panel.MissionPanelActivate = missionScreen;
        return panel;
    }

    static void Menu()
    {
        Add<GameControl>("GameControl");
        StageController controller = Controller();
        controller.myMain = Add<MyMain>("MyMain");
        Add<GooglePlaySignIn>("GooglePlaySignIn");
        Add<SceneSwapper>("SceneSwapper");

        GameObject missionScreen = controller.missionScreen = Make("MissionScreen", null, false);
        StageInitialController stages = missionScreen.AddComponent<StageInitialController>();
        MissionPanelLevelCheck levelCheck = missionScreen.AddComponent<MissionPanelLevelCheck>();
        levelCheck.stageController = missionScreen;
        levelCheck.stageControllerScript = stages;
        for (int level = 1; level <= 50; level++)
        {
            Button button = Add<Button>("l" + level, missionScreen.transform);
            button.interactable = false;
            typeof(StageInitialController).GetField("l" + level).SetValue(stages, button);
            typeof(StageInitialController).GetField("l" + level + "Image").SetValue(stages, Make("l" + level + "Image", button.transform, false));
            LevelSelectIntro intro = button.gameObject.AddComponent<LevelSelectIntro>();
            intro.level = level;
            intro.thisPanel = missionScreen;
        }

        Transform shop = Make("Shop").transform;
        Text xp = Add<Text>("XP", shop);
        Reload reload = ShopButton<Reload>(shop);
        reload.XPText = xp;
        reload.reloadLevelText = Add<Text>("ReloadLevel", shop);
        reload.reloadLevelCostText = Add<Text>("ReloadCost", shop);
        reload.timeBetweenBulletsText = Add<Text>("ReloadTime", shop);
        RotationUpgrade rotation = ShopButton<RotationUpgrade>(shop);
        rotation.XPText = xp;
        rotation.rotationLevelText = Add<Text>("RotationLevel", shop);
        rotation.rotationLevelCostText = Add<Text>("RotationCost", shop);
        rotation.rotationKeyboardText = Add<Text>("Rotation", shop);
        SpeedUpgrade speed = ShopButton<SpeedUpgrade>(shop);
        speed.XPText = xp;
        speed.speedLevelText = Add<Text>("SpeedLevel", shop);
        speed.speedLevelCostText = Add<Text>("SpeedCost", shop);
        speed.speedHPText = Add<Text>("SpeedHP", shop);
        ReloadUpgradeCost reloadCost = Add<ReloadUpgradeCost>("ReloadUpgradeCost", shop);
        reloadCost.reloadLevelCostText = reload.reloadLevelCostText;

        FlashingText statsButton = Add<FlashingText>("StatsButton");
        statsButton.flashingText = Add<Text>("Label", statsButton.transform);
        statsButton.flashingText.text = "STATS";
        Transform statsPanel = Make("StatsPanel").transform;
        Stats stats = statsPanel.gameObject.AddComponent<Stats>();
        stats.tanksDestroyedText = Add<Text>("TanksDestroyed", statsPanel);
        stats.timesDiedText = Add<Text>("TimesDied", statsPanel);
        stats.XPTotalText = Add<Text>("XPTotal", statsPanel);
        stats.rankImage = Add<Image>("Rank", statsPanel);
        stats.rankText = Add<Text>("RankName", statsPanel);
        stats.nextRankXP = Add<Text>("NextRank", statsPanel);
        for (int rank = 1; rank <= 8; rank++) typeof(Stats).GetField("rank" + rank).SetValue(stats, new Sprite { name = "rank" + rank });
        TanksDestroyed totals = statsPanel.gameObject.AddComponent<TanksDestroyed>();
        totals.tanksDestroyedText = Add<Text>("Kills", statsPanel);
        totals.timesDiedText = Add<Text>("Deaths", statsPanel);

        MusicToggle music = Add<MusicToggle>("MusicToggle");
        music.toggle = music.gameObject.AddComponent<Toggle>();
        Add<Reset>("ResetButton");
        NoRate rate = Add<NoRate>("RatePanel", null, false);
        rate.panel = controller.ratePanel = rate.gameObject;
        MissionPanel(missionScreen);
    }

    static GameObject Prefab(string name, string tag)
    {
        GameObject prefab = Make(name, null, false);
        prefab.tag = tag;
        return prefab;
    }

    static ObjectPooler.Pool Pool(string name, string tag) => new ObjectPooler.Pool { prefab = Prefab(name, tag), amount = 5, willGrow = true };

    // A body on the units' layer with a box around it, a health bar and its hit sounds.
    static GameObject Unit(string name, string tag, Vector3 position, out Slider health, out Image fill)
    {
        GameObject unit = Make(name);
        unit.tag = tag;
        unit.layer = Units;
        unit.transform.position = position;
        unit.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
        unit.AddComponent<AudioSource>();
        health = Add<Slider>("HealthBar", unit.transform);
        health.maxValue = 400f;
        fill = Add<Image>("Fill", health.transform);
        return unit;
    }

    // An enemy tank of one kind with its turret gun, the eyes that it aims with and its muzzle.
    static GameObject Enemy<TEnemy, TGun>(string name, Vector3 position, bool active = true) where TEnemy : MonoBehaviour, new() where TGun : MonoBehaviour, new()
    {
        GameObject body = Unit(name, "Enemy", position, out Slider health, out Image fill);
        body.AddComponent<NavMeshAgent>().speed = 3f;
        TEnemy enemy = body.AddComponent<TEnemy>();
        Text hitText = Add<Text>("HitText", body.transform, false);
        foreach ((string field, object value) in new (string, object)[] { ("enemyHealthSlider", health), ("m_FillImage", fill), ("hitText", hitText.gameObject), ("hit", new AudioClip { name = "hit" }) })
            typeof(TEnemy).GetField(field).SetValue(enemy, value);
        TGun gun = Add<TGun>("Gun", body.transform);
        gun.gameObject.AddComponent<AudioSource>();
        foreach ((string field, object value) in new (string, object)[] { ("RotationSpeed", 5f), ("fireRate", 2f), ("shootingDistance", 15f), ("radius", 12f),
            ("spawn", Make("Spawn", gun.transform).transform), ("eyes", Make("Eyes", gun.transform).transform), ("shoot", new AudioClip { name = "shoot" }) })
            typeof(TGun).GetField(field).SetValue(gun, value);
        body.SetActive(active);
        return body;
    }

    static void Stage()
    {
        StageController controller = Controller();
        controller.enemyLeft = 4;
        controller.missionFailedMessage = Make("MissionFailed", null, false);
        controller.missionPanel = MissionPanel(Make("MissionPanelActivate", null, false));

        ObjectPooler pooler = Add<ObjectPooler>("ObjectPooler");
        pooler.bullet = Pool("Bullet", "Bullet");
        pooler.enemyBullet = Pool("BulletEnemy", "Bullet Enemy");
        pooler.enemyFastBullet = Pool("BulletEnemyFast", "Bullet Enemy Fast");
        pooler.enemyTigerBullet = Pool("BulletEnemyTiger", "Bullet Enemy Tiger");
        pooler.friendlyBullet = Pool("BulletFriendly", "Bullet Friendly");
        pooler.muzzleFire = Pool("MuzzleFire", "Untagged");
        pooler.hitExplosion = Pool("HitExplosion", "Untagged");
        pooler.deathExplosion = Pool("DeathExplosion", "Untagged");

        GameObject floor = Make("Floor");
        floor.layer = Floor;
        BoxCollider ground = floor.AddComponent<BoxCollider>();
        ground.center = new Vector3(0f, -0.5f, 0f);
        ground.size = new Vector3(200f, 1f, 200f);

        GameObject player = Unit("Player", "Player", new Vector3(0f, 1f, 0f), out Slider health, out Image fill);
        player.AddComponent<Rigidbody>();
        TankBodyMovement body = player.AddComponent<TankBodyMovement>();
        body.speed = 20f;
        body.backwardSpeed = 10f;
        EngineSounds engine = player.AddComponent<EngineSounds>();
        engine.engineAudio = player.GetComponent<AudioSource>();
        engine.m_EngineIdling = engine.engineAudio.clip = new AudioClip { name = "idling" };
        engine.m_EngineDriving = new AudioClip { name = "driving" };
        PlayerDamage damage = player.AddComponent<PlayerDamage>();
        damage.playerHealthSlider = health;
        damage.m_FillImage = fill;
        damage.audio = engine.engineAudio;
        damage.hit = new AudioClip { name = "hit" };
        TankTurretMovement turret = Add<TankTurretMovement>("Turret", player.transform);
        turret.gameObject.AddComponent<AudioSource>();
        turret.RotationSpeed = 5f;
        turret.spawn = Make("Spawn", turret.transform).transform;
        turret.ReloadSlider = Add<Slider>("ReloadBar", turret.transform);
        Add<Image>("Fill", turret.ReloadSlider.transform);
        turret.shoot = new AudioClip { name = "shoot" };

        Camera camera = Add<Camera>("MainCamera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 30f, 0f);
        camera.gameObject.AddComponent<EZCameraShake.CameraShaker>();
        camera.gameObject.AddComponent<SmoothFollow>().ball = player;

        Enemy<Enemy, Gun>("Enemy", new Vector3(4f, 1f, 9f));
        Enemy<Enemy2, Gun2>("Enemy2", new Vector3(-3f, 1f, 9f));
        Enemy<EnemyTiger, GunTiger>("EnemyTiger", new Vector3(-18f, 1f, 14f));
        KillsToActivate reinforcements = Add<KillsToActivate>("Reinforcements");
        reinforcements.enableObject1 = Make("WaveMarker1", null, false);
        reinforcements.enableObject2 = Make("WaveMarker2", null, false);
        reinforcements.enableObject5 = Enemy<Enemy, Gun>("Reinforcement", new Vector3(6f, 1f, 12f), false);

        GameObject friend = Unit("Friendly", "Friendly", new Vector3(-14f, 1f, 8f), out health, out fill);
        FriendlyDamage friendDamage = friend.AddComponent<FriendlyDamage>();
        friendDamage.playerHealthSlider = health;
        friendDamage.m_FillImage = fill;
        friendDamage.audio = friend.GetComponent<AudioSource>();
        friendDamage.hit = new AudioClip { name = "hit" };
        GunFriendly friendGun = Add<GunFriendly>("Gun", friend.transform);
        friendGun.gameObject.AddComponent<AudioSource>();
        friendGun.stageController = controller.gameObject;
        friendGun.home = friend;
        friendGun.RotationSpeed = 5f;
        friendGun.fireRate = 2f;
        friendGun.shootingDistance = 15f;
        friendGun.radius = 12f;
        friendGun.spawn = Make("Spawn", friendGun.transform).transform;
        friendGun.eyes = Make("Eyes", friendGun.transform).transform;
        friendGun.muzzleFire = Prefab("MuzzleFire", "Untagged");
        friendGun.shoot = new AudioClip { name = "shoot" };
    }
}
