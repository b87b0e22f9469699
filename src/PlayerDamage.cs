using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EZCameraShake;

/// <summary>
/// Handles the player's craft taking bullet hits, the health bar display, and the death sequence
/// that leads to the mission failed screen.
/// </summary>
public class PlayerDamage : MonoBehaviour 
{
	GameObject stageController; 
	StageController stageControllerScript; 

	public float playerStartingHealth = 400f;						//Starting Health of player	
	public float playerHealth;
	public GameObject hitExplosion;									//Prefab of hit explosion
	public GameObject asteroidExplosion;
	public Slider playerHealthSlider;								//The players Health bar UI slider
	public Image m_FillImage;										//Represents the bar when empty, full and when taking damage.
	public Color m_FullHealthColor = Color.green;					//Represents the bars colour at full health.
	public Color m_ZeroHealthColor = Color.red;						//Represents the bars colour at zero health.

	public AudioSource audio;
	public AudioClip shoot;
	public AudioClip hit;
	public int armourLevel;

	void Start()
	{
		armourLevel = GameControl.control.armourLevel;		//Get the armour level that is saved in the Game Control script
		CheckArmourLevel();									//Check level - increase health.


		playerHealth = playerStartingHealth;				//Add players starting health to the player heath value
		SetHealthUI();										//Update the Health bar UI
		stageController = GameObject.FindGameObjectWithTag ("GameController");
		stageControllerScript = stageController.GetComponent<StageController>();

	}

	void OnEnable()
	{
		playerHealth = playerStartingHealth;				//Add the starting health back to the players health when the object is re-enabled
		SetHealthUI();										//Update the UI
	}

	void Update()
	{

	}

