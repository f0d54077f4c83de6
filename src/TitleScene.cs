/*
 * After 2 s, loads MainMenu if the "Tutor" preference equals "Done", otherwise TutorialMode. A
 * missing key reads as "No".
 */
using UnityEngine;
using System.Collections;

public class TitleScene : MonoBehaviour {
	public Prefs prefs;
	// Use this for initialization
	void Start () {
		StartCoroutine ("LoadLevels");
	}
	
	IEnumerator LoadLevels(){
		yield return new WaitForSeconds (2);
		string tutor = prefs.GetString ("Tutor","No");
		if (tutor=="Done")
			Application.LoadLevel ("MainMenu");		
		else
			Application.LoadLevel ("TutorialMode");		
		}		
}
