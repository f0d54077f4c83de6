/*
 * Shows stored lifetime statistics from prefs in UI text fields and can reset them. Enabling the
 * panel and resetting both show a loading label, wait half a second, then updateScores fills each
 * field, showing "-" for the -1 default, and hides the label. ResetStats writes -1 to every count
 * key and "-" to the high score, and clears static state in MissionInit and StartControl.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StatsPanel : MonoBehaviour {

	public Prefs prefs;

	public Text hScore;
	public Text tScore;
	public Text avgScore;
	public Text tGames;
	public Text blueTiles;
	public Text redTiles;
	public Text tNTs;
	public Text bulletHits;
	public Text collisions;
	public Text pits;
	public Text loading;
	public Text dashes;

	void OnEnable() {
		loading.gameObject.SetActive (true);
		loading.text = "loading....";
		// The half-second wait in StatsLoad leaves the loading label visible before the fields
		// fill.
		StartCoroutine("StatsLoad");
	}

	IEnumerator StatsLoad() {
		yield return new WaitForSeconds(0.5f);
		updateScores ();
	}

	public void ResetStats() {
		loading.gameObject.SetActive (true);
		loading.text = "resetting....";
		prefs.SetString("_HS", "-");
        prefs.setInt("_TGames",  -1);
		prefs.setInt("_TScore",-1);
		prefs.setInt("_TBLands",-1);
		prefs.setInt("_TRLands",-1);
		prefs.setInt("_TTNTs",-1);
		prefs.setInt("_TBullets",-1);
		prefs.setInt("_TCollisions",-1);
		prefs.setInt("_TPits",-1);
		prefs.setInt("ObjSetA", -1);
		prefs.setInt("ObjSetB", -1);
		prefs.setInt("ObjSetC", -1);
		prefs.setInt("ObjSetD", -1);
		prefs.setInt("ObjSetE", -1);
		prefs.setInt("ObjSetF", -1);
		prefs.setInt("_TDashes", -1);
		// The in-memory objective sets go back to 1 and XP to 0, alongside the cleared prefs.
		MissionInit.objSetA = 1;
		MissionInit.objSetB = 1;
		MissionInit.objSetC = 1;
		MissionInit.objSetD = 1;
		MissionInit.objSetE = 1;
		MissionInit.objSetF = 1;
		MissionInit.myXP = 0;
		StartControl.previousHS = "-";
		StartCoroutine("StatsLoad");
	}

	public void updateScores()
	{
		string hsStr = prefs.GetString ("_HS", "-");
		int gamesI = prefs.GetInt ("_TGames", -1);
		int pointsI = prefs.GetInt ("_TScore", -1);
		int bluelandsI = prefs.GetInt("_TBLands", -1);
		int redLandsI = prefs.GetInt("_TRLands", -1);
		int tntsI = prefs.GetInt("_TTNTs", -1);
		int bulletsI = prefs.GetInt("_TBullets", -1);
		int collisionsI = prefs.GetInt("_TCollisions", -1);
		int pitsI = prefs.GetInt("_TPits", -1);
		int totDashes = prefs.GetInt ("_TDashes", -1);


		hScore.text = hsStr;
		if (gamesI == -1) {
			tGames.text = "-";
		} else {
			tGames.text = gamesI.ToString();
		}

		if(pointsI == -1) {
			tScore.text = "-";
		}
		else {
			tScore.text = pointsI.ToString();
		}
		if(bluelandsI == -1) {
			blueTiles.text = "-";
		}
		else {
			blueTiles.text = bluelandsI.ToString();
		}
		if(redLandsI == -1) {
			redTiles.text = "-";
		}
		else {
			redTiles.text = redLandsI.ToString();
		}


		if(tntsI == -1) {
			tNTs.text = "-";
		}
		else {
			tNTs.text = tntsI.ToString();
		}

		if(bulletsI == -1) {
			bulletHits.text = "-";
		}
		else {
			bulletHits.text = bulletsI.ToString();
		}

		// Pits and dashes also treat 0 as empty, unlike the other totals, so a zero count shows
		// "-".
		if (pitsI == -1 || pitsI == 0) {
			pits.text = "-";
		} else {
			pits.text = pitsI.ToString ();
		}
		if (totDashes == -1 || totDashes == 0) {
			dashes.text = "-";
		} else {
			dashes.text = totDashes.ToString ();
		}

		if(collisionsI == -1) {
			collisions.text = "-";
		}
		else {
			collisions.text = collisionsI.ToString();
		}

		// Skipping a games count of 0 or -1 avoids division by zero and the default, and integer
		// division truncates, e.g. 1050 points over 4 games shows 262.
		if (gamesI != -1 && gamesI != 0 && pointsI != -1) {
			avgScore.text = (pointsI / gamesI).ToString ();
		} else {
			avgScore.text = "-";
		}

		// Hiding the label last marks loading done on both the enable path and the reset path.
		loading.gameObject.SetActive (false);
	}
}