	void OnCollisionEnter(Collision other)
	{
		// Only the first contact point is used to place and orient the hit explosion.
		ContactPoint contact = other.contacts[0];							//Gets the point of the collision contact
		if (gameObject.tag == "Player")										//If the tag is "Player" and not other object tags in the Scene.
		{
			Quaternion rotation = Quaternion.FromToRotation(Vector3.forward, contact.normal);	//Rotation is based on the contact's (collision) normals
			Vector3 position = contact.point;												//Position is based on contact's (collision) general position

			if (other.gameObject.tag == "Bullet Enemy" || other.gameObject.tag == "Bullet Friendly")	//If we collide into a bullet with the correct tags
			{
				// After a special bullet zeroes health the flag is cleared, so the following check
				// also runs and health ends at -100 rather than 0.
				if (GameControl.control.specialBullet)										//If active then player health is 0. 1 hit KO
				{
					playerHealth = 0f;
					GameControl.control.specialBullet = false;
				}
				if (!GameControl.control.specialBullet)										//If not active then player takes 100 damage
				{
					playerHealth -= 100f;													
				}
				
				SetHealthUI();															//Update the Player's health UI with their new health value afte collision
				other.gameObject.SetActive(false);										//Deactivate the bullet after collision
				audio.PlayOneShot(hit, 0.7f);											//Play the Hit audio after every collision
				audio.volume = 1.0f;													//Restore the player's audio volume in the event the player died quiet
 
				GameObject pooledHit = ObjectPooler.current.GetPooledObjectHitExplosion();		//Get the pooled object hit explosion from ObjectPooler script
				if (pooledHit != null)												//Place the hit explosion only when one is available
				{
					pooledHit.transform.position = position;									//Position the prefab based on position variable
					pooledHit.transform.rotation = rotation;									//Rotate the prefab based on the rotation variable
					pooledHit.SetActive(true);													//Activate the prefab
				}

				// Health can go below zero here, for example 300 health after four 100 hits is
				// -100, which still counts as dead.
				if (playerHealth <= 0f)															//If the player health drops to 0 or below
				{	
					GameControl.control.playerIsDead = true;									//Tell the GameControl script that the player is dead
					GameControl.control.timesDied ++;											//Register that the player has died and +1 to the times died value
					GameControl.control.Save();													//Save the times died value
					// The player object is disabled before the death explosion is taken from the
					// pool, but transform.position still reads correctly on an inactive object.
					gameObject.SetActive(false);												//Deactivate the player object
																							
					GameObject pooledDeath = ObjectPooler.current.GetPooledObjectDeathExplosion();	//Get the pooled object death explosion from ObjectPooler script
					if (pooledDeath != null)												//Show the death explosion only when one is available
					{
						pooledDeath.transform.position = transform.position;							//Position the prefab based on position variable
						pooledDeath.transform.rotation = transform.rotation;							//Rotate the prefab based on the rotation variable
						pooledDeath.SetActive(true);													//Activate the prefab
					}

					CameraShaker.Instance.ShakeOnce(3f, 10f, 0.0f, 1.5f);				//Use the package EZCameraShake to create a camera shake - (magnitude = 3, Roughness = 10, time = 0f, Fade out = 1.5f)

					// Invoke still runs on an inactive object, so ReplayScene fires after the
					// player has been disabled.
					Invoke("ReplayScene", 3f);											//Invoke ReplayScene after 3f seconds.
				}
			}

			// Fast enemy bullets do 150 damage, so a level 0 craft with 300 health dies on the
			// second hit.
			if (other.gameObject.tag == "Bullet Enemy Fast") 						//If we collide into a bullet with the correct tags
			{
				if (GameControl.control.specialBullet)								//If active then player health is 0. 1 hit KO
				{
					playerHealth = 0f;
					GameControl.control.specialBullet = false;
				}
				if (!GameControl.control.specialBullet)								//If not active then player takes 150 damage
				{
					playerHealth -= 150f;													
				}
				
				SetHealthUI();														//Update the Player's health UI with their new health value afte collision
				other.gameObject.SetActive(false);									//Deactivate the bullet after collision
				audio.PlayOneShot(hit, 0.7f);										//Play the Hit audio after every collision
				audio.volume = 1.0f;
 
				GameObject pooledHit = ObjectPooler.current.GetPooledObjectHitExplosion();		//Get the pooled object hit explosion from ObjectPooler script
				if (pooledHit != null)
				{
					pooledHit.transform.position = position;						//Position the prefab based on position variable
					pooledHit.transform.rotation = rotation;						//Rotate the prefab based on the rotation variable
					pooledHit.SetActive(true);										//Activate the prefab
				}

				if (playerHealth <= 0f)												//If the player health drops to 0 or below
				{
					GameControl.control.playerIsDead = true;						//Tell the GameControl script that the playewr is dead
					GameControl.control.timesDied ++;								//Register that the player has died and +1 to the times died value
					GameControl.control.Save();										//Save the times died value
					gameObject.SetActive(false);									//Deactivate the player object

					GameObject pooledDeath = ObjectPooler.current.GetPooledObjectDeathExplosion();	//Get the pooled object death explosion from ObjectPooler script
					if (pooledDeath != null)
					{
						pooledDeath.transform.position = transform.position;							//Position the prefab based on position variable
						pooledDeath.transform.rotation = transform.rotation;							//Rotate the prefab based on the rotation variable
						pooledDeath.SetActive(true);													//Activate the prefab
					}

					CameraShaker.Instance.ShakeOnce(3f, 10f, 0.0f, 1.5f);	//Use the package EZCameraShake to create a camera shake - (magnitude = 3, Roughness = 10, time = 0f, Fade out = 1.5f)

					// The delay before the mission failed screen is 5 seconds here, against 3
					// seconds for the standard bullets.
					Invoke("ReplayScene", 5f);										//Invoke ReplayScene after 5f seconds.
				}
			}

			// Tiger bullets do 220 damage, so even a level 5 craft with 600 health dies on the
			// third hit.
			if (other.gameObject.tag == "Bullet Enemy Tiger") 						//If we collide into a bullet with the correct tags
			{
				if (GameControl.control.specialBullet)								//If active then player health is 0. 1 hit KO
				{
					playerHealth = 0f;
					GameControl.control.specialBullet = false;
				}
				if (!GameControl.control.specialBullet)								//If not active then player takes 220 damage
				{
					playerHealth -= 220f;													
				}
				
				SetHealthUI();														//Update the Player's health UI with their new health value afte collision
				other.gameObject.SetActive(false);									//Deactivate the bullet after collision
				audio.PlayOneShot(hit, 0.7f);										//Play the Hit audio after every collision
				audio.volume = 1.0f;
 
				GameObject pooledHit = ObjectPooler.current.GetPooledObjectHitExplosion();		//Get the pooled object hit explosion from ObjectPooler script
				if (pooledHit != null)
				{
					pooledHit.transform.position = position;						//Position the prefab based on position variable
					pooledHit.transform.rotation = rotation;						//Rotate the prefab based on the rotation variable
					pooledHit.SetActive(true);										//Activate the prefab
				}

				if (playerHealth <= 0f)												//If the player health drops to 0 or below
				{
					GameControl.control.playerIsDead = true;						//Tell the GameControl script that the playewr is dead
					GameControl.control.timesDied ++;								//Register that the player has died and +1 to the times died value
					GameControl.control.Save();										//Save the times died value
					gameObject.SetActive(false);									//Deactivate the player object

					GameObject pooledDeath = ObjectPooler.current.GetPooledObjectDeathExplosion();	//Get the pooled object death explosion from ObjectPooler script
					if (pooledDeath != null)
					{
						pooledDeath.transform.position = transform.position;							//Position the prefab based on position variable
						pooledDeath.transform.rotation = transform.rotation;							//Rotate the prefab based on the rotation variable
						pooledDeath.SetActive(true);													//Activate the prefab
					}

					CameraShaker.Instance.ShakeOnce(3f, 10f, 0.0f, 1.5f);	//Use the package EZCameraShake to create a camera shake - (magnitude = 3, Roughness = 10, time = 0f, Fade out = 1.5f)

					Invoke("ReplayScene", 5f);										//Invoke ReplayScene after 5f seconds.
				}
			}
		}
	}

