/*
 * Blinks the label between empty and "STATS" every half second while the saved rank differs from
 * oldRank; OnClick records the rank as seen and saves.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlashingText : MonoBehaviour {
	public Text flashingText;
	int rank;
	int oldRank;
	
	private void Start () {
		rank = GameControl.control.rank;
		oldRank = GameControl.control.oldRank;
	}
	
	private void OnEnable () {
		rank = GameControl.control.rank;
		oldRank = GameControl.control.oldRank;
		StartCoroutine(BlinkText()); 
	}
	
	IEnumerator BlinkText(){
		// The condition is tested once per one-second cycle, so blinking stops at the next test
		// after OnClick.
		while(rank != oldRank){
			Debug.Log("hello");
			flashingText.text =string.Empty;  
			yield return new WaitForSeconds(.5f);
			Debug.Log("hello1");
			flashingText.text = "STATS";
			yield return new WaitForSeconds(.5f);
		}
	}
	
	public void OnClick ()
	{
		GameControl.control.oldRank = rank;
		oldRank = rank;
		flashingText.text =  "Stats";
		GameControl.control.Save();
	}
}
