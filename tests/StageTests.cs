/*
 * Play a stage through the same host. Stage sets progress on GameControl in the menu and then
 * loads scene 1. The tests drive the tank with keys, axes and taps, report hits through Hit, and
 * advance simulated time with Host.Frame and Host.Run. Assertions read the live components and,
 * for anything that must persist, a fresh GameControl loaded from the save. Theories cover the
 * level tables, while facts follow a stage from the first shot to its end.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

public class StageTests : GameTest
{
    /// <summary>
    /// Theories pass component types as values, so FindObjectOfType&lt;T&gt; is built for the
    /// runtime type through reflection and its result is cast to Component.
    /// </summary>
    static Component Find(Type kind) => (Component)typeof(Object).GetMethod(nameof(Object.FindObjectOfType)).MakeGenericMethod(kind).Invoke(null, null);

    static void Tap(Vector3 at)
    {
        // The floor point's x and z become the touch's screen x and y, and one frame lets the
        // turret read the new touch.
        Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector3(at.x, at.z, 0f) });
        Host.Frame(0.02f);
    }

    // Waits for the reload, taps the floor at the point and waits for the shot.
    static void Fire(TankTurretMovement turret, Vector3 at)
    {
        // The count before the tap is kept, so that an increase of exactly one proves the shot.
        int fired = turret.numberOfBullets;
        while (turret.timer <= turret.timeBetweenBullets) Host.Frame(0.02f);
        Tap(at);
        // The loop waits at most 200 frames of 0.02 seconds, four simulated seconds, for the shot
        // to register.
        for (int i = 0; i < 200 && turret.numberOfBullets == fired; i++) Host.Frame(0.02f);
        Assert.Equal(fired + 1, turret.numberOfBullets);
    }

    [Fact]
    public void WDrivesTheTankForwardUpToItsMaxSpeed()
    {
        // speedLevel 2 gives a top speed of 8, between the 6 at level 0 and the 10 at level 4 in
        // the theory below.
        Stage(game => game.speedLevel = 2);
        TankBodyMovement body = Find<TankBodyMovement>();
        AudioSource engine = body.GetComponent<AudioSource>();
        // Standing still, the engine plays its idling clip. One second of W then reaches 8 to
        // three decimals and carries the tank past z 4 with the driving clip playing.
        Host.Run(0.6f);
        Assert.Equal("idling", engine.clip.name);
        Input.keys.Add(KeyCode.W);
        Host.Run(1f);
        Assert.Equal(8f, body.velocity, 3);
        Assert.True(body.transform.position.z > 4f);
        Assert.True(engine.clip.name == "driving" && engine.isPlaying);
        Input.keys.Clear();
        // Releasing W and zeroing the rigidbody's velocity brings the idling clip back within 0.1
        // seconds.
        body.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Host.Run(0.1f);
        Assert.Equal("idling", engine.clip.name);
    }

    /// <summary>
    /// Top speed rises from 6 at level 0 to 10 at level 4, and turning from 22 to 32 at level 5. A
    /// damaged tank gets 0 for both, and tankDamaged is cleared once the stage has applied it.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false, 6f, 22f)]
    [InlineData(4, 5, false, 10f, 32f)]
    [InlineData(4, 5, true, 0f, 0f)]
    public void SpeedAndRotationLevelsSetTheTanksLimitsUnlessItIsDamaged(int speedLevel, int rotationLevel, bool damaged, float maxSpeed, float rotation)
    {
        Stage(game => { game.speedLevel = speedLevel; game.rotationLevel = rotationLevel; game.tankDamaged = damaged; });
        TankBodyMovement body = Find<TankBodyMovement>();
        Assert.Equal((maxSpeed, rotation, false), (body.maxSpeed, body.rotationKeyboard, Game.tankDamaged));
    }

    [Fact]
    public void TurningStopsWhileDrivingAndBadGearsReverseTheStick()
    {
        // rotationLevel 3 gives 22 + 2 × 3 = 28, so one second at full Horizontal axis turns the
        // body 28 degrees.
        Stage(game => game.rotationLevel = 3);
        TankBodyMovement body = Find<TankBodyMovement>();
        Rigidbody rigidbody = body.GetComponent<Rigidbody>();
        Input.axes["Horizontal"] = 1f;
        Host.Run(1f);
        Quaternion turned = body.transform.rotation;
        Assert.Equal(28f, Quaternion.Angle(Quaternion.identity, turned), 0);
        // Holding S while the axis is still 1 must leave the heading unchanged, so turning stops
        // while driving.
        Input.keys.Add(KeyCode.S);
        Host.Run(0.5f);
        Assert.Equal(0f, Quaternion.Angle(turned, body.transform.rotation), 3);

        Input.keys.Clear();
        Input.axes.Clear();
        Vector3 forward = body.transform.forward;
        // The dot product of velocity and the old forward on the ground plane shows the direction
        // of travel. The Vertical axis pushes forward normally, and it does not with badGears.
        foreach (bool badGears in new[] { false, true })
        {
            Game.badGears = badGears;
            rigidbody.velocity = Vector3.zero;
            CrossPlatformInputManager.SetAxis("Vertical", 1f);
            Host.Run(0.2f);
            CrossPlatformInputManager.SetAxis("Vertical", 0f);
            Assert.Equal(!badGears, rigidbody.velocity.x * forward.x + rigidbody.velocity.z * forward.z > 0f);
        }
    }

    [Fact]
    public void ATapOnTheFloorTurnsTheTurretAndFiresOnceReloaded()
    {
        Stage();
        TankTurretMovement turret = Find<TankTurretMovement>();
        Vector3 enemy = Find<Enemy>().transform.position;
        // A tap straight after the stage starts fires nothing within a second, because the first
        // reload is still running.
        Tap(enemy);
        Host.Run(1f);
        Assert.Equal(0, turret.numberOfBullets);

        // The bullet is a pooled copy placed at the turret's spawn, and the muzzle flash is pooled
        // as well. Both the timer and the reload slider restart from near zero.
        Fire(turret, enemy);
        GameObject bullet = GameObject.FindGameObjectWithTag("Bullet");
        Assert.Contains(bullet, ObjectPooler.current.bullet.pooledObjects);
        Assert.Equal(turret.spawn.position, bullet.transform.position);
        Assert.Contains(ObjectPooler.current.muzzleFire.pooledObjects, muzzle => muzzle.activeSelf);
        Assert.True(turret.timer < 0.05f && turret.ReloadSlider.value < 0.05f);
        Vector3 aim = enemy - turret.transform.position;
        // The turret's heading is compared, within 3 degrees, with the aim flattened onto the
        // ground plane.
        Assert.True(Quaternion.Angle(turret.transform.rotation, Quaternion.LookRotation(new Vector3(aim.x, 0f, aim.z))) < 3f);

        // 2.1 seconds covers the 2 second reload at level 0, after which the slider's fill turns
        // green.
        Host.Run(2.1f);
        Assert.Equal(Color.green, turret.ReloadSlider.GetComponentInChildren<Image>().color);
        // With the pointer reported over a UI object, a tap neither turns the turret nor fires.
        EventSystem.current.pointerOverGameObject = true;
        Quaternion before = turret.transform.rotation;
        Tap(Find<Enemy2>().transform.position);
        Host.Run(1f);
        Assert.Equal((1, 0f), (turret.numberOfBullets, Quaternion.Angle(before, turret.transform.rotation)));
    }

    /// <summary>
    /// Reload time falls by 0.1 second per level, from 2 at level 0 to 1 at level 10. The special
    /// reload flag gives 7 seconds whatever the level and is cleared once applied.
    /// </summary>
    [Theory]
    [InlineData(0, false, 2f)]
    [InlineData(5, false, 1.5f)]
    [InlineData(10, false, 1f)]
    [InlineData(3, true, 7f)]
    public void ReloadTimeFollowsTheReloadLevelOrTheSpecialFlag(int level, bool special, float seconds)
    {
        Stage(game => { game.reloadLevel = level; game.specialPlayerBulletReload = special; });
        TankTurretMovement turret = Find<TankTurretMovement>();
        Assert.Equal((seconds, seconds, false), (turret.timeBetweenBullets, turret.ReloadSlider.maxValue, Game.specialPlayerBulletReload));
    }

    [Fact]
    public void TheShotPastTheBulletAllowanceFailsTheMission()
    {
        StageController stage = Stage(game => game.limitedBullets = true);
        TankTurretMovement turret = Find<TankTurretMovement>();
        // With an allowance of one, the first shot leaves the mission running and the second fails
        // it 1.1 seconds later. The failure counts one battle and clears limitedBullets, and three
        // more seconds return to the mission screen.
        turret.bulletAmount = 1;
        Fire(turret, Find<Enemy>().transform.position);
        Host.Run(1.1f);
        Assert.False(stage.missionFailedMessage.activeSelf);
        Fire(turret, Find<Enemy>().transform.position);
        Host.Run(1.1f);
        Assert.True(stage.missionFailedMessage.activeSelf);
        Assert.Equal((1, false), (Saved().numberOfBattles, Game.limitedBullets));
        Host.Run(3f);
        Assert.True(Find<StageController>().missionScreen.activeSelf);
    }

    [Fact]
    public void ThePlayersDeathIsCountedAndLeadsToTheMissionScreen()
    {
        // armourLevel 2 gives 400 health. The three enemy bullet kinds take 100, 150 and 220, so
        // health goes from 400 to 300, to 150 and then to -70, which kills the player.
        StageController stage = Stage(game => game.armourLevel = 2);
        PlayerDamage player = Find<PlayerDamage>();
        Assert.Equal((400f, 400f), (player.playerHealth, player.playerHealthSlider.maxValue));
        Hit(player, "Bullet Enemy");
        Assert.Equal(300f, player.playerHealthSlider.value);
        Hit(player, "Bullet Enemy Fast");
        Assert.Equal(150f, player.playerHealth);
        Vector3 rest = Camera.main.transform.localPosition;
        Hit(player, "Bullet Enemy Tiger");
        Assert.Equal(-70f, player.playerHealth);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(1, Saved().timesDied);
        Assert.Contains(ObjectPooler.current.deathExplosion.pooledObjects, explosion => explosion.activeSelf);
        // 0.3 seconds after the death the camera has left its rest position. Five seconds later
        // the failure message shows, and three more bring the menu scene with the mission screen
        // open.
        Host.Run(0.3f);
        Assert.NotEqual(rest, Camera.main.transform.localPosition);
        Host.Run(5f);
        Assert.True(stage.missionFailedMessage.activeSelf);
        Host.Run(3f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Find<StageController>().missionScreen.activeSelf);
    }

    /// <summary>
    /// Health for armour levels 0, 1, 3, 4 and 5 is 300, 350, 450, 500 and 600, and the death test
    /// above uses 400 at level 2.
    /// </summary>
    [Theory]
    [InlineData(0, 300f)]
    [InlineData(1, 350f)]
    [InlineData(3, 450f)]
    [InlineData(4, 500f)]
    [InlineData(5, 600f)]
    public void ArmourLevelSetsThePlayersHealth(int level, float health)
    {
        Stage(game => game.armourLevel = level);
        PlayerDamage player = Find<PlayerDamage>();
        Assert.Equal((health, health), (player.playerHealth, player.playerHealthSlider.maxValue));
    }

    [Theory]
    [InlineData("Bullet Enemy")]
    [InlineData("Bullet Enemy Fast")]
    [InlineData("Bullet Enemy Tiger")]
    public void TheSpecialBulletKillsThePlayerAtOnce(string bulletTag)
    {
        StageController stage = Stage(game => game.armourLevel = 5);
        // specialBullet is set after the stage has loaded. A single hit of any enemy kind then
        // kills even at 600 health and clears the flag.
        Game.specialBullet = true;
        PlayerDamage player = Find<PlayerDamage>();
        ObjectPooler.current.hitExplosion = ObjectPooler.current.deathExplosion = new ObjectPooler.Pool();
        Hit(player, bulletTag);
        Assert.False(player.gameObject.activeSelf || Game.specialBullet);
        Host.Run(5.1f);
        Assert.True(stage.missionFailedMessage.activeSelf);
    }

    /// <summary>
    /// Each enemy kind is paired with its gun, so the test can check that the gun is disabled on
    /// death and enabled again when the enemy is re-enabled.
    /// </summary>
    [Theory]
    [InlineData(typeof(Enemy), typeof(Gun))]
    [InlineData(typeof(Enemy2), typeof(Gun2))]
    [InlineData(typeof(EnemyTiger), typeof(GunTiger))]
    public void EnemiesTakeHitsBounceAndDie(Type kind, Type gunKind)
    {
        StageController stage = Stage();
        dynamic enemy = Find(kind);
        Behaviour gun = (Behaviour)Find(gunKind);
        Text hitText = ((GameObject)enemy.hitText).GetComponent<Text>();
        // With bounceChance at 100 the player's bullet bounces: the bullet is deactivated, health
        // stays 400 and no XP is paid. A friendly bullet then takes 100 without XP, and with
        // bounceChance 0 a player hit takes another 100 and pays 10 XP.
        enemy.bounceChance = 100f;
        Assert.False(Hit(enemy, "Bullet").activeSelf);
        Assert.Equal((400f, "Bounce!", 0f), ((float)enemy.enemyHealth, hitText.text, Game.XP));
        Hit(enemy, "Bullet Friendly");
        Assert.Equal((300f, 0f), ((float)enemy.enemyHealth, Game.XP));
        enemy.bounceChance = 0f;
        Hit(enemy, "Bullet");
        Assert.Equal((200f, "Hit!", 10f), ((float)enemy.enemyHealth, hitText.text, Game.XP));

        // Health 100 makes the next hit a kill. XP goes from 10 to 50 and XPThisMission also reads
        // 50, so the earlier hit's 10 counts toward the mission too. The kill tags the body Dead,
        // stops its NavMeshAgent, disables its gun and takes enemyLeft from 4 to 3.
        enemy.enemyHealth = 100f;
        ObjectPooler.current.hitExplosion = ObjectPooler.current.deathExplosion = new ObjectPooler.Pool();
        Hit(enemy, "Bullet");
        NavMeshAgent navi = ((Component)enemy).GetComponent<NavMeshAgent>();
        Assert.Equal(("Dead", 50f, 50f, 1, 3), ((string)enemy.tag, Game.XP, Game.XPThisMission, Saved().tanksDestroyed, stage.enemyLeft));
        Assert.Equal((0f, false, true), (navi.speed, gun.enabled, (bool)enemy.isDead));
        // A hit on the dead body leaves enemyLeft at 3, so each enemy is counted once.
        Hit(enemy, "Bullet");
        Assert.Equal(3, stage.enemyLeft);
        // Ten seconds after death the body is deactivated. Enabling it again restores the Enemy
        // tag, speed 3 and the gun, while the saved mission XP stays 50.
        Host.Run(10.1f);
        Assert.False(((Component)enemy).gameObject.activeSelf);
        ((Component)enemy).gameObject.SetActive(true);
        Assert.Equal(("Enemy", 3f, true, false, 50f), ((string)enemy.tag, navi.speed, gun.enabled, (bool)enemy.isDead, Saved().XPThisMission));
    }

    [Theory]
    [InlineData(typeof(Enemy2))]
    [InlineData(typeof(EnemyTiger))]
    public void ACommandersDeathClearsTheStage(Type kind)
    {
        // With levelToLoad 1, clearing this stage saves levelReached 1. A commander's death sets
        // enemyLeft to 0 even with other enemies alive, and it opens the end panel.
        StageController stage = Stage(game => game.levelToLoad = 1);
        dynamic enemy = Find(kind);
        enemy.enemyCommander = true;
        enemy.bounceChance = 0f;
        enemy.enemyHealth = 1f;
        Hit(enemy, "Bullet");
        Assert.Equal((0, 1, true), (stage.enemyLeft, Saved().levelReached, stage.missionPanel.endPanel.activeSelf));
    }

    /// <summary>
    /// Damage by level is 100, 140, 160 and 180. The bounce chance falls from 15 at
    /// bounceChanceLevel 0 to 0 at 10. The special damage flag gives 400 damage and no bounce, and
    /// damageThisMission records the damage applied.
    /// </summary>
    [Theory]
    [InlineData(0, 0f, false, 100, 15f)]
    [InlineData(1, 5f, false, 140, 6f)]
    [InlineData(2, 9f, false, 160, 2f)]
    [InlineData(3, 10f, false, 180, 0f)]
    [InlineData(1, 1f, true, 400, 0f)]
    public void DamageAndBounceFollowTheUpgradeLevels(int damageLevel, float bounceLevel, bool special, int damage, float bounce)
    {
        Stage(game => { game.damageLevel = damageLevel; game.bounceChanceLevel = bounceLevel; game.specialPlayerBulletDamage = special; });
        Enemy enemy = Find<Enemy>();
        Assert.Equal((damage, bounce, damage), (enemy.damage, enemy.bounceChance, Game.damageThisMission));
    }

    /// <summary>
    /// Gun and Gun2 aim at the player while GunTiger aims at the friendly unit, and each fires
    /// bullets with its own tag.
    /// </summary>
    [Theory]
    [InlineData(typeof(Gun), "Bullet Enemy", "Player")]
    [InlineData(typeof(Gun2), "Bullet Enemy Fast", "Player")]
    [InlineData(typeof(GunTiger), "Bullet Enemy Tiger", "Friendly")]
    public void EnemyGunsFireFromTheirOwnPoolAtTheNearestTarget(Type kind, string bulletTag, string targetTag)
    {
        Stage();
        dynamic gun = Find(kind);
        Host.Run(3f);
        Assert.Equal(targetTag, ((Transform)gun.target).tag);
        Assert.True(GameObject.FindGameObjectWithTag(bulletTag));
    }

    [Fact]
    public void EnemyGunsHoldFireWithoutALineOfSightAndTurnToTheNearest()
    {
        Stage();
        // The wall box stands between Gun and its target, so within three seconds no Bullet Enemy
        // exists. Gun2, with a clear line, has fired.
        GameObject wall = new GameObject("Wall");
        wall.AddComponent<BoxCollider>().size = new Vector3(2f, 3f, 2f);
        wall.transform.position = new Vector3(2f, 1f, 4.5f);
        Host.Run(3f);
        Assert.False(GameObject.FindGameObjectWithTag("Bullet Enemy"));
        Assert.True(GameObject.FindGameObjectWithTag("Bullet Enemy Fast"));

        GameObject friend = Find<FriendlyDamage>().gameObject;
        // Moving the friendly unit near Gun makes it the nearest target within 0.6 seconds. Once
        // the unit is inactive, GunTiger is left with no target.
        friend.transform.position = new Vector3(4f, 1f, 6f);
        Host.Run(0.6f);
        Assert.Equal("Friendly", Find<Gun>().target.tag);
        friend.SetActive(false);
        Host.Run(0.6f);
        Assert.Null(Find<GunTiger>().target);
    }

    [Fact]
    public void TheFriendlyUnitFiresAtTheNearestActiveEnemy()
    {
        Stage();
        GunFriendly gun = Find<GunFriendly>();
        Host.Run(3f);
        // The friendly gun first picks EnemyTiger as the nearest enemy, and disabling it moves the
        // target to Enemy2.
        Assert.Equal("EnemyTiger", gun.target.gameObject.name);
        Assert.True(GameObject.FindGameObjectWithTag("Bullet Friendly"));
        Find<EnemyTiger>().gameObject.SetActive(false);
        Host.Run(0.6f);
        Assert.Equal("Enemy2", gun.target.gameObject.name);
    }

    /// <summary>
    /// One hit leaves 300 after an enemy or player bullet, 250 after a fast one and 180 after a
    /// Tiger bullet, and the slider follows the health.
    /// </summary>
    [Theory]
    [InlineData("Bullet Enemy", 300f)]
    [InlineData("Bullet", 300f)]
    [InlineData("Bullet Enemy Fast", 250f)]
    [InlineData("Bullet Enemy Tiger", 180f)]
    public void TheFriendlyUnitTakesDamageByBulletKind(string bulletTag, float health)
    {
        Stage();
        FriendlyDamage friend = Find<FriendlyDamage>();
        Hit(friend, bulletTag);
        Assert.Equal((health, health), (friend.playerHealth, friend.playerHealthSlider.value));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheFriendsDeathFailsTheMissionOnlyWhenItIsDefended(bool defend)
    {
        StageController stage = Stage();
        Game.defendFriend = defend;
        FriendlyDamage friend = Find<FriendlyDamage>();
        ObjectPooler.current.hitExplosion = ObjectPooler.current.deathExplosion = new ObjectPooler.Pool();
        // The first Tiger hit leaves 180 and the second takes health below zero, deactivating the
        // unit. The failure message follows 3.1 seconds later only when defendFriend is set.
        Hit(friend, "Bullet Enemy Tiger");
        Hit(friend, "Bullet Enemy Tiger");
        Assert.False(friend.gameObject.activeSelf);
        Host.Run(3.1f);
        Assert.Equal(defend, stage.missionFailedMessage.activeSelf);
    }

    [Fact]
    public void ReinforcementsComeAsEnemiesFall()
    {
        StageController stage = Stage();
        KillsToActivate reinforcements = Find<KillsToActivate>();
        Assert.True(reinforcements.enableObject1.activeSelf && reinforcements.enableObject2.activeSelf);
        Assert.False(reinforcements.enableObject5.activeSelf);
        // Setting enemyLeft to 3 is enough for the next frame to enable the fifth reinforcement,
        // which is off at the start.
        stage.enemyLeft = 3;
        Host.Frame(0.02f);
        Assert.True(reinforcements.enableObject5.activeSelf);
    }

    [Fact]
    public void TheLastKillClearsTheStageAndOpensTheNext()
    {
        StageController stage = Stage(game => game.levelToLoad = 1);
        // With one enemy left, the next frame brings in the fifth reinforcement. At 100 damage per
        // hit its 400 health takes four hits, and XPTotal 70 is three hits at 10 plus the 40 that
        // the killing hit adds.
        stage.enemyLeft = 1;
        Host.Frame(0.02f);
        Enemy enemy = Find<KillsToActivate>().enableObject5.GetComponent<Enemy>();
        enemy.bounceChance = 0f;
        for (int i = 0; i < 4; i++) Hit(enemy, "Bullet");
        Host.Frame(0.02f);
        GameControl saved = Saved();
        // Clearing the stage saves levelReached 1 and adds one battle, one rate count and one
        // kill.
        Assert.Equal((1, 70f, 1, 1, 1), (saved.levelReached, saved.XPTotal, saved.numberOfBattles, saved.countToRate, saved.tanksDestroyed));
        Assert.True(Game.missionCompleted && stage.missionPanel.endPanel.activeSelf);
        Host.Run(4.1f);
        StageController menu = Find<StageController>();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(menu.missionScreen.activeSelf && menu.missionScreen.GetComponent<StageInitialController>().l2.interactable);
    }

    [Fact]
    public void TheMissionPanelTriggerAnswersThePlayerAlone()
    {
        Stage();
        MissionPanel panel = Find<StageController>().missionPanel;
        // An enemy's collider entering the trigger is ignored; only the player's collider opens
        // the end panel.
        panel.gameObject.SendMessage("OnTriggerEnter", Find<Enemy>().GetComponent<BoxCollider>());
        Assert.False(panel.endPanel.activeSelf);
        panel.gameObject.SendMessage("OnTriggerEnter", Find<PlayerDamage>().GetComponent<BoxCollider>());
        Assert.True(panel.endPanel.activeSelf);
    }

    [Fact]
    public void PoolsHandOutInactiveCopiesAndGrowOnlyWhenAllowed()
    {
        Stage();
        ObjectPooler pooler = ObjectPooler.current;
        // An unused copy is handed out inactive, and asking again before activating it returns the
        // same copy.
        GameObject first = pooler.GetPooledObjectHitExplosion();
        Assert.False(first.activeSelf);
        Assert.Same(first, pooler.GetPooledObjectHitExplosion());
        // Each copy is activated as it is handed out, so every request gets a different inactive
        // copy, ending with exactly six entries. With willGrow false and all six active, the next
        // request returns null.
        for (int i = 0; i < 6; i++) pooler.GetPooledObjectHitExplosion().SetActive(true);
        Assert.Equal(6, pooler.hitExplosion.pooledObjects.Count);
        pooler.hitExplosion.willGrow = false;
        Assert.Null(pooler.GetPooledObjectHitExplosion());
    }
}