	/// <summary>
	/// Slider maxValue is set from the armour level, so the slider value and the colour ratio share
	/// the same scale.
	/// </summary>
	void SetHealthUI()
	{
		playerHealthSlider.value = playerHealth;
		// The colour blends from zero to full health by the health fraction, for example 200 of
		// 400 gives an even mix of the two colours. Below zero health the ratio is negative, and
		// Color.Lerp clamps it to the zero colour.
		m_FillImage.color = Color.Lerp (m_ZeroHealthColor, m_FullHealthColor, playerHealth / playerStartingHealth); 
	}

	/// <summary>
	/// This only refreshes the colour and the slider from the current health value and adds no
	/// health itself.
	/// </summary>
	public void AddHealth()
	{
		if (playerHealth < playerStartingHealth) 						//If the player health value is lower than the playerstartinghealth value
		{
			m_FillImage.color = Color.Lerp (m_ZeroHealthColor, m_FullHealthColor, playerHealth / playerStartingHealth); //Update the fillImage colour based on the current health
			if (playerHealth > playerStartingHealth)									//Don't allow the player to exceed the starting health value
			{
				playerHealth = playerStartingHealth;									
			}
		}
		playerHealthSlider.value = playerHealth;										//Update the UI
	}

	/// <summary>
	/// Named for replay, but it only shows the mission failed message and flags that the mission
	/// screen should load.
	/// </summary>
	void ReplayScene()
	{
		stageControllerScript.MissionFailedMessage();										//Triggers various UI elements on Scene Stage Controller
		GameControl.control.missionScreenLoad = true;										
	}

	/// <summary>
	/// This must run before health is reset in Start, because the starting health and slider max it
	/// sets are the values that reset uses. Any armour level outside 0 to 5 keeps the inspector
	/// value for starting health.
	/// </summary>
	void CheckArmourLevel()
	{
		if (armourLevel == 0)						//if armour level is 0
		{
			playerStartingHealth = 300f;			//Set starting health to 300
			playerHealthSlider.maxValue = playerStartingHealth;		//Set the max value in the Health UI slider to 300
		}

		if (armourLevel == 1)
		{
			playerStartingHealth = 350f;
			playerHealthSlider.maxValue = playerStartingHealth;
		}

		if (armourLevel == 2)
		{
			playerStartingHealth = 400f;
			playerHealthSlider.maxValue = playerStartingHealth;
		}

		if (armourLevel == 3)
		{
			playerStartingHealth = 450f;
			playerHealthSlider.maxValue = playerStartingHealth;
		}

		if (armourLevel == 4)
		{
			playerStartingHealth = 500f;
			playerHealthSlider.maxValue = playerStartingHealth;
		}

		if (armourLevel == 5)
		{
			playerStartingHealth = 600f;
			playerHealthSlider.maxValue = playerStartingHealth;
		}
	}
}
