/*
 * Handles one tiger enemy's health, hits and death, crediting the player through the shared
 * GameControl.control. Each enable converts the saved bounce and damage levels into a roll
 * threshold and a per-hit damage. It also refills health and its slider and locates the player and
 * stage controller. A bullet collision rolls against the threshold, subtracts damage, grants XP
 * and saves. At zero health the object becomes "Dead", its agent and GunTiger stop, the stage
 * controller is notified (a commander first forcing enemyLeft to 1), and Disappear deactivates it
 * ten seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyTiger : MonoBehaviour {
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
	GunTiger gunTiger;
	public bool isDead;
	public Renderer visible;
	float XPThisMission;
	public float randomNumber;
	public float bounceChance;
	public float bounceChanceLevel;
	public int damageLevel;
	public int damage;
	public bool enemyCommander;
	
	private void OnEnable () {
		// The shared mission XP is zeroed and saved when this enemy is enabled as the stage loads.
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
		// The slider's maximum goes in before its value, so the full-health value is not clipped
		// by a smaller old maximum.
		enemyHealthSlider.maxValue = enemyStartingHealth;
		SetHealthUI();
		player = GameObject.FindGameObjectWithTag("Player");
		// Both tagged objects and their components must exist when this runs; a missing one leaves
		// a null reference for the GetComponent call.
		playerDamage = player.GetComponent<PlayerDamage>();
		stageController = GameObject.FindGameObjectWithTag("GameController");
		stageControllerScript = stageController.GetComponent<StageController>();
		navi = GetComponent<NavMeshAgent>();
		gunTiger = GetComponentInChildren<GunTiger>();
		// A killed enemy that is enabled again comes back live: tagged Enemy, moving and firing.
		if (isDead) {
			this.gameObject.tag = "Enemy";
			// Brings back the agent speed stored at the moment of death.
			navi.speed = naviSpeed;
			gunTiger.enabled = true;
		}
		isDead = false;
	}
	
	private void Update()
	{
	}
	
	void OnCollisionEnter(Collision other)
	{
		// The first contact point is taken before the tag test, so the collision must report at
		// least one contact.
		ContactPoint contact = other.contacts[0];
		// Once killed the object is tagged "Dead", and all collisions are skipped until OnEnable
		// sets "Enemy" again.
		if (this.gameObject.tag == "Enemy"){
			Quaternion rotation = Quaternion.FromToRotation(Vector3.forward, contact.normal);
			Vector3 position = contact.point;
			// The roll is 1 to 99. At bounceChance 9, 1-9 bounce and 10-99 hit.
			randomNumber = Random.Range(1, 100);
			if (other.gameObject.tag == "Bullet" || other.gameObject.tag == "Bullet Friendly"){
				other.gameObject.SetActive(false);
			}
			// A Bullet Friendly always damages, while a hostile Bullet must roll above
			// bounceChance. At 180 damage, 400 health falls to 220, 40 and then -140, so three
			// hits kill.
			if((other.gameObject.tag == "Bullet" && isDead == false && randomNumber > bounceChance) || (other.gameObject.tag == "Bullet Friendly"  && isDead == false)){
				enemyHealth = enemyHealth - damage;
				SetHealthUI();
				// Only a hostile Bullet that beat the roll earns XP, heals the player and shows
				// "Hit!"; Bullet Friendly damage earns nothing.
				if (other.gameObject.tag == "Bullet" && randomNumber > bounceChance)
				{
					// Hit XP is a tenth of the damage: 180 damage gives 18.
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
					// The speed is stored so OnEnable can give it back on revival.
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
						
						if (enemyCommander == false)
						{
							stageControllerScript.DeleteEnemy();
						}
						// For a commander, enemyLeft is set to 1 before DeleteEnemy, so the stage
						// controller works from a count of 1 no matter how many were left.
						if (enemyCommander == true)
						{
							stageControllerScript.enemyLeft = 1;
							stageControllerScript.DeleteEnemy();
						}
					gunTiger.enabled = false;
					gunTiger.hasTarget = false;
					isDead = true;
					// The kill bonus is 30 XP, to the running total and to this mission.
					GameControl.control.XP = GameControl.control.XP + 30f;
					GameControl.control.XPThisMission = GameControl.control.XPThisMission + 30f;
				}
				// Every damaging hit is saved straight away.
				GameControl.control.Save();
			}
			// A bullet that lost the roll does no damage and was already deactivated earlier; only
			// the "Bounce!" label appears.
			if (other.gameObject.tag == "Bullet" && randomNumber <= bounceChance)
			{
				hitText.SetActive(true);
				hitText.GetComponent<Text>().text = "Bounce!";
				Invoke ("HitText", .6f);
			}
		}
	}
	
	/// <summary>
	/// Color.Lerp clamps the fraction to 0..1, so 40 of 400 health is 0.1 toward the full color and
	/// anything below zero shows the zero color.
	/// </summary>
	void SetHealthUI ()
	{
		// Set the enemyHealth bar's value to the current enemyHealth.
		enemyHealthSlider.value = enemyHealth;
		// Interpolate the color of the enemyHealth bar between the zero and full colors.
		m_FillImage.color = Color.Lerp (m_ZeroHealthColor, m_FullHealthColor, enemyHealth / enemyStartingHealth);
	}
	
	/// <summary>
	/// Invoked 0.6 seconds after a hit label is shown; hides it.
	/// </summary>
	void HitText () {
		
		hitText.SetActive(false);
	}
	
	/// <summary>
	/// Deactivates the object ten seconds after death, so a later activation goes through OnEnable
	/// and revives it.
	/// </summary>
	void Disappear () {
		
		gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Levels 0 through 10 set a threshold from 15 down to 0, and special bullet damage forces 0 so
	/// nothing bounces. Unmatched levels without the flag leave the old value in place.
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
	/// Damage per hit is 100, 140, 160 or 180 for levels 0 to 3, or 400 with special bullet damage.
	/// Other levels keep what was there. The value is also stored as the shared damageThisMission.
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
