/*
 * Drives the Facebook panel. When shown, it loads the player's photo and name through the Graph
 * API, retrying every second until each arrives. From the panel the player can post a score, list
 * the app's scores as rows, share a screenshot to their Facebook photos or through an Android
 * share sheet, and log out. Five canLogOut flags are cleared when a request starts and set again
 * in its callback, and logout waits until every one is true. All operations write to the one
 * shared message Text, and DisplayMessage hides it one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;
using Facebook.MiniJSON;
using System;
using System.Linq;
using System.IO;

public class FBPanelMaster : MonoBehaviour {

	public FBHolder fBHolder;
	public Image profImage;
	public Text profName;
	public Text message;
	/// <summary>
	/// Instantiated once per leaderboard entry under ScoreScrollPanel; it must have children named
	/// SScore, SName, SProfile, SXP, SNo and SPhoto, because GetScore looks them up by those names.
	/// </summary>
	public GameObject ScorePanelPrefab;
	public GameObject ScoreScrollPanel;
	


	/// <summary>
	/// Each flag is false while its request is pending; LogMeOut2 logs out only when all five are
	/// true.
	/// </summary>
	private bool canLogOutName=true;
	private bool canLogOutPhoto=true;
	private bool canLogOutGetScore=true;
	private bool canLogOutSetScore=true;
	private bool canLogOutSharing=true;

	/// <summary>
	/// While one of these is true, a repeated tap on that action returns at once, except for
	/// sharing, which sets its flag but never checks it.
	/// </summary>
	private bool isLogoutprocessing = false;
	private bool isSetprocessing=false;
	private bool isGetprocessing=false;
	private bool isSharingprocessing=false;

	public GameObject TopPanel;
	public GameObject ConfirmPanel;

	
/// <summary>
/// Resets every flag so that a request left unfinished by an earlier showing cannot block logout,
/// then starts both profile requests.
/// </summary>
void OnEnable(){
		message.gameObject.SetActive (false);
		TopPanel.SetActive (true);
		ConfirmPanel.SetActive (false);

		canLogOutName=true;
		canLogOutPhoto=true;
		canLogOutGetScore=true;
		canLogOutSetScore=true;
		canLogOutSharing=true;
		
		isLogoutprocessing = false;
		isSetprocessing=false;
		isGetprocessing=false;
		isSharingprocessing=false;
		GetProfilePhoto();
		GetProfileName();
}


void Update(){
	// Escape, which is also the Android back button, leaves the panel through fBHolder.
	if(Input.GetKeyDown(KeyCode.Escape)){
		fBHolder.BackfromFBPanel();
	}
}



	//--------------------------To get photo------------------------

	public void GetProfilePhoto()
	{
		// Set true again only when a texture arrives, so logout keeps waiting through every retry.
		canLogOutPhoto=false;
		FB.API("/me/picture", HttpMethod.GET, GetPicture);
	}

	void GetPicture(IGraphResult result)
		{
		// A null texture is treated as a connection problem, and the retry has no limit.
		if (result.Texture != null) {
			message.gameObject.SetActive(false);
			// The sprite uses only the lower-left 50x50 pixels of the returned texture, with its
			// pivot at the bottom-left corner.
			profImage.sprite=Sprite.Create (result.Texture, new Rect (0,0, 50, 50), new Vector2 (0, 0));
			canLogOutPhoto=true;
		} else {
			message.text="Connection Problem!";
			message.gameObject.SetActive (true);
			StartCoroutine ("StartForPictureAgain");
		}
	
	}

	IEnumerator StartForPictureAgain()
	{
		// The panel's active state is checked before and after the wait, so a hidden panel starts
		// no new request; otherwise GetProfilePhoto would clear canLogOutPhoto again.
		if (!gameObject.activeSelf) {
			yield break;
		}

		yield return new WaitForSeconds (1f);

		if (!gameObject.activeSelf) {
			yield break;
		}
		
		try{
			GetProfilePhoto();
		}catch{
		}

	}

	//--------------------------To get Name------------------------

	public void GetProfileName()
	{
		canLogOutName=false;
		FB.API ("/me?fields=name", HttpMethod.GET, GetName);
	}
	
	/// <summary>
	/// A reply without a "name", such as an error, is retried like a connection problem.
	/// </summary>
	void GetName(IGraphResult result)
		{

		if (result.ResultDictionary != null && result.ResultDictionary.ContainsKey ("name")) {
			message.gameObject.SetActive(false);
			profName.text = result.ResultDictionary ["name"].ToString ();
			canLogOutName=true;
		} else {
			message.text="Connection Problem!";
			message.gameObject.SetActive (true);
			StartCoroutine ("StartForNameAgain");
		}
	
	}

	/// <summary>
	/// Same one-second retry as StartForPictureAgain, but for the name.
	/// </summary>
	IEnumerator StartForNameAgain()
	{
		if (!gameObject.activeSelf) {
			yield break;
		}

		yield return new WaitForSeconds (1f);

		if (!gameObject.activeSelf) {
			yield break;
		}
		
		try{
			GetProfileName();
		}catch{
		}
		}



	//--------------------------To Post score for this app via the user------------------------

	public void SubmitMyScore(){

		if (isSetprocessing == true) {
			return;
		}

		if(AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")){//this "publish_action" refers to the "write" permissions
			ProcessSubmitScore();
		}
		else{
			List<string> permissions=new List<string>();
			permissions.Add("publish_actions");
			// A cancelled login shows "failed..."; any other result goes on to post the score.
			FB.LogInWithPublishPermissions (permissions, delegate(ILoginResult result){
				if(result.Cancelled){
					StopSubmitScore();
				}else{
					ProcessSubmitScore();
				}
			});
		}

	}
	


	void ProcessSubmitScore(){
		UnityEngine.Debug.Log ("processing submit score..");
		
		// isSetprocessing is only set here, so a second tap while the permission dialog is open
		// still gets through SubmitMyScore.
		isSetprocessing = true;
		message.text = "Submitting Score...";
		message.gameObject.SetActive (true);
		canLogOutSetScore = false;
		Dictionary<string, string> score = new Dictionary<string, string> ();
		
		string hs = "0";
		// A previous high score of "-" is sent as 0.
		if (StartControl.previousHS != "-") {
			hs=StartControl.previousHS;			
		}
		// XP is padded to three digits and appended to the high score, so one number carries both:
		// a high score of 42 with 70 XP posts "42070", which GetScore splits again with /1000 and
		// %1000.
		string xp=MissionInit.myXP.ToString("000");
		
		score ["score"] = hs + xp; 
		FB.API ("/me/scores", HttpMethod.POST, SubmitScore, score);
	}
	
	
	/// <summary>
	/// No processing flag was set on this path, so none is restored.
	/// </summary>
	void StopSubmitScore(){
		message.text="failed...";
		message.gameObject.SetActive(true);
		StartCoroutine ("DisplayMessage");
	}

	/// <summary>
	/// A cancelled or failed post is shown as "Failed to submit score!".
	/// </summary>
	void SubmitScore(IGraphResult result){
		if (result.Cancelled == true || result.Error != null) {
			message.text="Failed to submit score!";
			StartCoroutine ("DisplayMessage");
		}else{
			message.text="Score Submitted";
			StartCoroutine ("DisplayMessage");
		}
		canLogOutSetScore = true;
		isSetprocessing = false;
	}

	/// <summary>
	/// Each call hides the shared message one second after it starts, whatever text the message
	/// shows by then.
	/// </summary>
	IEnumerator DisplayMessage()
	{
		if (!gameObject.activeSelf) {
			yield break;
		}

		yield return new WaitForSeconds (1f);
		
		if (!gameObject.activeSelf) {
			yield break;
		}
		
		try{
			message.gameObject.SetActive (false);
		}catch{
		}
		}



	//--------------------------To Get score for this app via the user------------------------

	public void GetMyScore(){

		if (isGetprocessing == true) {
			return;
		}

		isGetprocessing = true;
		message.text = "Getting Scores...";
		message.gameObject.SetActive (true);
		canLogOutGetScore = false;
		FB.API ("/app/scores?fields=score,user.limit(30)", HttpMethod.GET, GetScore);
	}


	void GetScore(IGraphResult result){
		// The raw JSON is parsed with MiniJSON; a missing body or a missing "data" key leads to
		// the failure branch.
		Dictionary<string, object>rd=result.RawResult!=null?Json.Deserialize(result.RawResult) as Dictionary<string, object>:null;
		if(rd!=null && rd.ContainsKey("data")){
			List<object>scoresList=(List<object>)(rd["data"]);
			// Old rows are destroyed before the list is rebuilt, so repeated fetches do not stack
			// rows.
			foreach(Transform child in ScoreScrollPanel.transform){//to destroy already instantiated prefabs
				Destroy(child.gameObject);
			}
			// The rank is the 1-based position in the order the API returned; the list is not
			// sorted again here.
			int ranker=0;
			foreach(object score in scoresList){
				var entry=(Dictionary<string,object>)score;
				var user=(Dictionary<string,object>)entry["user"];
				GameObject newbody = Instantiate (ScorePanelPrefab);
				newbody.transform.SetParent (ScoreScrollPanel.transform, false);
				Text sScore=newbody.transform.Find("SScore").GetComponent<Text>();
				Text sName=newbody.transform.Find("SName").GetComponent<Text>();
				Text sProfile=newbody.transform.Find("SProfile").GetComponent<Text>();
				Text sXP=newbody.transform.Find("SXP").GetComponent<Text>();
				Text sNum=newbody.transform.Find("SNo").GetComponent<Text>();
				Image scorerPhoto=newbody.transform.Find("SPhoto").GetComponent<Image>();
				
				sName.text=user["name"].ToString();//for name
				
				// Reverses the packing done in ProcessSubmitScore: 42070 gives a score of 42 and
				// 70 XP.
				int totalScore =int.Parse(entry["score"].ToString());//accessing the score
				int score1=totalScore/1000;
				sScore.text = score1.ToString();
				
				int xp=totalScore%1000;
				sXP.text=xp.ToString()+"\nXP";
				
				ranker+=1;
				sNum.text = ranker.ToString();//for ranking

				// Titles step every 60 XP, the same bands Profiler uses: for example, 130 XP falls
				// in 120–179 and shows "Skilled", and 300 or more shows "Game Champion".
				sProfile.text="Novice";
				if(xp<60){
					sProfile.text="Novice";
				}else if(xp>=60 && xp<120){
					sProfile.text="Trained";
				}else if(xp>=120 && xp<180){
					sProfile.text="Skilled";
				}else if(xp>=180 && xp<240){
					sProfile.text="Game Expert";
				}else if(xp>=240 && xp<300){
					sProfile.text="Game Master";
				}else if(xp>=300){
					sProfile.text="Game Champion";
				}

				string id="/"+user["id"].ToString()+"/picture";
				// Each row's photo arrives later in its own callback; scorerPhoto may be destroyed
				// by then if a newer fetch rebuilt the list, and Unity's null check on a destroyed
				// object catches that.
				FB.API (id, HttpMethod.GET, delegate(IGraphResult presult) {
					if (presult.Texture != null && scorerPhoto!=null) {
						scorerPhoto.sprite=Sprite.Create (presult.Texture, new Rect (0,0, 50, 50), new Vector2 (0, 0));
					}
					}
				);//for photo
			 UnityEngine.Debug.Log ("User Name: "+user["name"].ToString()+ " score: "+entry["score"]);
			}
			// On success the message still reads "Getting Scores..." until DisplayMessage hides
			// it.
			StartCoroutine("DisplayMessage");
		}

		else{
			message.text="Failed to get leaderboards!";
			StartCoroutine("DisplayMessage");
		}
		// Both flags are released on success and on failure alike.
		isGetprocessing = false;
		canLogOutGetScore = true;
	}




	//--------------------------To Post Log The User Out of the app.------------------------

	public void LogMeOut(){//on click of logout

		if (isLogoutprocessing == true) {
			return;
		}
		
		isLogoutprocessing = true;
		LogMeOut2 ();
	}

	void LogMeOut2(){//to ensure logging out happens only after all processes are done or the connection fails..

		message.text="logging out...";
		message.gameObject.SetActive (true);

			// Until all five flags are true, RetryLogout calls back here every second while the
			// panel is active; if the panel is hidden first, isLogoutprocessing stays true until
			// OnEnable resets it.
			if (canLogOutGetScore==true && canLogOutName==true && canLogOutPhoto==true && canLogOutSetScore==true && canLogOutSharing==true) {
				// Rows are cleared before FB.LogOut, and only then does control leave the panel
				// and tell fBHolder that Facebook is logged out.
				foreach(Transform child in ScoreScrollPanel.transform){//to destroy already instantiated prefabs
					Destroy(child.gameObject);
				}
				FB.LogOut ();
				isLogoutprocessing = false;
	message.gameObject.SetActive(false);
	fBHolder.BackfromFBPanel();
	fBHolder.statsFBout();
			} else {
				StartCoroutine("RetryLogout");

			}
	}

	IEnumerator RetryLogout()
	{
		if (!gameObject.activeSelf) {
			yield break;
		}
		
		yield return new WaitForSeconds (1f);
		
		if (!gameObject.activeSelf) {
			yield break;
		}
		
		try{
			LogMeOut2();
		}catch{
		}
	}

	//------------------------------------------screenshot sharing
	
	public void ShareLeaderBoards(){
		isSharingprocessing = true;
		// canLogOutSharing stays false until ImageShareCallback runs, so logout waits for the
		// upload to finish.
		canLogOutSharing = false;
		message.text = "Sharing Screenshot...";
		message.gameObject.SetActive (true);
		try{
			StartCoroutine ("ShareImageShot");
		}catch{
		}
	}

	private void ImageShareCallback (IGraphResult result)
	{
		if (result.Error == null) {
			message.text="Sharing completed";
		} else {
			message.text="Sharing failed..try again!";
		}
		StartCoroutine("DisplayMessage");
		isSharingprocessing = false;
		canLogOutSharing = true;
	}

	/// <summary>
	/// Waits for the end of the frame so the leaderboard is drawn, then posts the screen to the
	/// user's photos.
	/// </summary>
	IEnumerator ShareImageShot(){
		yield return new WaitForEndOfFrame();
		// A full-screen RGB24 texture; ReadPixels copies the frame buffer into it, and Apply runs
		// before the PNG encoding.
		Texture2D sh= new Texture2D(Screen.width,Screen.height, TextureFormat.RGB24,true);
		sh.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
		sh.Apply();
		WWWForm form = new WWWForm();
		form.AddBinaryData("image", sh.EncodeToPNG(), "LeaderBoards.png");
		// Only the PNG bytes are sent, so the texture is destroyed as soon as they exist.
		Destroy(sh);
		FB.API ("/me/photos", HttpMethod.POST, ImageShareCallback, form);
	}

	//-------------------------------------------------------------------

	//---------------------------share activity result

	
	public void SharingActivity(){
		try{
			StartCoroutine ("SharingActivityProcess");
		}
		catch(UnityException){

		}
	}

	/// <summary>
	/// Waiting for the end of the frame lets it finish drawing, so ReadPixels captures the
	/// visible leaderboard.
	/// </summary>
	IEnumerator SharingActivityProcess(){
		yield return new WaitForEndOfFrame();
		Texture2D sh= new Texture2D(Screen.width,Screen.height, TextureFormat.RGB24,true);
		sh.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0);
		sh.Apply();
		byte[] img=sh.EncodeToPNG();
		Destroy(sh);
		try{
			// A timestamp down to milliseconds gives each capture its own file name under
			// persistentDataPath.
			string filename="LeaderBoards_"+System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
			string destination = Path.Combine(Application.persistentDataPath,
			                                  filename);
			File.WriteAllBytes(destination,img);//store
			
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType","image/*");
			intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Ball O Ball");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "My Leaderboards");
			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject fileInstance = new AndroidJavaObject("java.io.File",destination);
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile",fileInstance);
			bool fileExist= fileInstance.Call<bool>("exists");
			Debug.Log("File exist : " + fileExist);
			if(fileExist)
			{
				intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
			}
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject curActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
			curActivity.Call ("startActivity", chooser);  
		}
		finally{
			// Runs whether the Android calls succeed or throw.
			cleanUp();
		}
	}
	
	private void cleanUp()
	{}
}
