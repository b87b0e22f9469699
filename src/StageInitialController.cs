/*
 * Unlocks the level-select screen from saved progress. CheckLevels reads
 * GameControl.control.levelReached into levelCleared and always makes the first button pressable.
 * For each cleared count n it makes button n+1 pressable and shows the image for level n. Start
 * only caches the count, so nothing on screen changes until CheckLevels is called. The method only
 * ever switches things on: buttons and images already enabled stay enabled if it runs again with a
 * lower count, so their starting state must come from the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageInitialController : MonoBehaviour {

	public int levelToLoad;
	/// <summary>
	/// Number of levels finished, copied from GameControl.control.levelReached; 0 means none, and
	/// any value above 50 behaves exactly like 50 because every threshold already passes.
	/// </summary>
	public int	levelCleared;
	/// <summary>
	/// Each level k has a button lk and an image lkImage. Apart from l1, which is always pressable,
	/// button lk becomes pressable once k-1 levels are cleared. Image lkImage appears once k levels
	/// are cleared. Every reference that the current count reaches is dereferenced in CheckLevels,
	/// so each must be assigned in the inspector.
	/// </summary>
	public Button l1;
	public GameObject l1Image;
	public Button l2;
	public GameObject l2Image;
	public Button l3;
	public GameObject l3Image;
	public Button l4;
	public GameObject l4Image;
	public Button l5;
	public GameObject l5Image;
	public Button l6;
	public GameObject l6Image;
	public Button l7;
	public GameObject l7Image;
	public Button l8;
	public GameObject l8Image;
	public Button l9;
	public GameObject l9Image;
	public Button l10;
	public GameObject l10Image;
	public Button l11;
	public GameObject l11Image;
	public Button l12;
	public GameObject l12Image;
	public Button l13;
	public GameObject l13Image;
	public Button l14;
	public GameObject l14Image;
	public Button l15;
	public GameObject l15Image;
	public Button l16;
	public GameObject l16Image;
	public Button l17;
	public GameObject l17Image;
	public Button l18;
	public GameObject l18Image;
	public Button l19;
	public GameObject l19Image;
	public Button l20;
	public GameObject l20Image;
	public Button l21;
	public GameObject l21Image;
	public Button l22;
	public GameObject l22Image;
	public Button l23;
	public GameObject l23Image;
	public Button l24;
	public GameObject l24Image;
	public Button l25;
	public GameObject l25Image;
	public Button l26;
	public GameObject l26Image;
	public Button l27;
	public GameObject l27Image;
	public Button l28;
	public GameObject l28Image;
	public Button l29;
	public GameObject l29Image;
	public Button l30;
	public GameObject l30Image;
	public Button l31;
	public GameObject l31Image;
	public Button l32;
	public GameObject l32Image;
	public Button l33;
	public GameObject l33Image;
	public Button l34;
	public GameObject l34Image;
	public Button l35;
	public GameObject l35Image;
	public Button l36;
	public GameObject l36Image;
	public Button l37;
	public GameObject l37Image;
	public Button l38;
	public GameObject l38Image;
	public Button l39;
	public GameObject l39Image;
	public Button l40;
	public GameObject l40Image;
	public Button l41;
	public GameObject l41Image;
	public Button l42;
	public GameObject l42Image;
	public Button l43;
	public GameObject l43Image;
	public Button l44;
	public GameObject l44Image;
	public Button l45;
	public GameObject l45Image;
	public Button l46;
	public GameObject l46Image;
	public Button l47;
	public GameObject l47Image;
	public Button l48;
	public GameObject l48Image;
	public Button l49;
	public GameObject l49Image;
	public Button l50;
	public GameObject l50Image;

	
	/// <summary>
	/// Only stores the count; the buttons keep whatever state the scene gave them until CheckLevels
	/// runs.
	/// </summary>
	void Start () {
		levelCleared = GameControl.control.levelReached;
	}
	

	void Update () {
		

	}

	/// <summary>
	/// Re-reads progress so that a call made after finishing a level sees the new count, not the
	/// one cached in Start. The checks are independent ifs rather than else-ifs, so every threshold
	/// at or below the count fires. With levelCleared 3, buttons l1 to l4 become pressable and
	/// images l1Image to l3Image are shown, while l5 onward are left as they were.
	/// </summary>
	public void CheckLevels(){
		levelCleared = GameControl.control.levelReached;

		// Level one is made playable unconditionally, even at a count of 0 or below.
		l1.interactable = true;

		// Each block pairs the next level's button with the current level's image, so the button
		// index always runs one ahead of the image index.
		if (levelCleared >= 1) {
			l2.interactable = true;
			l1Image.SetActive (true);
		}
		if (levelCleared >= 2) {
			l3.interactable = true;
			l2Image.SetActive (true);
		}
		if (levelCleared >= 3) {
			l4.interactable = true;
			l3Image.SetActive (true);
		}
		if (levelCleared >= 4) {
			l5.interactable = true;
			l4Image.SetActive (true);
		}

		if (levelCleared >= 5) {
			l6.interactable = true;
			l5Image.SetActive (true);
		}

		if (levelCleared >= 6) {
			l7.interactable = true;
			l6Image.SetActive (true);
		}
		if (levelCleared >= 7) {
			l8.interactable = true;
			l7Image.SetActive (true);
		}
		if (levelCleared >= 8) {
			l9.interactable = true;
			l8Image.SetActive (true);
		}

		if (levelCleared >= 9) {
			l10.interactable = true;
			l9Image.SetActive (true);
		}

		if (levelCleared >= 10) {
			l11.interactable = true;
			l10Image.SetActive (true);
		}
		if (levelCleared >= 11) {
			l12.interactable = true;
			l11Image.SetActive (true);
		}
		if (levelCleared >= 12) {
			l13.interactable = true;
			l12Image.SetActive (true);
		}
		if (levelCleared >= 13) {
			l14.interactable = true;
			l13Image.SetActive (true);
		}

		if (levelCleared >= 14) {
			l15.interactable = true;
			l14Image.SetActive (true);
		}

		if (levelCleared >= 15) {
			l16.interactable = true;
			l15Image.SetActive (true);
		}
		if (levelCleared >= 16) {
			l17.interactable = true;
			l16Image.SetActive (true);
		}
		if (levelCleared >= 17) {
			l18.interactable = true;
			l17Image.SetActive (true);
		}
		if (levelCleared >= 18) {
			l19.interactable = true;
			l18Image.SetActive (true);
		}

		if (levelCleared >= 19) {
			l20.interactable = true;
			l19Image.SetActive (true);
		}

		if (levelCleared >= 20) {
			l21.interactable = true;
			l20Image.SetActive (true);
		}
		if (levelCleared >= 21) {
			l22.interactable = true;
			l21Image.SetActive (true);
		}
		if (levelCleared >= 22) {
			l23.interactable = true;
			l22Image.SetActive (true);
		}
		if (levelCleared >= 23) {
			l24.interactable = true;
			l23Image.SetActive (true);
		}

		if (levelCleared >= 24) {
			l25.interactable = true;
			l24Image.SetActive (true);
		}

		if (levelCleared >= 25) {
			l26.interactable = true;
			l25Image.SetActive (true);
		}
		if (levelCleared >= 26) {
			l27.interactable = true;
			l26Image.SetActive (true);
		}
		if (levelCleared >= 27) {
			l28.interactable = true;
			l27Image.SetActive (true);
		}
		if (levelCleared >= 28) {
			l29.interactable = true;
			l28Image.SetActive (true);
		}

		if (levelCleared >= 29) {
			l30.interactable = true;
			l29Image.SetActive (true);
		}

		if (levelCleared >= 30) {
			l31.interactable = true;
			l30Image.SetActive (true);
		}
		if (levelCleared >= 31) {
			l32.interactable = true;
			l31Image.SetActive (true);
		}
		if (levelCleared >= 32) {
			l33.interactable = true;
			l32Image.SetActive (true);
		}
		if (levelCleared >= 33) {
			l34.interactable = true;
			l33Image.SetActive (true);
		}

		if (levelCleared >= 34) {
			l35.interactable = true;
			l34Image.SetActive (true);
		}

		if (levelCleared >= 35) {
			l36.interactable = true;
			l35Image.SetActive (true);
		}
		if (levelCleared >= 36) {
			l37.interactable = true;
			l36Image.SetActive (true);
		}
		if (levelCleared >= 37) {
			l38.interactable = true;
			l37Image.SetActive (true);
		}
		if (levelCleared >= 38) {
			l39.interactable = true;
			l38Image.SetActive (true);
		}

		if (levelCleared >= 39) {
			l40.interactable = true;
			l39Image.SetActive (true);
		}

		if (levelCleared >= 40) {
			l41.interactable = true;
			l40Image.SetActive (true);
		}
		if (levelCleared >= 41) {
			l42.interactable = true;
			l41Image.SetActive (true);
		}
		if (levelCleared >= 42) {
			l43.interactable = true;
			l42Image.SetActive (true);
		}
		if (levelCleared >= 43) {
			l44.interactable = true;
			l43Image.SetActive (true);
		}

		if (levelCleared >= 44) {
			l45.interactable = true;
			l44Image.SetActive (true);
		}

		if (levelCleared >= 45) {
			l46.interactable = true;
			l45Image.SetActive (true);
		}
		if (levelCleared >= 46) {
			l47.interactable = true;
			l46Image.SetActive (true);
		}
		if (levelCleared >= 47) {
			l48.interactable = true;
			l47Image.SetActive (true);
		}
		if (levelCleared >= 48) {
			l49.interactable = true;
			l48Image.SetActive (true);
		}
		// The last block that opens a button: clearing level 49 makes level 50 pressable.
		if (levelCleared >= 49) {
			l50.interactable = true;
			l49Image.SetActive (true);
		}
		// There is no button past l50, so clearing level 50 only shows its image.
		if (levelCleared >= 50) {
			l50Image.SetActive (true);
		}

	}
}
