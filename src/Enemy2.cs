/*
 * Runs one enemy's health, hit and death handling, paying the player XP from the shared
 * GameControl.control. On each enable it turns the saved upgrade levels into a bounce chance and a
 * per-hit damage. It also refills health and the bar and finds the player and stage controller.
 * Each bullet collision rolls against the bounce chance and subtracts damage, adds XP and saves.
 * At zero health the object is retagged "Dead", its agent and Gun2 stop, and the stage controller
 * is told, with a commander forcing the enemy count to 1 first; Disappear deactivates it ten
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy2 : MonoBehaviour {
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
	Gun2 gun2;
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
		// Only an enable as the stage loads zeroes the shared mission XP and saves it.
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
		// Setting the maximum first keeps the full-health value written by SetHealthUI from being
		// clamped by an older maximum.
		enemyHealthSlider.maxValue = enemyStartingHealth;
		SetHealthUI();
		player = GameObject.FindGameObjectWithTag("Player");
		// OnEnable expects active objects tagged Player and GameController with PlayerDamage and
		// StageController on them; if either lookup finds nothing, the GetComponent call throws.
		playerDamage = player.GetComponent<PlayerDamage>();
		stageController = GameObject.FindGameObjectWithTag("GameController");
		stageControllerScript = stageController.GetComponent<StageController>();
		navi = GetComponent<NavMeshAgent>();
		gun2 = GetComponentInChildren<Gun2>();
		// A killed enemy that is enabled again comes back live: tagged Enemy, moving and firing.
		if (isDead) {
			this.gameObject.tag = "Enemy";
			// Restores the agent speed that was saved just before it was zeroed at death.
			navi.speed = naviSpeed;
			gun2.enabled = true;
		}
		isDead = false;
	}
	
	private void Update()
	{
	}
	
	void OnCollisionEnter(Collision other)
	{
		// contacts[0] is read before the tag test, so any collision with no contact point would
		// throw here.
		ContactPoint contact = other.contacts[0];
		// Dead enemies carry the "Dead" tag, so bullets hitting them are ignored until OnEnable
		// retags them.
		if (this.gameObject.tag == "Enemy"){
			Quaternion rotation = Quaternion.FromToRotation(Vector3.forward, contact.normal);
			Vector3 position = contact.point;
			// The result is 1-99. With bounceChance 11, rolls 1-11 bounce and 12-99 hit.
			randomNumber = Random.Range(1, 100);
			if (other.gameObject.tag == "Bullet" || other.gameObject.tag == "Bullet Friendly"){
				other.gameObject.SetActive(false);
			}
			// Hostile bullets must roll above bounceChance, while Bullet Friendly always lands. At
			// 100 damage against 400 health, hits leave 300, 200, 100 and 0, so the fourth kills
			// because the test below is <= 0.
			if((other.gameObject.tag == "Bullet" && isDead == false && randomNumber > bounceChance) || (other.gameObject.tag == "Bullet Friendly"  && isDead == false)){
				enemyHealth = enemyHealth - damage;
				SetHealthUI();
				if ((other.gameObject.tag == "Player" && randomNumber > bounceChance) || (other.gameObject.tag == "Bullet" && randomNumber > bounceChance))
				{
					// A counted hit is worth damage times 0.1 in XP: 160 damage gives 16.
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
					// The speed is kept so a revived enemy can move at it again.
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
						
						// A commander's death sets the stage controller's enemyLeft to 1 before
						// calling DeleteEnemy, so the call always starts from a count of 1. Other
						// enemies call it with the count as it stands.
						if (enemyCommander == false)
						{
							stageControllerScript.DeleteEnemy();
						}
						if (enemyCommander == true)
						{
							stageControllerScript.enemyLeft = 1;
							stageControllerScript.DeleteEnemy();
						}
					gun2.enabled = false;
					gun2.hasTarget = false;
					isDead = true;
					// A kill adds 30 XP to the total and to the mission, beyond the killing shot's
					// hit XP.
					GameControl.control.XP = GameControl.control.XP + 30f;
					GameControl.control.XPThisMission = GameControl.control.XPThisMission + 30f;
				}
				// Saving follows every damaging hit, fatal or not.
				GameControl.control.Save();
			}
			// A losing roll leaves health as it was; the bullet is already gone from the earlier
			// check, and only "Bounce!" is shown.
			if (other.gameObject.tag == "Bullet" && randomNumber <= bounceChance)
			{
				hitText.SetActive(true);
				hitText.GetComponent<Text>().text = "Bounce!";
				Invoke ("HitText", .6f);
			}
		}
	}
	
	/// <summary>
	/// Color.Lerp clamps the health fraction to 0..1, so 200 of 400 sits halfway between the colors
	/// and negative health shows the zero color.
	/// </summary>
	void SetHealthUI ()
	{
		// Set the enemyHealth bar's value to the current enemyHealth.
		enemyHealthSlider.value = enemyHealth;
		// Interpolate the color of the enemyHealth bar between the zero and full colors.
		m_FillImage.color = Color.Lerp (m_ZeroHealthColor, m_FullHealthColor, enemyHealth / enemyStartingHealth);
	}
	
	/// <summary>
	/// Invoked 0.6 seconds after the hit label is shown, to hide it.
	/// </summary>
	void HitText () {
		
		hitText.SetActive(false);
	}
	
	/// <summary>
	/// Invoked ten seconds after death. Deactivating rather than destroying lets a later activation
	/// revive the enemy through OnEnable.
	/// </summary>
	void Disappear () {
		
		gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Turns level 0 to 10 into a threshold from 15 down to 0, and the special bullet damage flag
	/// forces 0. With no matching level and no flag, bounceChance keeps whatever it held.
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
	/// Levels 0 to 3 give 100, 140, 160 or 180 damage, and special bullet damage gives 400
	/// regardless of level, which is a one-hit kill at 400 health. Other levels keep the old value.
	/// The chosen damage is copied to the shared damageThisMission.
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
