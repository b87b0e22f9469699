/*
 * Shows the player's saved totals and rank. On Start, and again each time the object is enabled,
 * it copies tanks destroyed, deaths and XP from GameControl.control into the labels. CheckRank
 * then maps XP to a rank, writes it back into GameControl.control and saves. Because OnEnable
 * repeats the work, reopening the panel picks up totals changed since it was last shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour {

	public float tanksDestroyed;
	public Text tanksDestroyedText;
	public float timesDied;
	public Text timesDiedText;
	public float XPTotal;
	public Text XPTotalText;
	public int rank;
	public Image rankImage;
	public Text rankText;
	public Text nextRankXP;
	public Sprite rank1;
	public Sprite rank2;
	public Sprite rank3;
	public Sprite rank4;
	public Sprite rank5;
	public Sprite rank6;
	public Sprite rank7;
	public Sprite rank8;

	void Start () {
		tanksDestroyed = GameControl.control.tanksDestroyed;
		tanksDestroyedText.text = tanksDestroyed.ToString ();
		timesDied = GameControl.control.timesDied;
		timesDiedText.text = timesDied.ToString ();
		XPTotal = GameControl.control.XPTotal;
		XPTotalText.text = XPTotal.ToString ();
		CheckRank ();
	}
	

	void OnEnable () {
		tanksDestroyed = GameControl.control.tanksDestroyed;
		tanksDestroyedText.text = tanksDestroyed.ToString ();
		timesDied = GameControl.control.timesDied;
		timesDiedText.text = timesDied.ToString ();
		XPTotal = GameControl.control.XPTotal;
		XPTotalText.text = XPTotal.ToString ();
		CheckRank ();
	}

	/// <summary>
	/// The thresholds are separate ifs checked in rising order, so each one that passes overwrites
	/// the one before and the highest passing rank wins. With 50,000 XP, the checks above 11,999,
	/// 19,999, 31,999 and 47,999 all pass, ending at rank 4 with 70,000 shown as the next target.
	/// </summary>
	public void CheckRank(){
		XPTotal = GameControl.control.XPTotal;

		// Below 12,000 XP the rank is 0, the badge image is hidden and the label shows the first
		// threshold to reach.
		if (XPTotal <= 11999) {			
			GameControl.control.rank = 0;
			rank = GameControl.control.rank;
			rankImage.enabled = false;
			rankText.text = "training";
			nextRankXP.text = "12,000";		
		}
		if (XPTotal > 11999) {
			GameControl.control.rank = 1;
			rank = GameControl.control.rank;
			rankImage.enabled = true;
			rankImage.sprite = rank1;
			rankText.text = "private";
			nextRankXP.text = "20,000";
		}
		if (XPTotal > 19999) {
			GameControl.control.rank = 2;
			rank = GameControl.control.rank;
			rankImage.enabled = true;
			rankImage.sprite = rank2;
			rankText.text = "coporal";
			nextRankXP.text = "32,000";
		}
		if (XPTotal > 31999) {
			GameControl.control.rank = 3;
			rank = GameControl.control.rank;
			rankImage.enabled = true;
			rankImage.sprite = rank3;
			rankText.text = "Sergeant";
			nextRankXP.text = "48,000";
		}
		if (XPTotal > 47999) {
			GameControl.control.rank = 4;
			rank = GameControl.control.rank;
			rankImage.enabled = true;
			rankImage.sprite = rank4;
			rankText.text = "Lieutenant";
			nextRankXP.text = "70,000";
		}
		if (XPTotal > 69999) {
			GameControl.control.rank = 5;
			rank = GameControl.control.rank;
			rankImage.enabled = true;
			rankImage.sprite = rank5;
			rankText.text = "Captain";
			nextRankXP.text = "110,000";
		}
		if (XPTotal > 109999) {
			GameControl.control.rank = 6;
			rank = GameControl.control.rank;
			rankImage.enabled = true;
			rankImage.sprite = rank6;
			rankText.text = "Major";
			nextRankXP.text = "160,000";
		}
		if (XPTotal > 159999) {
			GameControl.control.rank = 7;
			rank = GameControl.control.rank;
			rankImage.enabled = true;
			rankImage.sprite = rank7;
			rankText.text = "Colonel";
			nextRankXP.text = "200,000";
		}
		// Top rank: there is no further threshold, so the next-rank label is emptied.
		if (XPTotal > 199999) {
			GameControl.control.rank = 8;
			rank = GameControl.control.rank;
			rankImage.enabled = true;
			rankImage.sprite = rank8;
			rankText.text = "General";
			nextRankXP.text = "";
		}
		// Calls Save on every run, whether or not the rank changed, so each Start and OnEnable
		// writes the save.
		GameControl.control.Save ();
	}
}
