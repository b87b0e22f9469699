/*
 * Copies the tanks-destroyed and death totals from GameControl.control into two labels on Start
 * and again on every OnEnable, so the figures refresh whenever the object is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TanksDestroyed : MonoBehaviour {

	public float tanksDestroyed;
	public Text tanksDestroyedText;
	public float timesDied;
	public Text timesDiedText;


	void Start () {
		tanksDestroyed = GameControl.control.tanksDestroyed;
		tanksDestroyedText.text = tanksDestroyed.ToString ();
		timesDied = GameControl.control.timesDied;
		timesDiedText.text = timesDied.ToString ();

	}
	

	void OnEnable () {
		tanksDestroyed = GameControl.control.tanksDestroyed;
		tanksDestroyedText.text = tanksDestroyed.ToString ();
		timesDied = GameControl.control.timesDied;
		timesDiedText.text = timesDied.ToString ();
	}
}
