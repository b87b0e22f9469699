/*
 * Tracks one enemy's health under player fire and pays the player for hits and kills. OnEnable
 * reads the upgrade levels from the shared GameControl.control and turns them into a bounce chance
 * and a per-hit damage. It also refills health and the health bar and looks up the player and the
 * stage controller. OnCollisionEnter rolls each bullet against the bounce chance, subtracts
 * damage, adds XP and saves. On a kill it retags the object "Dead", stops its agent and gun,
 * reports to the stage controller and schedules Disappear ten seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour {
	GameObject stageController;
	StageController stageControllerScript;
	public GameObject player;
	PlayerDamage playerDamage;
	public float enemyHealth;
	public GameObject hitExplosion;
	public GameObject asteroidExplosion;
	AudioSource audio;
	public AudioClip shoot;
	public AudioClip hit;
	public float enemyStartingHealth = 400f;
	public Slider enemyHealthSlider;
	public Image m_FillImage;
	public Color m_FullHealthColor = Color.green;
	public Color m_ZeroHealthColor = Color.red;
	public GameObject hitText;
	public float timer;
	NavMeshAgent navi;
	float naviSpeed;
	Gun gun;
	public bool isDead;
	public Renderer visible;
	float XPThisMission;
	public float randomNumber;
	public float bounceChance;
	public float bounceChanceLevel;
	public int damageLevel;
	public int damage;
	public GameObject missionEnable1;
	
	private void OnEnable () {
		// Only the enemies there when the stage loads zero the shared mission XP total and save it;
		// one enabled later in the mission keeps what was earned.
		if (Time.timeSinceLevelLoad == 0f) {
			GameControl.control.XPThisMission = 0f;
			GameControl.control.Save();
		}
		bounceChanceLevel = GameControl.control.bounceChanceLevel;
		CheckBounce();
		damageLevel = GameControl.control.damageLevel;
		CheckDamage();
		timer = 0f;
		audio = GetComponent <AudioSource> ();
		enemyHealth = enemyStartingHealth;
		// The maximum is set before SetHealthUI writes the value, so a full-health value is not
		// clamped to an older, smaller maximum.
		enemyHealthSlider.maxValue = enemyStartingHealth;
		SetHealthUI();
		player = GameObject.FindGameObjectWithTag("Player");
		// OnEnable needs an active object tagged Player carrying PlayerDamage and one tagged
		// GameController carrying StageController; FindGameObjectWithTag gives null when none is
		// found, and the GetComponent call after it would then throw.
		playerDamage = player.GetComponent<PlayerDamage>();
		stageController = GameObject.FindGameObjectWithTag("GameController");
		stageControllerScript = stageController.GetComponent<StageController>();
		navi = GetComponent<NavMeshAgent>();
		gun = GetComponentInChildren<Gun>();
		// A killed enemy that is enabled again comes back live: tagged Enemy, moving and firing.
		if (isDead) {
			this.gameObject.tag = "Enemy";
			// naviSpeed was stored at death just before the agent was stopped, so restoring it
			// gives the agent back its pre-death speed.
			navi.speed = naviSpeed;
			gun.enabled = true;
		}
		isDead = false;
	}
	
	private void Update()
	{
	}
	
	void OnCollisionEnter(Collision other)
	{
		// The contact is read before the tag test, so every collision needs at least one contact
		// point, even one that is then ignored.
		ContactPoint contact = other.contacts[0];
		// After a kill the tag is "Dead", so later hits do nothing until OnEnable retags the
		// object.
		if (this.gameObject.tag == "Enemy"){
			Quaternion rotation = Quaternion.FromToRotation(Vector3.forward, contact.normal);
			Vector3 position = contact.point;
			// The int overload returns 1 to 99. With bounceChance 15, rolls 1-15 bounce and 16-99
			// hit.
			randomNumber = Random.Range(1, 100);
			if (other.gameObject.tag == "Bullet" || other.gameObject.tag == "Bullet Friendly"){
				other.gameObject.SetActive(false);
			}
			// A hostile Bullet harms only when the roll beats bounceChance, while a Bullet
			// Friendly always harms. At 140 damage against 400 health, hits leave 260, 120 and
			// then -20, so the third hit kills.
			if((other.gameObject.tag == "Bullet" && isDead == false && randomNumber > bounceChance) || (other.gameObject.tag == "Bullet Friendly"  && isDead == false)){
				enemyHealth = enemyHealth - damage;
				SetHealthUI();
				if ((other.gameObject.tag == "Player" && randomNumber > bounceChance) || (other.gameObject.tag == "Bullet" && randomNumber > bounceChance))
				{
					// Each counted hit gives a tenth of the damage as XP, both overall and for
					// this mission: 140 damage gives 14.
					GameControl.control.XP = GameControl.control.XP + (damage * 0.1f);
					GameControl.control.XPThisMission = GameControl.control.XPThisMission + (damage * 0.1f);
					playerDamage.AddHealth();
					hitText.SetActive(true);
					hitText.GetComponent<Text>().text = "Hit!";
					Invoke ("HitText", .6f);
				}
				
				other.gameObject.SetActive(false);
				audio.PlayOneShot(hit, 0.7f);
				
				GameObject particle = ObjectPooler.current.GetPooledObjectHitExplosion();
				if (particle != null){
					particle.transform.position = position;
					particle.transform.rotation = rotation;
					particle.SetActive(true);
				}
				//For when enemy health is 0 then enemy is Dead to change the tag and play the death explosion
				if (enemyHealth <= 0)
				{
					this.gameObject.tag = "Dead";
					Invoke("Disappear", 10f);
					// The speed is kept before zeroing so a later OnEnable can restore it.
					naviSpeed = navi.speed;
					navi.speed = 0f;
					//NEW EXPLOSIONS
					GameObject pooledDeath = ObjectPooler.current.GetPooledObjectDeathExplosion();
					if (pooledDeath != null){
						pooledDeath.transform.position =transform.position;
						pooledDeath.transform.rotation = transform.rotation;
						pooledDeath.SetActive(true);
					}

					EZCameraShake.CameraShaker.Instance.ShakeOnce(2f, 10f, 0f, 1f);
					audio.PlayOneShot(hit, 1.2f);
					stageControllerScript.DeleteEnemy();
					gun.enabled = false;
					gun.hasTarget = false;
					isDead = true;
					// A kill adds 30 XP on top of the hit XP already given for the killing shot.
					GameControl.control.XP = GameControl.control.XP + 30f;
					GameControl.control.XPThisMission = GameControl.control.XPThisMission + 30f;
				}
				// Progress is saved after every damaging hit, whether or not it kills.
				GameControl.control.Save();
			}
			// A hostile bullet that lost the roll was already deactivated above and leaves health
			// untouched; it only flashes "Bounce!".
			if (other.gameObject.tag == "Bullet" && randomNumber <= bounceChance)
			{
				hitText.SetActive(true);
				hitText.GetComponent<Text>().text = "Bounce!";
				Invoke ("HitText", .6f);
			}
		}
	}
	
	/// <summary>
	/// Color.Lerp clamps its factor to 0..1. Health 260 of 400 gives 0.65 of the way to the full
	/// color, and any negative health shows the zero color.
	/// </summary>
	void SetHealthUI ()
	{
		// Set the enemyHealth bar's value to the current enemyHealth.
		enemyHealthSlider.value = enemyHealth;
		// Interpolate the color of the enemyHealth bar between the zero and full colors.
		m_FillImage.color = Color.Lerp (m_ZeroHealthColor, m_FullHealthColor, enemyHealth / enemyStartingHealth);
	}
	
	/// <summary>
	/// Called through Invoke 0.6 seconds after "Hit!" or "Bounce!" is shown, to hide the label
	/// again.
	/// </summary>
	void HitText () {
		
		hitText.SetActive(false);
	}
	
	/// <summary>
	/// Runs ten seconds after death; because the object is deactivated rather than destroyed, a
	/// later activation runs OnEnable and revives it.
	/// </summary>
	void Disappear () {
		
		gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Maps levels 0 to 10 onto a roll threshold that falls from 15 to 0. The checks are not
	/// chained; the special bullet damage flag forces 0, so no bullet bounces. A level outside 0 to
	/// 10 without the flag leaves bounceChance at its previous value.
	/// </summary>
	void CheckBounce ()
	{
		if (bounceChanceLevel == 0)
		{
			bounceChance = 15f;
		}
		if (bounceChanceLevel == 1)
		{
			bounceChance = 13f;
		}
		if (bounceChanceLevel == 2)
		{
			bounceChance = 11f;
		}
		if (bounceChanceLevel == 3)
		{
			bounceChance = 9f;
		}
		if (bounceChanceLevel == 4)
		{
			bounceChance = 7f;
		}
		if (bounceChanceLevel == 5)
		{
			bounceChance = 6f;
		}
		if (bounceChanceLevel == 6)
		{
			bounceChance = 5f;
		}
		if (bounceChanceLevel == 7)
		{
			bounceChance = 4f;
		}
		if (bounceChanceLevel == 8)
		{
			bounceChance = 3f;
		}
		if (bounceChanceLevel == 9)
		{
			bounceChance = 2f;
		}
		if (bounceChanceLevel == 10 || GameControl.control.specialPlayerBulletDamage)
		{
			bounceChance = 0f;
		}
	}
	
	/// <summary>
	/// Levels 0 to 3 give 100, 140, 160 and 180 per hit, and the special bullet damage flag
	/// overrides them with 400, which kills a 400-health enemy in one hit. Any other level keeps
	/// the previous damage. The result is also written to the shared damageThisMission.
	/// </summary>
	void CheckDamage ()
	{
		if (damageLevel == 0 && !GameControl.control.specialPlayerBulletDamage)
		{
			damage = 100;
		}
		if (damageLevel == 1 && !GameControl.control.specialPlayerBulletDamage)
		{
			damage = 140;
		}
		if (damageLevel == 2 && !GameControl.control.specialPlayerBulletDamage)
		{
			damage = 160;
		}
		if (damageLevel == 3 && !GameControl.control.specialPlayerBulletDamage)
		{
			damage = 180;
		}
		if (GameControl.control.specialPlayerBulletDamage)
		{
			damage = 400;
		}
		GameControl.control.damageThisMission = damage;
	}
	
}
