/*
 * Teaches steering and jumping. Intro and description texts show for 1.5 s and 2.5 s, then Update
 * starts one polling coroutine per step, in the order left, right, jump. Each coroutine checks the
 * ball once per frame until its threshold is met: x below -2, x above 2, then y above 2. It then
 * shows a result, and 1.5 s later the next objective appears and animating clears. After the jump,
 * the energy tutorial is triggered and this object deactivates itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ControlsTutor : MonoBehaviour {

	/// <summary>
	/// Done flags choose the current step in Update. Doing flags make sure each step's polling
	/// coroutine starts only once, since Update runs every frame while animating is false.
	/// </summary>
	bool isLeftDone = false;
	bool isRightDone = false;
	bool isJumpDone = false;

	bool isLeftDoing = false;
	bool isRightDoing = false;
	bool isJumpDoing = false;
	public Transform player;
	public TutorialMaster tutorMaster;
	public Text Intro;
	public Text Desc;
	public Text Title;
	public Text Obj1;
	public Text Obj2;
	public Text Obj3;
	public Text Result;
	bool animating = true;
	// Use this for initialization
	void Start () {
		Intro.gameObject.SetActive (true);
		Desc.gameObject.SetActive (false);
		Title.gameObject.SetActive (false);
		Obj1.gameObject.SetActive (false);
		Obj2.gameObject.SetActive (false);
		Obj3.gameObject.SetActive (false);
		Result.gameObject.SetActive (false);
		StartCoroutine ("IntroAnim");
	}
	
	IEnumerator IntroAnim (){
		yield return new WaitForSeconds (1.5f);
		Intro.gameObject.SetActive (false);
		Desc.gameObject.SetActive (true);
		StartCoroutine ("DescAnim");
	}

	IEnumerator DescAnim (){
		yield return new WaitForSeconds (2.5f);
		Desc.gameObject.SetActive (false);
		Title.gameObject.SetActive (true);
		Obj1.gameObject.SetActive (true);
		animating = false;
	}

	IEnumerator LeftDoneAnim (){
		yield return new WaitForSeconds (1.5f);
		Result.gameObject.SetActive (false);
		Title.gameObject.SetActive (true);
		Obj1.gameObject.SetActive (false);
		Obj2.gameObject.SetActive (true);
		animating = false;
	}

	IEnumerator RightDoneAnim (){
		yield return new WaitForSeconds (1.5f);
		Result.gameObject.SetActive (false);
		Title.gameObject.SetActive (true);
		Obj2.gameObject.SetActive (false);
		Obj3.gameObject.SetActive (true);
		animating = false;
	}

	IEnumerator JumpDoneAnim (){
		yield return new WaitForSeconds (1.5f);
		Result.gameObject.SetActive (false);
		Title.gameObject.SetActive (false);
		Obj3.gameObject.SetActive (false);
		// animating stays true, and deactivating this GameObject stops its Update and its running
		// coroutines once the energy tutorial has been triggered.
		animating = true;
		tutorMaster.TriggerEnergyTutor();
		this.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {


		if (animating)
			return;
		if (!isLeftDone) {
			if (!isLeftDoing){
				isLeftDoing = true;
				StartCoroutine("DoLeft");
			}
		} else if (!isRightDone) {
			if (!isRightDoing){
				isRightDoing = true;
				StartCoroutine("DoRight");
			}
		} else if (!isJumpDone) {
			if (!isJumpDoing){
				isJumpDoing = true;
				StartCoroutine("DoJump");
			}
		}
	}
	
	IEnumerator DoLeft (){
		// Waits one frame. A failed check then starts a fresh copy of this coroutine by name
		// instead of looping.
		yield return 0;
		if (player.position.x < -2.0f ){
			animating = true;
			Result.text = "Good!";
			Result.gameObject.SetActive (true);
			isLeftDone = true;
			StartCoroutine ("LeftDoneAnim");
		}else{
			StartCoroutine ("DoLeft");
		}
		
	}

	IEnumerator DoRight (){
		yield return 0;
		if (player.position.x > 2.0f ){
			animating = true;
			Result.text = "Well Done!";
			Result.gameObject.SetActive (true);
			isRightDone = true;
			StartCoroutine ("RightDoneAnim");
		}else{
			StartCoroutine ("DoRight");
		}
		
	}

	IEnumerator DoJump (){
		yield return 0;
		if (player.position.y > 2.0f ){
			animating = true;
			Result.text = "You did it!";
			Result.gameObject.SetActive (true);
			isJumpDone = true;
			StartCoroutine ("JumpDoneAnim");
		}else{
			StartCoroutine ("DoJump");
		}
		
	}



}
