using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a reload level, its cost and a cost text field, but has no behaviour of its own.
/// </summary>
public class ReloadUpgradeCost : MonoBehaviour 
{
	public int reloadLevel;
	public int reloadLevelCost;
	public Text reloadLevelCostText;
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	

	}
}
