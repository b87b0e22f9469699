using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Camera script that holds the player ball reference; its Update does nothing.
/// </summary>
public class SmoothFollow : MonoBehaviour {
	
	private const float distance = 2.0f;
	
	public GameObject ball;	// A reference for the ball, aka the player.

	// Update is called once per frame
	void Update () {
	
	}
}
