/*
 * Aims and fires the player's turret. Update advances a reload timer and mirrors it on
 * ReloadSlider, green when full and red while filling. Rotate turns the turret with the arrow
 * keys. A tap or click that hits the Floor layer and not a UI element sets a level target heading,
 * which LookAt eases toward. Once the turret is within a few degrees and the reload has passed,
 * Shooting takes a bullet and muzzle flash from ObjectPooler, plays the sound and resets the
 * timer. With limited ammo, firing past bulletAmount reports mission failure through the tagged
 * StageController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class TankTurretMovement : MonoBehaviour {

	private GameObject stageController;
	private StageController stageControllerScript;
	public int reloadLevel;
	public float RotationSpeed;
	private Quaternion _lookRotation;
	private Vector3 _direction;
	public float rotationKeyboard;
	public float rotationMobile;
	public Vector3 turnDir;
	private int floorMask;
	public float timeBetweenBullets;
	public float timer;
	public GameObject bullet;
	public Transform spawn;
	public bool useTouch;
	private float camRayLength = 500f;
	private Vector3 playerToMouse;
	private Quaternion newRotation;
	private bool canShoot;
	private bool canRotate;
	private AudioSource audio;
	public AudioClip shoot;
	public Slider ReloadSlider;
	public GameObject muzzleFire;
	public int numberOfBullets;
	public int bulletAmount;
	 
	/// <summary>
	/// An object tagged GameController with a StageController must exist; ReplayScene is its only
	/// user here. useTouch is forced to true, so the mouse branch runs only if it is switched off
	/// afterwards.
	/// </summary>
	void Start () {
		stageController = GameObject.FindGameObjectWithTag ("GameController");
		stageControllerScript = stageController.GetComponent <StageController> ();
		numberOfBullets = 0;
		reloadLevel = GameControl.control.reloadLevel;
		CheckReloadLevel ();
		floorMask = LayerMask.GetMask ("Floor");
		useTouch = true;
		audio = GetComponent<AudioSource>(); 
	}

	void Update () {
		Rotate ();
		//Reload
		timer += Time.deltaTime;
		ReloadSlider.value = timer;

		// Slider clamps its value to maxValue, so once the timer passes the reload time the value
		// equals maxValue exactly and the bar turns green.
		if (ReloadSlider.value == ReloadSlider.maxValue) {
			ReloadSlider.GetComponentInChildren<Image> ().color = Color.green;
		}

		if (ReloadSlider.value < ReloadSlider.maxValue) {
			ReloadSlider.GetComponentInChildren<Image> ().color = Color.red;
		}
	}

	public void Rotate() {
		if (Input.GetKey (KeyCode.LeftArrow)) {
			transform.Rotate(0, -rotationKeyboard * Time.deltaTime , 0);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			transform.Rotate(0, rotationKeyboard * Time.deltaTime, 0);
		}
		if (useTouch) {
			for (int i = 0; i < Input.touchCount; i++) {
			// Taps are read only after the reload has passed, so taps made during reload are
			// ignored, not queued.
			if (timer > timeBetweenBullets) {
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
					Ray camRay = Camera.main.ScreenPointToRay (Input.GetTouch (i).position);

					RaycastHit floorHit;
					if (Physics.Raycast (camRay, out floorHit, camRayLength, floorMask)) {
							// A tap over a UI element, or while a UI element is selected, leaves
							// Rotate for this frame, skipping the easing and shot check below.
							if (EventSystem.current.IsPointerOverGameObject (Input.GetTouch (i).fingerId) || EventSystem.current.currentSelectedGameObject != null) {
							return;
							}
							canShoot = true;
							canRotate = true;
							playerToMouse = floorHit.point - transform.position;
							// Zeroing the height difference keeps the heading level, so the turret
							// turns only about the vertical axis.
							playerToMouse.y = 0;
							newRotation = Quaternion.LookRotation (playerToMouse);
					}
				}
			}
		}
		
			if (canRotate) {
				LookAt ();
			}
		
			// Quaternion.Angle gives the gap in degrees; touch allows under 3, mouse below allows
			// under 2. Once the shot is scheduled, both flags are cleared so the same target is
			// not fired at again.
			float angle = Quaternion.Angle (transform.rotation, newRotation);
			if (angle < 3f) {
				if (canShoot) { 
					if (timer > timeBetweenBullets) {
						Invoke ("Shooting", 0f);
						canShoot = false;
						canRotate = false;
					}
				}
			}
		}
		if (!useTouch) {
			if (Input.GetButtonDown ("Fire1")) {
				if (timer > timeBetweenBullets) {
					canShoot = true;
					canRotate = true;					
					Ray camRay = Camera.main.ScreenPointToRay (Input.mousePosition);

					RaycastHit floorHit;
					if (Physics.Raycast (camRay, out floorHit, camRayLength, floorMask)) {
						if (EventSystem.current.IsPointerOverGameObject() || EventSystem.current.currentSelectedGameObject != null) {
							return;
						}
						playerToMouse = floorHit.point - transform.position;
						playerToMouse.y = 0;
						newRotation = Quaternion.LookRotation (playerToMouse);
					}

				}
			}

			if (canRotate) {
				LookAt ();
			}

			float angle = Quaternion.Angle (transform.rotation, newRotation);
			if (angle < 2f) {
				if (canShoot) {
					if (timer > timeBetweenBullets) {
						Invoke ("Shooting", 0f);
						canShoot = false;
						canRotate = false;
					}
				}	 
			}
		}
	}

	IEnumerator Shoot () {
		while (true) {
			yield return new WaitForSeconds (timeBetweenBullets);
			Instantiate (bullet, spawn.position, spawn.rotation);
			yield return null;
		}
	}

	/// <summary>
	/// Needs a pooled bullet; if the pool returns none, nothing after that point runs, so the reload
	/// timer is not reset.
	/// </summary>
	void Shooting() {
		GameObject bullet = ObjectPooler.current.GetPooledObject ();
		if (bullet == null) {
			return;
		}
		bullet.transform.position = spawn.position;
		bullet.transform.rotation = spawn.rotation;
		bullet.SetActive (true);

		GameObject bulletFire = ObjectPooler.current.GetPooledObjectMuzzleFire ();
		if (bulletFire != null) {
			bulletFire.transform.position = spawn.position;
			bulletFire.transform.rotation = spawn.rotation;
			bulletFire.SetActive (true);
		}
		audio.PlayOneShot (shoot, 0.7f);
		timer = 0f;
		ReloadSlider.value = timer;
		numberOfBullets++;
		GameControl.control.numberOfBullets = numberOfBullets;
		// With bulletAmount 5, five shots pass and the sixth triggers failure one second later.
		// Clearing limitedBullets makes this trigger once.
		if (GameControl.control.limitedBullets) {
			if (numberOfBullets > bulletAmount) {
				Invoke ("ReplayScene", 1f);
				GameControl.control.limitedBullets = false;
			}
		}
	}

	/// <summary>
	/// Moves a fraction step of the remaining rotation each frame. RotationSpeed 5 at 0.02 s per
	/// frame gives 0.1, so a 30 degree gap shrinks to about 27. The turret approaches without
	/// overshooting, and a step of 1 or more lands on the target at once.
	/// </summary>
	void LookAt(){
		float step = Time.deltaTime * RotationSpeed;

		transform.rotation = Quaternion.Slerp (transform.rotation,  newRotation, step);
	}

	/// <summary>
	/// Levels 0 to 10 give 2.0 seconds minus 0.1 per level, so level 4 reloads in 1.6 s. The slider
	/// maximum is set to match, so the bar fills exactly at reload. When specialPlayerBulletReload
	/// is set, it overrides the level with 7 s and is then cleared, so it applies to this Start
	/// only. Levels outside 0 to 10 keep the inspector values.
	/// </summary>
	void CheckReloadLevel () {
		if (reloadLevel == 0) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 2f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 1) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.9f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 2) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.8f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 3) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.7f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 4) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.6f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 5) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.5f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 6) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.4f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 7) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.3f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 8) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.2f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 9) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1.1f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (reloadLevel == 10) {
			if (!GameControl.control.specialPlayerBulletReload) {				
				timeBetweenBullets = 1f;
				ReloadSlider.maxValue = timeBetweenBullets;
			}		
		}
		if (GameControl.control.specialPlayerBulletReload) {
			timeBetweenBullets = 7f;
			ReloadSlider.maxValue = timeBetweenBullets;
			GameControl.control.specialPlayerBulletReload = false;
		}
	}
	/// <summary>
	/// Runs one second after the ammo limit is passed; it shows the failure message and sets
	/// missionScreenLoad on GameControl.control.
	/// </summary>
	void ReplayScene() {	
		stageControllerScript.MissionFailedMessage ();
		GameControl.control.missionScreenLoad = true;
	}
}
