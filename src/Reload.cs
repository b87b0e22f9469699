using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop button that spends XP to raise the reload level from 0 to 10, which lowers
/// timeBetweenBullets and saves both values through GameControl.
/// </summary>
public class Reload : MonoBehaviour 
{
	public float XP;											//XP won during gameplay and carried forward as total currency
	public int reloadLevelCost;									//Cost to upgrade the reloadlevel
	public int reloadLevel;										//The various Reload Levels 0 - 10
	public Text reloadLevelText;								//The level number of the reload level

	public Text reloadLevelCostText;							//The Text referencing the cost of the Reload Level upgrade

	public Text XPText;											//XP the player earns during gameplay.

	Button thisButton;
	public float timeBetweenBullets;							//time taken to fire between bullets
	public Text timeBetweenBulletsText;							//The time between bullets Text

	void Awake()
	{
		XP = GameControl.control.XP;							//Grab XP saved in the Game Control Script
		reloadLevel = GameControl.control.reloadLevel;			//Get the reload level saved out of the GameControl script

		// This runs in Awake so the cost and fire interval are already set when Start writes them
		// into the UI texts.
		CheckReloadLevel();										//Check reload level - increse reload speed
		CheckCost();											//Check the Reload Cost text
	}
		
	void Start () 
	{

		thisButton = gameObject.GetComponent<Button>();
		reloadLevelText.text = reloadLevel.ToString ();			//Convert int into string for UI text update

		if (reloadLevel < 10)									//If the reload level is lower than 10 - show the cost
		{
			reloadLevelCostText.text = reloadLevelCost.ToString();//Covert reload level cost int to text for UI update
		}

		if (reloadLevel == 10)									//If the reload level is at max (10) - show no cost in the UI
		{
			reloadLevelCostText.text = string.Empty;
		}
	
		timeBetweenBulletsText.text = timeBetweenBullets.ToString ();
	}
	
	void Update () 
	{

	}

	public void OnClick()
	{	
		// Buying at level 10 is held back only by the disabled button, because the cost is 0 there
		// and this check alone would pass.
		XP = GameControl.control.XP;								//Take the XP as it stands after any other purchase
		if (XP >= reloadLevelCost)								//Check the player has enough XP
		{
			reloadLevel = reloadLevel + 1;						//Add one to the reload level when bought
			reloadLevelText.text = reloadLevel.ToString();		//Convert int into string for UI text update
			XP = XP - reloadLevelCost;							//Take away the XP cost for the reload level
			XPText.text = XP.ToString ();						//Convert XP int into string for UI text update

			GameControl.control.reloadLevel = reloadLevel; 		//save the reload level out on button press
			GameControl.control.XP = XP;						//Save the XP value back in the Game Control
		
			// The level and remaining XP are stored on GameControl before Save so the new values
			// are the ones persisted.
			GameControl.control.Save();

			CheckCost();										//Check the Reload Level upgrade costs - update in the UI.
			CheckReloadLevel();									//Check the Reload level - update the reload time
			timeBetweenBulletsText.text = timeBetweenBullets.ToString ();

		}
	}

	/// <summary>
	/// Each level maps to the price of the next level. At level 10 the cost text is cleared, the
	/// button is disabled and its child label shows MAX.
	/// </summary>
	public void CheckCost()
	{
		if (reloadLevel == 0)									//IF reload level is 0 - go to reload level 1 (1000 xp)
		{
			reloadLevelCost = 1000;							
			reloadLevelCostText.text = reloadLevelCost.ToString();//Convert int to text and refelct in UI
		}

		if (reloadLevel == 1)
		{
			reloadLevelCost = 3000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}

		if (reloadLevel == 2)
		{
			reloadLevelCost = 4000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}
	
		if (reloadLevel == 3)
		{
			reloadLevelCost = 6000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}

		if (reloadLevel == 4)
		{
			reloadLevelCost = 8000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}

		if (reloadLevel == 5)
		{
			reloadLevelCost = 10000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}

		if (reloadLevel == 6)
		{
			reloadLevelCost = 14000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}

		if (reloadLevel == 7)
		{
			reloadLevelCost = 18000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}

		if (reloadLevel == 8)
		{
			reloadLevelCost = 24000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}

		if (reloadLevel == 9)
		{
			reloadLevelCost = 30000;
			reloadLevelCostText.text = reloadLevelCost.ToString();
		}

		if (reloadLevel == 10)								//When the Reload level reaches 10, disable button and remove cost text from UI, change UI text to reflect (MAX)
		{
			reloadLevelCost = 0;
			reloadLevelCostText.text = string.Empty;
			gameObject.GetComponent<Button>().interactable = false;
			gameObject.GetComponentInChildren<Text>().text = "MAX";
		}
	}

	/// <summary>
	/// Each level takes 0.1 seconds off a 2 second base, for example level 4 gives 1.6 and level 10
	/// gives 1.
	/// </summary>
	void CheckReloadLevel()
	{
		if (reloadLevel == 0)							//timeBetweenBullets determines the Player's clip reload time. This reduces 0.1 each time the level is increased.
		{
			timeBetweenBullets = 2f;					//Lower the number the faster the reload time.
		}

		if (reloadLevel == 1)
		{
			timeBetweenBullets = 1.9f;
		}

		if (reloadLevel == 2)
		{
			timeBetweenBullets = 1.8f;
		}

		if (reloadLevel == 3)
		{
			timeBetweenBullets = 1.7f;
		}

		if (reloadLevel == 4)
		{
			timeBetweenBullets = 1.6f;
		}

		if (reloadLevel == 5)
		{
			timeBetweenBullets = 1.5f;
		}

		if (reloadLevel == 6)
		{
			timeBetweenBullets = 1.4f;
		}

		if (reloadLevel == 7)
		{
			timeBetweenBullets = 1.3f;
		}

		if (reloadLevel == 8)
		{
			timeBetweenBullets = 1.2f;
		}

		if (reloadLevel == 9)
		{
			timeBetweenBullets = 1.1f;
		}

		if (reloadLevel == 10)
		{
			timeBetweenBullets = 1f;
		}
	}

	/// <summary>
	/// This resets the reload level to 0 and grants 100000 XP, but it does not refresh the UI
	/// texts.
	/// </summary>
	void Test()											//A test button to reset the reload level for testing
	{
		reloadLevel = 0;
		XP = 100000;
		GameControl.control.XP = XP;
		GameControl.control.reloadLevel = 0;
		GameControl.control.Save();
	}

}
