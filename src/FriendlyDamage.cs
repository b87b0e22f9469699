/*
 * Gives a friendly unit health that enemy bullets wear down by tag: 100 for "Bullet Enemy" or
 * "Bullet", 150 for "Bullet Enemy Fast" and 220 for "Bullet Enemy Tiger". Each hit updates the
 * health bar, deactivates the bullet, plays the hit sound and places a pooled hit explosion. At
 * zero health the unit deactivates itself, places a pooled death explosion and shakes the camera.
 * When the shared defendFriend flag is set, that death clears the flag and schedules ReplayScene
 * three seconds later to report the failed mission.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendlyDamage : MonoBehaviour
{
	GameObject stageController;
	StageController stageControllerScript;
	public float playerHealth;
	public GameObject hitExplosion;
	public GameObject asteroidExplosion;
	public Slider playerHealthSlider;
	public Image m_FillImage;
	public AudioSource audio;
	public AudioClip shoot;
	public AudioClip hit;
	public float playerStartingHealth = 400f;
	public Color m_FullHealthColor = Color.green;
	public Color m_ZeroHealthColor = Color.red;

	
	// Use this for initialization
	void Start()
	{
		stageController = GameObject.FindGameObjectWithTag("GameController");
		stageControllerScript = stageController.GetComponent<StageController>();
		// The first OnEnable runs before Start and fills health from the inspector value; Start
		// then forces 400 and refills, and every later enable uses 400.
		playerStartingHealth = 400f;
		playerHealth = playerStartingHealth;
		SetHealthUI();
	}
	
	void OnEnable () {
		playerHealth = playerStartingHealth;
		SetHealthUI();
	}
	
	// Update is called once per frame
	private void Update () {
		
	}
	
	//Collision function when bullets hit the friendly unit
	void OnCollisionEnter (Collision other) {
		// The contact is read before the tag test, so any collision reporting no contacts would
		// throw here.
		ContactPoint contact = other.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.forward, contact.normal);
		Vector3 position = contact.point;
		if (this.gameObject.tag == "Friendly"){
			if (other.gameObject.tag == "Bullet Enemy" || other.gameObject.tag == "Bullet"){
				// From 400, four of these hits reach 0, which counts as dead because the test is
				// <= 0.
				playerHealth = playerHealth - 100f;
				SetHealthUI();
				other.gameObject.SetActive(false);
				audio.PlayOneShot(hit, 0.7f);
				audio.volume = 1f;
				GameObject particle = ObjectPooler.current.GetPooledObjectHitExplosion();
				if (particle != null){
					particle.transform.position = position;
					particle.transform.rotation = rotation;
					particle.SetActive(true);
				}
				if (playerHealth <= 0){
					this.gameObject.SetActive(false);
					//NEW EXPLOSIONS
					GameObject pooledDeath = ObjectPooler.current.GetPooledObjectDeathExplosion();
					if (pooledDeath != null){
						pooledDeath.transform.position =transform.position;
						pooledDeath.transform.rotation = transform.rotation;
						pooledDeath.SetActive(true);
					}
					
					EZCameraShake.CameraShaker.Instance.ShakeOnce(3f, 10f, 0, 1.5f);
					
					// Clearing the flag means only the first friendly death while it is set
					// schedules ReplayScene.
					if (GameControl.control.defendFriend == true)
					{
						Invoke("ReplayScene", 3f);
						GameControl.control.defendFriend = false;
					}
				}
			}
			if (other.gameObject.tag == "Bullet Enemy Fast"){
				// With specialBullet set, health is zeroed and the flag cleared; the next test
				// then sees it cleared and also takes 150, leaving -150. Without the flag, 400
				// falls to 250, 100 and -50, so three hits.
				if (GameControl.control.specialBullet)
				{
					playerHealth = 0f;
					GameControl.control.specialBullet = false;
				}
				if (!GameControl.control.specialBullet)
				{
					playerHealth = playerHealth - 150f;
				}
				SetHealthUI();
				other.gameObject.SetActive(false);
				audio.PlayOneShot(hit, 0.7f);
				audio.volume = 1f;
				GameObject particle = ObjectPooler.current.GetPooledObjectHitExplosion();
				if (particle != null){
					particle.transform.position = position;
					particle.transform.rotation = rotation;
					particle.SetActive(true);
				}
				if (playerHealth <= 0){
					this.gameObject.SetActive(false);
					//NEW EXPLOSIONS
					GameObject pooledDeath = ObjectPooler.current.GetPooledObjectDeathExplosion();
					if (pooledDeath != null){
						pooledDeath.transform.position =transform.position;
						pooledDeath.transform.rotation = transform.rotation;
						pooledDeath.SetActive(true);
					}
					
					EZCameraShake.CameraShaker.Instance.ShakeOnce(3f, 10f, 0, 1.5f);
					
					if (GameControl.control.defendFriend == true)
					{
						Invoke("ReplayScene", 3f);
						GameControl.control.defendFriend = false;
					}
				}
			}
			if (other.gameObject.tag == "Bullet Enemy Tiger"){
				// Two Tiger hits take 400 to -40.
				playerHealth = playerHealth - 220f;
				SetHealthUI();
				other.gameObject.SetActive(false);
				audio.PlayOneShot(hit, 0.7f);
				audio.volume = 1f;
				GameObject particle = ObjectPooler.current.GetPooledObjectHitExplosion();
				if (particle != null){
					particle.transform.position = position;
					particle.transform.rotation = rotation;
					particle.SetActive(true);
				}
				if (playerHealth <= 0){
					this.gameObject.SetActive(false);
					//NEW EXPLOSIONS
					GameObject pooledDeath = ObjectPooler.current.GetPooledObjectDeathExplosion();
					if (pooledDeath != null){
						pooledDeath.transform.position =transform.position;
						pooledDeath.transform.rotation = transform.rotation;
						pooledDeath.SetActive(true);
					}
					
					EZCameraShake.CameraShaker.Instance.ShakeOnce(3f, 10f, 0, 1.5f);
					
					if (GameControl.control.defendFriend == true)
					{
						Invoke("ReplayScene", 3f);
						GameControl.control.defendFriend = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Color.Lerp clamps the fraction to 0..1, so any health at or below zero shows the zero color.
	/// </summary>
	void SetHealthUI ()
	{
		// Set the playerHealth bar's value to the current playerHealth.
		playerHealthSlider.value = playerHealth;
		
		// Interpolate the color of the playerHealth bar between the zero and full colors.
		m_FillImage.color = Color.Lerp (m_ZeroHealthColor, m_FullHealthColor, playerHealth / playerStartingHealth);
	}
	/// <summary>
	/// Runs three seconds after a friendly dies in a defend mission. It shows the stage
	/// controller's mission-failed message and sets the shared missionScreenLoad flag.
	/// </summary>
	void ReplayScene () {
		stageControllerScript.MissionFailedMessage();
		GameControl.control.missionScreenLoad = true;
	}
}
