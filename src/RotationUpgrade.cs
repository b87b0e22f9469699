/*
 * Sells rotation levels 0 to 5 for XP held on GameControl.control. Awake loads the saved level and
 * derives the cost and keyboard value, Start shows them, and each affordable click spends XP,
 * saves, and derives both again.
 */
using UnityEngine;
using UnityEngine.UI;

public class RotationUpgrade : MonoBehaviour {

	public  float XP;
	public int  rotationLevelCost;
	public int  rotationLevel;
	public Text rotationLevelText;
	public Text rotationLevelCostText;
	public Text XPText;
	Button thisButton;
	int    rotationKeyboard;
	public Text rotationKeyboardText;

	/// <summary>
	/// Runs before Start, so the cost and keyboard value are already set when Start fills the
	/// labels.
	/// </summary>
	void Awake () {
		XP = GameControl.control.XP;
		rotationLevel = GameControl.control.rotationLevel;
		CheckRotationLevel ();
		CheckCost ();
	}

	// Use this for initialization
	void Start () {
		thisButton = gameObject.GetComponent<Button> ();
		XP = GameControl.control.XP;
		rotationLevelText.text = rotationLevel.ToString ();
		if (rotationLevel < 5) {
			rotationLevelCostText.text = rotationLevelCost.ToString ();
		}
		if (rotationLevel == 5) {
			rotationLevelCostText.text = string.Empty;
		}
		rotationKeyboardText.text = rotationKeyboard.ToString ();

	}

	/// <summary>
	/// XP is reread from GameControl, so spending made elsewhere is seen; when XP is below the cost
	/// the click does nothing.
	/// </summary>
	public void OnClick () {
		XP = GameControl.control.XP;
		if (XP >= rotationLevelCost) {
			rotationLevel = rotationLevel + 1;
			rotationLevelText.text = rotationLevel.ToString ();

			XP = XP - rotationLevelCost;
			XPText.text = XP.ToString ();

			// The new level and XP are written back before Save so the stored state holds the
			// purchase.
			GameControl.control.rotationLevel = rotationLevel;
			GameControl.control.XP = XP;
			GameControl.control.Save ();

			// At level 1 with 4000 XP, a click leaves 1000 XP and level 2, so the next cost is
			// 5000 and the keyboard value is 26.
			CheckCost ();
			CheckRotationLevel ();
			rotationKeyboardText.text = rotationKeyboard.ToString ();


		}

	}

	// Update is called once per frame
	void Update () {
	
	}




	public void CheckCost () {
		if (rotationLevel == 0) {
			rotationLevelCost = 1000;
			rotationLevelCostText.text = rotationLevelCost.ToString ();
		}
		if (rotationLevel == 1) {
			rotationLevelCost = 3000;
			rotationLevelCostText.text = rotationLevelCost.ToString ();
	}
		if (rotationLevel == 2) {
			rotationLevelCost = 5000;
			rotationLevelCostText.text = rotationLevelCost.ToString ();
	}
		if (rotationLevel == 3) {
			rotationLevelCost = 7000;
			rotationLevelCostText.text = rotationLevelCost.ToString ();
	}
		if (rotationLevel == 4) {
			rotationLevelCost = 10000;
			rotationLevelCostText.text = rotationLevelCost.ToString ();
	}
		// Level 5 is the top: cost 0, a blank cost label, a disabled button, and MAX on its first
		// Text found on itself or a child.
		if (rotationLevel == 5) {
			rotationLevelCost = 0;
			rotationLevelCostText.text = string.Empty;
			gameObject.GetComponent<Button> ().interactable = false;
			gameObject.GetComponentInChildren <Text> ().text = "MAX";
	}
	}

	void CheckRotationLevel () {
		if (rotationLevel == 0) {
			rotationKeyboard = 22;
	}
		if (rotationLevel == 1) {
			rotationKeyboard = 24;
	}
		if (rotationLevel == 2) {
			rotationKeyboard = 26;
	}
		if (rotationLevel == 3) {
			rotationKeyboard = 28;
	}
		if (rotationLevel == 4) {
			rotationKeyboard = 30;
	}
		if (rotationLevel == 5) {
			rotationKeyboard = 32;
	}
	}
	/// <summary>
	/// Resets the saved rotation level to 0 and the saved XP to 100000.
	/// </summary>
	void Test () {
		rotationLevel = 0;
		XP = 100000f;
		GameControl.control.XP = XP;
		GameControl.control.rotationLevel = 0;
		GameControl.control.Save ();
	}

}
