using UnityEngine;

public class Reset : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Hands the reset straight to GameControl.Test, presumably for use by a UI button.
	/// </summary>
	public void Test()							//Test to reset general game data to the default values
	{
		GameControl.control.Test();
	}
}
