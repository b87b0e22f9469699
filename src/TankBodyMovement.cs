/*
 * Moves the tank hull through its Rigidbody. Each physics step it records speed, turns the hull
 * from horizontal input and pushes it with force from vertical input, capped at maxSpeed. It also
 * pulls the hull back down if it rises above a stored height. Start takes the turn rate and top
 * speed from the GameControl.control upgrade levels unless tankDamaged is set, then clears that
 * flag so it affects only one start. Half a second after Start, FreezeY records the height to
 * hold; until then the height is 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class TankBodyMovement : MonoBehaviour {
	
	public float rotationKeyboard;
	public float rotationMobile;
	public float speed;
	public float backwardSpeed;
	public float maxSpeed;
	public float velocity;
	public int rotationLevel;
	public int speedLevel;
	public bool isGrounded;
	 
	private Rigidbody rgBd;
	public float moveHorizontalStick;
	public float moveVerticalStick;

	public float positionY;
	public float timeBetweenChecks = 1f;

	void Start () {
		rotationLevel = GameControl.control.rotationLevel;
		speedLevel = GameControl.control.speedLevel;
		if (!GameControl.control.tankDamaged) {
			CheckRotationLevel ();
			CheckSpeedLevel ();
		}
		GameControl.control.tankDamaged = false;
		rgBd = GetComponent<Rigidbody> ();
		Invoke("FreezeY", 0.5f);
		positionY = 2f;

	}

	void FixedUpdate () {
		velocity = rgBd.velocity.magnitude;
		Rotate ();
		AddSpeed ();
		CheckYPosition ();

	}

	/// <summary>
	/// Turning is skipped while W or S is held, so the hull does not steer while driving by
	/// keyboard. Keyboard and stick axes both add to the turn, each scaled by rotationKeyboard in
	/// degrees per second.
	/// </summary>
	public void Rotate(){
		float moveHorizontal = Input.GetAxis ("Horizontal");
		moveHorizontalStick = CrossPlatformInputManager.GetAxis ("Horizontal");
		if (!Input.GetKey (KeyCode.W)) {
			if (!Input.GetKey (KeyCode.S)) {
				transform.Rotate (0, moveHorizontal * rotationKeyboard * Time.deltaTime, 0);
				transform.Rotate (0, moveHorizontalStick * rotationKeyboard * Time.deltaTime, 0);
			}
		}
	}

	/// <summary>
	/// With badGears set, every direction is reversed. The stick's backward force uses
	/// backwardSpeed, but the S key uses speed. Holding W and S together adds no keyboard force.
	/// </summary>
	public void AddSpeed () {
		moveVerticalStick = CrossPlatformInputManager.GetAxis ("Vertical"); // stick mobile
		//No drive 
		if (!GameControl.control.badGears) {
			if (moveVerticalStick < 0) {
				rgBd.AddForce (-transform.forward * backwardSpeed);
			}
			if (moveVerticalStick > 0) {
				rgBd.AddForce (transform.forward * speed);
			}
			if (Input.GetKey (KeyCode.W)) {
				if (!Input.GetKey (KeyCode.S)) {
					rgBd.AddForce (transform.forward * speed);  
				}
			}
			if (Input.GetKey (KeyCode.S)) {
				if (!Input.GetKey (KeyCode.W)) {
					rgBd.AddForce (-transform.forward * speed);  
				}
			}
		}
		//Drive
		if (GameControl.control.badGears) {
			if (moveVerticalStick > 0) {
				rgBd.AddForce (-transform.forward * backwardSpeed);
			}
			if (moveVerticalStick < 0) {
				rgBd.AddForce (transform.forward * speed);
			}
			if (Input.GetKey (KeyCode.W)) {
				if (!Input.GetKey (KeyCode.S)) {
					rgBd.AddForce (-transform.forward * speed);  
				}
			}
			if (Input.GetKey (KeyCode.S)) {
				if (!Input.GetKey (KeyCode.W)) {
					rgBd.AddForce (transform.forward * speed);  
				}
			}
		}
		// Scales the whole velocity down while keeping its direction: a magnitude of 9 with
		// maxSpeed 8 becomes 8.
		if (rgBd.velocity.magnitude > maxSpeed) {
			rgBd.velocity = rgBd.velocity.normalized * maxSpeed;
		}
	}

	void CheckYPosition(){
		// Only upward drift of more than 0.1 is corrected; positions below positionY are left
		// alone.
		if (transform.position.y > positionY + 0.1f) {
			transform.position = new Vector3 (transform.position.x , positionY , transform.position.z);
		}
	}

	/// <summary>
	/// Level n from 0 to 5 gives 22 + 2n degrees per second; any other level keeps the inspector
	/// value.
	/// </summary>
	void CheckRotationLevel() {
		if (rotationLevel == 0) {
			rotationKeyboard = 22f;
		}
		if (rotationLevel == 1) {
			rotationKeyboard = 24f;
		}
		if (rotationLevel == 2) {
			rotationKeyboard = 26f;
		}
		if (rotationLevel == 3) {
			rotationKeyboard = 28f;
		}
		if (rotationLevel == 4) {
			rotationKeyboard = 30f;
		}
		if (rotationLevel == 5) {
			rotationKeyboard = 32f;
		}
	}
	/// <summary>
	/// Level n from 0 to 4 gives a cap of 6 + n; any other level keeps the inspector value.
	/// </summary>
	void CheckSpeedLevel() {
		if (speedLevel == 0) {
			maxSpeed = 6f;
		}
		if (speedLevel == 1) {
			maxSpeed = 7f;
		}
		if (speedLevel == 2) {
			maxSpeed = 8f;
		}
		if (speedLevel == 3) {
			maxSpeed = 9f;
		}
		if (speedLevel == 4) {
			maxSpeed = 10f;
		}
	}
	void FreezeY() {
		positionY = transform.position.y;
	}
	/// <summary>
	/// Reapplies these constraints each frame while isGrounded is false, and ends once it becomes
	/// true.
	/// </summary>
	IEnumerator TurnOffFreeze(){
		while (!isGrounded) {
			rgBd.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX;
			yield return null;
		}	
	}
}
