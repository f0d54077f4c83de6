/*
 * Runs the energy tutorial as a chain of timed coroutines that swap text objects, while Update
 * watches the ball's z position to judge two stages. After two 3 s intro texts the blue stage
 * starts: until tutorMaster.blueLandtouch is set, passing z 19 sends the ball back to z 2. Success
 * opens the red stage, where passing z 21 with redLandtouch clear wins and with it set sends the
 * ball back. Ending texts follow at 4 s and 5 s steps, then MainMenu loads. The shared animating
 * flag holds Update off during every timed step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ControlsEnergy : MonoBehaviour {
	public Transform player;
	public TutorialMaster tutorMaster;
	public Text Title;
	public Text Intro1;
	public Text Intro2;
	public Text Obj1;
	public Text Obj2;
	public Text Result;
	public Transform BlueLand;
	public Transform RedLand;
	public GameObject loading;

	/// <summary>
	/// While true, Update returns at once. It starts true so the stage checks wait for Intro2Anim,
	/// and each success sets it again so one pass cannot start the next coroutine twice.
	/// </summary>
	bool animating = true;

	// Use this for initialization
	void Start () {
		Title.gameObject.SetActive (true);
		Intro1.gameObject.SetActive (true);
		Intro2.gameObject.SetActive (false);
		Obj1.gameObject.SetActive (false);
		Obj2.gameObject.SetActive (false);
		Result.gameObject.SetActive (false);
		StartCoroutine ("IntroAnim");
	}
	
	IEnumerator IntroAnim (){
		yield return new WaitForSeconds (3);
		Intro1.gameObject.SetActive (false);
		Intro2.gameObject.SetActive (true);
		StartCoroutine ("Intro2Anim");
	}

	IEnumerator Intro2Anim (){
		yield return new WaitForSeconds (3);
		tutorMaster.blueLandtutor = true;
		Intro2.gameObject.SetActive (false);
		Obj1.gameObject.SetActive (true);
		animating = false;
		BlueLand.gameObject.SetActive (true);
		// Only z is reset, to 2, so the ball restarts at the track start in its current lane and
		// height.
		Vector3 pos = new Vector3(player.position.x,player.position.y,2.0f);
		player.position = pos;
			
	}

	IEnumerator Intro3Anim (){
		yield return new WaitForSeconds (3);
		tutorMaster.redLandtutor = true;
		Result.gameObject.SetActive (false);
		Obj1.gameObject.SetActive (false);
		Obj2.gameObject.SetActive (true);
		animating = false;
		// BlueLand is destroyed, not hidden, and both point counters are zeroed so the red stage
		// starts from 0.
		Destroy (BlueLand.gameObject);
		RedLand.gameObject.SetActive (true);
		Vector3 pos = new Vector3(player.position.x,player.position.y,2.0f);
		tutorMaster.playerPoint=0f;
		tutorMaster.envPoint=0f;
		player.position = pos;
		
	}

	IEnumerator EndingAnim () {
		yield return new WaitForSeconds (4);
		Obj2.gameObject.SetActive (false);
		tutorMaster.redLandtutor = false;
		tutorMaster.blueLandtutor = false;
		Result.text = "Jump wisely!";
		Result.gameObject.SetActive (true);
		Intro1.text = "Remember energy decreases \nwhen you jump";
		Intro1.gameObject.SetActive (true);
		StartCoroutine ("Ending2Anim");
	}

	IEnumerator Ending2Anim () {
		yield return new WaitForSeconds (5);
		Result.text = "All the game objects \naffect energy!";
		Result.gameObject.SetActive (true);
		Intro1.text = "You will discover \nmore game objects while playing";
		Intro1.gameObject.SetActive (true);
		StartCoroutine ("Ending3Anim");
	}

	
	IEnumerator Ending3Anim () {
		yield return new WaitForSeconds (5);
		Title.gameObject.SetActive (false);
		Result.text = "Get ready \nfor real game!";
		Result.gameObject.SetActive (true);
		Intro1.text = "Tutorial completed";
		Intro1.gameObject.SetActive (true);
		StartCoroutine ("LoadLevel");
	}
		
	
	IEnumerator LoadLevel () {
		loading.SetActive(true);
		yield return new WaitForSeconds(2);
		tutorMaster.SetTutorialCompleted();
		Application.LoadLevel ("MainMenu");

	}
	// Update is called once per frame
	void Update () {

		if (animating)
			return;
				
		// EndingAnim later clears redLandtutor, but animating stays true from the red success, so
		// this branch does not run again.
		if (!tutorMaster.redLandtutor) {
			if (tutorMaster.blueLandtouch){
				tutorMaster.blueLandtouch = false;
				animating = true;
				Result.text = "Well done!";
				Result.gameObject.SetActive (true);
				StartCoroutine ("Intro3Anim");
			}else{
				// Example: blueLandtouch is still false and z reaches 19.2, so the ball goes back
				// to z 2 and both counters reset to 0.
				if(player.position.z > 19.0f && !tutorMaster.blueLandtouch){
					Vector3 pos = new Vector3(player.position.x,player.position.y,2.0f);
				tutorMaster.playerPoint=0f;
				tutorMaster.envPoint=0f;

					player.position = pos;
				}
			}
		}

		if (tutorMaster.redLandtutor){

			// Passing z 21 without landing on the red zone completes the red stage; a landing sets
			// redLandtouch (TutorialMaster.RedLandDamage) and sends the ball back instead.
			if(player.position.z > 21.0f && !tutorMaster.redLandtouch){
				// Setting redLandtouch as well as animating keeps the reset branch below from
				// firing on later frames past z 21.
				tutorMaster.redLandtouch = true;
				tutorMaster.doneEnergyTutor = true;
				animating = true;
				Result.text = "Good job!";
				Result.gameObject.SetActive (true);
				StartCoroutine ("EndingAnim");
			}else{
				if(player.position.z > 21.0f && tutorMaster.redLandtouch){
					tutorMaster.redLandtouch = false;
					Vector3 pos = new Vector3(player.position.x,player.position.y,2.0f);
				tutorMaster.playerPoint=0f;
				tutorMaster.envPoint=0f;
					player.position = pos;
					// After 1 s this clears the ball's remembered landing spot, so a landing on
					// the same red land during the retry is counted again.
					StartCoroutine("SetPreviousLand");
					
				}

			}
		}
	}

	IEnumerator SetPreviousLand () {
		yield return new WaitForSeconds(1);
		player.GetComponent<TutorBallMover> ().SetPrevLanded ();
		

	}

	

}
