using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for one run: loads the scenes, runs frames, sets the touch screen and keys as
/// a player would, and reports the contacts that Unity's physics would. The scripts do the rest.
/// </summary>
public static class Program
{
    static GameObject aimedAt;
    static (string tag, Func<Transform> target)[] enemyFire = { };
    static readonly HashSet<string> reported = new HashSet<string>();

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Play(1f);
        Console.WriteLine("Save file: " + Application.persistentDataPath + "/player.dat");
        StageController menu = Object.FindObjectOfType<StageController>();
        if (menu.ratePanel.activeSelf)
        {
            Console.WriteLine("Rate prompt: Later");
            menu.ratePanel.GetComponent<NoRate>().OnClickLater();
            Play(1f);
            menu = Object.FindObjectOfType<StageController>();
        }

        // The menu's Play button opens the mission screen.
        menu.missionScreen.SetActive(true);
        Play(1f);
        int open = OpenStages(menu);
        Console.WriteLine($"Mission screen: stages 1 to {open} open");
        Console.WriteLine($"Stage {open} chosen");
        StageButton(menu, open).GetComponent<LevelSelectIntro>().OnClick();
        Play(1f);

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        TankTurretMovement turret = player.GetComponentInChildren<TankTurretMovement>();
        Gun gun = Object.FindObjectOfType<Gun>();
        Gun2 gun2 = Object.FindObjectOfType<Gun2>();
        GunTiger gunTiger = Object.FindObjectOfType<GunTiger>();
        GunFriendly gunFriendly = Object.FindObjectOfType<GunFriendly>();
        enemyFire = new (string, Func<Transform>)[] { ("Bullet Enemy", () => gun.target), ("Bullet Enemy Fast", () => gun2.target),
            ("Bullet Enemy Tiger", () => gunTiger.target), ("Bullet Friendly", () => gunFriendly.target) };

        Input.keys.Add(KeyCode.W);
        Play(1f);
        Input.keys.Remove(KeyCode.W);
        TankBodyMovement body = player.GetComponent<TankBodyMovement>();
        Console.WriteLine($"Drove forward for 1 s: speed {body.velocity:F1} (max {body.maxSpeed}), engine sound {player.GetComponent<AudioSource>().clip.name}, at {player.transform.position}");
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;

        GameObject[] enemies = { Object.FindObjectOfType<Enemy>().gameObject, Object.FindObjectOfType<Enemy2>().gameObject,
            Object.FindObjectOfType<EnemyTiger>().gameObject, Object.FindObjectOfType<KillsToActivate>().enableObject5 };
        foreach (GameObject enemy in enemies)
        {
            for (int shots = 0; enemy.CompareTag("Enemy") && shots < 20; shots++)
            {
                while (turret.timer <= turret.timeBetweenBullets) Play(0.02f);
                aimedAt = enemy;
                Vector3 at = enemy.transform.position;
                Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector3(at.x, at.z, 0f) });
                int fired = turret.numberOfBullets;
                for (int frames = 0; turret.numberOfBullets == fired && frames < 200; frames++) Play(0.02f);
                Text hitText = enemy.GetComponentInChildren<Text>();
                Console.WriteLine($"Shot at {enemy.name}: {(hitText ? hitText.text : "no effect")}, its health {enemy.GetComponentInChildren<Slider>().value}, XP {GameControl.control.XP}");
            }
        }
        Play(6f);
        menu = Object.FindObjectOfType<StageController>();
        Console.WriteLine($"Back in scene {SceneManager.GetActiveScene().buildIndex}: mission screen shown {menu.missionScreen.activeSelf}, stages 1 to {OpenStages(menu)} open");
        Stats stats = Object.FindObjectOfType<Stats>();
        Console.WriteLine($"Totals: XP {stats.XPTotalText.text}, tanks destroyed {stats.tanksDestroyedText.text}, times died {stats.timesDiedText.text}, rank {stats.rankText.text} (next at {stats.nextRankXP.text} XP)");
    }

    static int OpenStages(StageController menu) => Enumerable.Range(1, 50).Count(l => StageButton(menu, l).interactable);

    static Button StageButton(StageController menu, int level) =>
        (Button)typeof(StageInitialController).GetField("l" + level).GetValue(menu.missionScreen.GetComponent<StageInitialController>());

    // Frames, each followed by the contacts of the bullets fired in it: the player's bullet hits the
    // enemy tapped on, the first bullet of each other gun hits that gun's target, and later ones miss.
    static void Play(float seconds)
    {
        for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--)
        {
            Host.Frame(0.02f);
            Fly("Bullet", () => aimedAt ? aimedAt.transform : null, true);
            foreach ((string tag, Func<Transform> target) in enemyFire) Fly(tag, target, !reported.Contains(tag));
        }
    }

    static void Fly(string tag, Func<Transform> target, bool hits)
    {
        GameObject bullet = GameObject.FindGameObjectWithTag(tag);
        Transform hit = bullet && hits ? target() : null;
        if (hit)
        {
            reported.Add(tag);
            Vector3 point = hit.position;
            hit.gameObject.SendMessage("OnCollisionEnter", new Collision(bullet, new ContactPoint(point, (bullet.transform.position - point).normalized)));
            Console.WriteLine($"  {tag} hit {hit.gameObject.name}: its health bar at {hit.GetComponentInChildren<Slider>().value}");
        }
        if (bullet) bullet.SetActive(false);
    }
}
