/*
 * Sells speed levels 0 to 4 for XP held on GameControl.control. Awake loads the saved level and
 * derives the cost and HP value, Start shows them, and each affordable click spends XP, saves, and
 * derives both again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedUpgrade : MonoBehaviour {

	public  float XP;
	public int  speedLevelCost;
	public int  speedLevel;
	public Text speedLevelText;
	public Text speedLevelCostText;
	public Text XPText;
	Button thisButton;
	int speedHP;
	public Text speedHPText;

	/// <summary>
	/// Cost and HP must be derived here, before Start writes their labels.
	/// </summary>
	void Awake () {
		XP = GameControl.control.XP;
		speedLevel = GameControl.control.speedLevel;
		CheckSpeed ();
		CheckCost ();
	}

	// Use this for initialization
	void Start () {
		thisButton = gameObject.GetComponent<Button> ();
		XP = GameControl.control.XP;
		speedLevelText.text = speedLevel.ToString ();
		// Level 4 is the top, so its cost label is blank.
		if (speedLevel < 4) {
			speedLevelCostText.text = speedLevelCost.ToString ();
		}
		if (speedLevel == 4) {
			speedLevelCostText.text = string.Empty;
		}
		speedHPText.text = speedHP.ToString ();
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick () {
		XP = GameControl.control.XP;
		// With 7000 XP at level 1, cost 6000 leaves 1000 XP and level 2, then the next cost is
		// 10000 and speedHP is 28.
		if (XP >= speedLevelCost) {
			speedLevel = speedLevel + 1;
			speedLevelText.text = speedLevel.ToString ();

			XP = XP - speedLevelCost;
			XPText.text = XP.ToString ();

			GameControl.control.speedLevel = speedLevel;
			GameControl.control.XP = XP;
			GameControl.control.Save ();

			CheckCost ();
			CheckSpeed ();
			speedHPText.text = speedHP.ToString ();

		}

	}

	/// <summary>
	/// Maps level to price; a level outside 0 to 4 leaves the previous cost and label unchanged.
	/// </summary>
	public void CheckCost () {
		if (speedLevel == 0) {
			speedLevelCost = 2000;
			speedLevelCostText.text = speedLevelCost.ToString ();
	}
		if (speedLevel == 1) {
			speedLevelCost = 6000;
			speedLevelCostText.text = speedLevelCost.ToString ();
	}
		if (speedLevel == 2) {
			speedLevelCost = 10000;
			speedLevelCostText.text = speedLevelCost.ToString ();
	}
		if (speedLevel == 3) {
			speedLevelCost = 15000;
			speedLevelCostText.text = speedLevelCost.ToString ();
	}

		// At the top level the button is disabled and its first Text, on itself or a child, reads
		// MAX.
		if (speedLevel == 4) {
			speedLevelCost = 0;
			speedLevelCostText.text = string.Empty;
			gameObject.GetComponent<Button> ().interactable = false;
			gameObject.GetComponentInChildren <Text> ().text = "MAX";
	}
		}

	void CheckSpeed () {
		if (speedLevel == 0) {
			speedHP = 24;
	}
		if (speedLevel == 1) {
			speedHP = 26;
	}
		if (speedLevel == 2) {
			speedHP = 28;
	}
		if (speedLevel == 3) {
			speedHP = 30;
	}
		if (speedLevel == 4) {
			speedHP = 32;
	}
	}
	}
