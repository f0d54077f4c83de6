/*
 * Runs the main menu scene of a Unity game. Start restores the saved high score, tilt sensitivity
 * and volumes through the prefs object and starts the menu music. One frame later it may show a
 * rating prompt or a what's-new panel. Every menu panel follows one pattern: opening it hides
 * mainPanel and bottomPanel behind the fader, and closing it starts a coroutine that polls the
 * panel's Animator each frame until the panel is back in Idle, then restores the menu. The power
 * flag, loaded in Awake and changed by the purchase methods, suppresses the interstitial ads that
 * some panels request on open and show on close.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

using UnityEngine.UI;

public class StartControl : MonoBehaviour {
	
	public Transform player; 
	public Transform _camera;
	public Transform floor;
	
	/// <summary>
	/// True when the stored SuperPower value equals the marker string that TestBuy and setAsBought
	/// write. While true, RequestInterstitial and ShowInterstitial exit at once and
	/// BuySuperPowerPack does nothing.
	/// </summary>
	public bool power;
	
	public GameObject quitPanel;
	public GameObject mainPanel;
	public GameObject bottomPanel;
	
	public GameObject fader;
	
	//Gameplay Menu Panels
	public GameObject settingsPanel;
	public GameObject statsPanel;
	public GameObject storePanel;
	public GameObject helpPanel;
	public GameObject infoPanel;
	public GameObject objPanel;
	
	public GameObject StartFloor;
	public GameObject MainFloor;
	
	public GameObject loadText;
	
	public FBHolder fbHolder;
	public Prefs prefs;
	
	public Text highScore;
	
	//Sound
	public static float soundVol = 0.5f;
	public static float musicVol = 0.5f;
	public AudioClip menuClickSound;
	
	public static float tiltSensitivity = 1;
	
	AudioSource audioSource;
	public AudioSource SourceMainMenuMusic;
	
	/// <summary>
	/// Static; Start fills it from "_HS", with "-" when nothing is stored.
	/// </summary>
	public static string previousHS = "-";
	
	/// <summary>
	/// Created by RequestInterstitial and read by ShowInterstitial, so a panel must request an ad
	/// before its Back method shows one, as Stats, Store, Objective and Info do when they open.
	/// </summary>
	GoogleMobileAds.Api.InterstitialAd interstitial;
	
	/// <summary>
	/// Launch counter kept in prefs. A value of -1 means the player chose never to rate, and
	/// RateGame then leaves it unchanged.
	/// </summary>
	int RateCount;

	public GameObject RatePanel;

	/// <summary>
	/// Awake runs before Start, so power is settled before Start's coroutines and before any button
	/// can reach the ad methods. Any stored value other than the marker, including the "no"
	/// default, leaves power false.
	/// </summary>
	void Awake () {
		
		string getVal = prefs.GetString("SuperPower","no");
		if(getVal == "PoonduGAAndU")
			power = true;
		else
			power = false;
	}

	/// <summary>
	/// Defaults apply on a fresh install: tilt sensitivity 4 and both volumes 0.5. The sleep
	/// timeout goes back to the system setting here, and only Store overrides it.
	/// </summary>
	void Start () {
		
		previousHS = prefs.GetString("_HS","-");
		highScore.text = previousHS;
		whatsnewText = prefs.GetString("_New2o2","YES");
		
		RateCount = prefs.GetInt("RateCount",0);
		
		tiltSensitivity = prefs.GetFloat("TiltSense",4);
		
		audioSource = GetComponent<AudioSource>();
		
		soundVol = prefs.GetFloat("SoundBar",0.5f);
		musicVol = prefs.GetFloat("MusicBar",0.5f);
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		setMainMusicVolume();
		SourceMainMenuMusic.Play();
		
		// Both coroutines wait one frame and do not check each other. If both of their conditions
		// hold, RatePanel and WhatsNewPanel are activated together over the same fader.
		StartCoroutine("RateGame");
		StartCoroutine("WhatsNew");
	}
	
	
	public GameObject WhatsNewPanel;
	/// <summary>
	/// Read from "_New2o2" with "YES" as the default, so a fresh install shows the panel once.
	/// </summary>
	string whatsnewText = string.Empty;
	
	/// <summary>
	/// Writes "NO" to prefs before showing the panel, so the panel is not shown again on a later
	/// launch even if the app closes while it is open.
	/// </summary>
	IEnumerator WhatsNew()
	{
		yield return null;
		if(whatsnewText == "YES")
		{
			whatsnewText = "NO";
			prefs.SetString("_New2o2","NO");
			
			fader.SetActive(true);
			mainPanel.SetActive(false);
			bottomPanel.SetActive(false);
			WhatsNewPanel.SetActive(true);
		}
	}
	
	public void ReturnFromNew()
	{
		fader.SetActive(false);
		mainPanel.SetActive(true);
		bottomPanel.SetActive(true);
		WhatsNewPanel.SetActive(false);
	}
	
	
	/// <summary>
	/// Counts launches and saves the count each time. For example, a stored 9 becomes 10, which
	/// resets the stored value to 0 and shows RatePanel, so the prompt comes back every ten
	/// launches until RateNotAtAll stores -1.
	/// </summary>
	IEnumerator RateGame()
	{
		yield return null;
		if(RateCount == -1)
			yield break;
		
		RateCount = RateCount+1;
		prefs.setInt("RateCount",RateCount);
		
		if(RateCount >= 10)
		{
			prefs.setInt("RateCount",0);
			fader.SetActive(true);
			mainPanel.SetActive(false);
			bottomPanel.SetActive(false);
			RatePanel.SetActive(true);
		}
	}
	
	/// <summary>
	/// Leaves the counter as RateGame reset it, so the prompt reappears ten launches later. RateNo
	/// behaves the same way without opening the link.
	/// </summary>
	public void RateYes () {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.balloball");
		fader.SetActive(false);
		mainPanel.SetActive(true);
		bottomPanel.SetActive(true);
		
		RatePanel.SetActive(false);
	}
	
	public void RateNo () {	
		fader.SetActive(false);
		mainPanel.SetActive(true);
		bottomPanel.SetActive(true);
		
		RatePanel.SetActive(false);
	}
	
	/// <summary>
	/// Storing -1 makes RateGame exit early on every later launch.
	/// </summary>
	public void RateNotAtAll () {
		prefs.setInt("RateCount",-1);
		
		fader.SetActive(false);
		mainPanel.SetActive(true);
		bottomPanel.SetActive(true);
		
		RatePanel.SetActive(false);
	}
	
	
	/// <summary>
	/// The two coroutines run in parallel. The camera lifts at 0.5 s and the scene loads at 2.2 s,
	/// which gives the lift animation about 1.7 s before MainGame replaces this scene.
	/// </summary>
	public void LoadGame () {
		StartCoroutine("LiftCamera");
		StartCoroutine("Loader");
	}
	
	public void setMainMusicVolume()
	{
		SourceMainMenuMusic.volume = musicVol;
	}
	
	/// <summary>
	/// Fires the camera Animator's "lift" trigger, hides the menu and shows both floors for the
	/// transition.
	/// </summary>
	IEnumerator LiftCamera () {
		yield return new WaitForSeconds(0.5f);
		_camera.GetComponent<Animator>().SetTrigger("lift");
		mainPanel.SetActive(false);
		bottomPanel.SetActive(false);
		
		StartFloor.SetActive(true);
		MainFloor.SetActive(true);
	}
	
	
	IEnumerator Loader()
	{
		loadText.SetActive(true);
		yield return new WaitForSeconds(2.2f);
		Application.LoadLevel("MainGame");
	}
	
	public void QuitPanel () {
		
		
		audioSource.PlayOneShot(menuClickSound,soundVol);
		
		fader.SetActive(true);
		mainPanel.SetActive(false);
		bottomPanel.SetActive(false);
		quitPanel.SetActive(true);

	
	}
	
	public void QuitPanelYes () {
		Application.Quit();
	}
	
	
	public void QuitPanelNo () {
		audioSource.PlayOneShot(menuClickSound,soundVol);
		// Every close path sets Time.timeScale to 1.
		Time.timeScale = 1;
		fader.SetActive(false);
		mainPanel.SetActive(true);
		bottomPanel.SetActive(true);
		quitPanel.SetActive(false);
	}
	
	
	
	
	
	public void Settings () {
		
		audioSource.PlayOneShot(menuClickSound,soundVol);

		fader.SetActive(true);
		mainPanel.SetActive(false);
		bottomPanel.SetActive(false);
		settingsPanel.SetActive(true);
	}
	
	public void SettingsBack () {
		audioSource.PlayOneShot(menuClickSound,soundVol);
		StartCoroutine("AnimSettingsBack");
	}
	
	/// <summary>
	/// Each run waits one frame and then checks base layer 0. While the panel is still in
	/// settingsAnim, it sets "back" to true and restarts itself. Once the panel reaches Idle, it
	/// clears "back", restores the menu and hides the panel. In any other state, such as the
	/// closing transition, it simply restarts. It therefore runs once per frame until the Animator
	/// reaches Idle.
	/// </summary>
	IEnumerator AnimSettingsBack () {
		yield return null;
		AnimatorStateInfo animStatePanel = settingsPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if(animStatePanel.IsName("Base.settingsAnim"))
		{
			settingsPanel.GetComponent<Animator>().SetBool("back",true);
			StartCoroutine("AnimSettingsBack");
		}
		else
		{
			if(settingsPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base.Idle"))
			{
				Time.timeScale = 1;
				fader.SetActive(false);
				mainPanel.SetActive(true);
				bottomPanel.SetActive(true);
				settingsPanel.GetComponent<Animator>().SetBool("back",false);
				settingsPanel.SetActive(false);
				
			}
			else{
				StartCoroutine("AnimSettingsBack");
				
			}
		}
	}
	
	
	
	//Play Extras
	public void Stats () {
		// Requesting the ad when the panel opens gives it time to load before StatsBack tries to
		// show it.
		StartCoroutine("RequestInterstitial");
		audioSource.PlayOneShot(menuClickSound,soundVol);
		fader.SetActive(true);
		mainPanel.SetActive(false);
		bottomPanel.SetActive(false);
		statsPanel.SetActive(true);
	}
	
	public void StatsBack () {
		audioSource.PlayOneShot(menuClickSound,soundVol);
		StartCoroutine("ShowInterstitial");
		
		StartCoroutine("AnimStatsBack");
	}
	
	/// <summary>
	/// Same loop as AnimSettingsBack, but it waits on the "extrasAnim" state, which the store panel
	/// also uses.
	/// </summary>
	IEnumerator AnimStatsBack () {
		yield return null;
		AnimatorStateInfo animStatePanel = statsPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if(animStatePanel.IsName("Base.extrasAnim"))
		{
			statsPanel.GetComponent<Animator>().SetBool("back",true);
			StartCoroutine("AnimStatsBack");
		}
		else
		{
			if(statsPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base.Idle"))
			{
				Time.timeScale = 1;
				fader.SetActive(false);
				mainPanel.SetActive(true);
				bottomPanel.SetActive(true);
				statsPanel.GetComponent<Animator>().SetBool("back",false);
				statsPanel.SetActive(false);
			}
			else{
				StartCoroutine("AnimStatsBack");
				
			}
		}
	}
	
	
	public void Store () {
		StartCoroutine("RequestInterstitial");
		audioSource.PlayOneShot(menuClickSound,soundVol);
		
		// Keeps the screen awake while the store is open; StoreBack sets it back to the system
		// setting.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		fader.SetActive(true);
		mainPanel.SetActive(false);
		bottomPanel.SetActive(false);
		storePanel.SetActive(true);
	}
	
	public void StoreBack () {
		audioSource.PlayOneShot(menuClickSound,soundVol);
		
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		
		StartCoroutine("ShowInterstitial");
		
		StartCoroutine("AnimStoreBack");
	}
	
	IEnumerator AnimStoreBack () {
		yield return null;
		AnimatorStateInfo animStatePanel = storePanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if(animStatePanel.IsName("Base.extrasAnim"))
		{
			storePanel.GetComponent<Animator>().SetBool("back",true);
			StartCoroutine("AnimStoreBack");
		}
		else
		{
			if(storePanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base.Idle"))
			{
				Time.timeScale = 1;
				fader.SetActive(false);
				mainPanel.SetActive(true);
				bottomPanel.SetActive(true);
				storePanel.GetComponent<Animator>().SetBool("back",false);
				storePanel.SetActive(false);
				
			}
			else{
				StartCoroutine("AnimStoreBack");
				
			}
		}
	}
	
	
	
	public void Help () {
		audioSource.PlayOneShot(menuClickSound,soundVol);
		fader.SetActive(true);
		mainPanel.SetActive(false);
		bottomPanel.SetActive(false);
		helpPanel.SetActive(true);
	}
	
	public void HelpBack () {
		audioSource.PlayOneShot(menuClickSound,soundVol);
		StartCoroutine("AnimHelpBack");
	}
	
	IEnumerator AnimHelpBack () {
		yield return null;
		AnimatorStateInfo animStatePanel = helpPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if(animStatePanel.IsName("Base.helpAnim"))
		{
			helpPanel.GetComponent<Animator>().SetBool("back",true);
			StartCoroutine("AnimHelpBack");
		}
		else
		{
			if(helpPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base.Idle"))
			{
				Time.timeScale = 1;
				fader.SetActive(false);
				mainPanel.SetActive(true);
				bottomPanel.SetActive(true);
				helpPanel.GetComponent<Animator>().SetBool("back",false);
				helpPanel.SetActive(false);
				
			}
			else{
				StartCoroutine("AnimHelpBack");
				
			}
		}
	}
	
	public void Objective () {
		StartCoroutine("RequestInterstitial");
		audioSource.PlayOneShot(menuClickSound,soundVol);
		fader.SetActive(true);
		mainPanel.SetActive(false);
		bottomPanel.SetActive(false);
		objPanel.SetActive(true);
	}
	
	public void ObjBack () {
		
		audioSource.PlayOneShot(menuClickSound,soundVol);
		
		StartCoroutine("ShowInterstitial");
		
		StartCoroutine("AnimObjBack");
	}
	
	IEnumerator AnimObjBack () {
		yield return null;
		AnimatorStateInfo animStatePanel = objPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if(animStatePanel.IsName("Base.objAnim"))
		{
			objPanel.GetComponent<Animator>().SetBool("back",true);
			StartCoroutine("AnimObjBack");
		}
		else
		{
			if(objPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base.Idle"))
			{
				Time.timeScale = 1;
				fader.SetActive(false);
				mainPanel.SetActive(true);
				bottomPanel.SetActive(true);
				objPanel.GetComponent<Animator>().SetBool("back",false);
				objPanel.SetActive(false);
				
			}
			else{
				StartCoroutine("AnimObjBack");
				
			}
		}
	}
	
	
	
	public void Info () {
		
		StartCoroutine("RequestInterstitial");
		
		audioSource.PlayOneShot(menuClickSound,soundVol);
		
		fader.SetActive(true);
		mainPanel.SetActive(false);
		bottomPanel.SetActive(false);
		infoPanel.SetActive(true);
	}
	
	public void InfoBack () {
		
		audioSource.PlayOneShot(menuClickSound,soundVol);
		
		StartCoroutine("ShowInterstitial");
		
		StartCoroutine("AnimInfoBack");
	}
	
	IEnumerator AnimInfoBack () {
		yield return null;
		AnimatorStateInfo animStatePanel = infoPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		if(animStatePanel.IsName("Base.infoAnim"))
		{
			infoPanel.GetComponent<Animator>().SetBool("back",true);
			StartCoroutine("AnimInfoBack");
		}
		else
		{
			if(infoPanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base.Idle"))
			{
				Time.timeScale = 1;
				fader.SetActive(false);
				mainPanel.SetActive(true);
				bottomPanel.SetActive(true);
				infoPanel.GetComponent<Animator>().SetBool("back",false);
				infoPanel.SetActive(false);
				
			}
			else{
				StartCoroutine("AnimInfoBack");
				
			}
		}
	}
	
	
	/// <summary>
	/// Writes the marker and sets power directly, without going through the Soomla store.
	/// </summary>
	public void TestBuy () {
		
		audioSource.PlayOneShot(menuClickSound,soundVol);
		
		prefs.SetString("SuperPower","PoonduGAAndU");
		power = true;
	}
	
	/// <summary>
	/// Removes one "super_power_id" from the Soomla inventory and stores a value other than the
	/// marker, so the next Awake also reads power as false.
	/// </summary>
	public void RevertTestBuy () {
		
		audioSource.PlayOneShot(menuClickSound,soundVol);
		Soomla.Store.StoreInventory.TakeItem("super_power_id",1);
		prefs.SetString("SuperPower","Poondu");
		power = false;
	}
	
	
	/// <summary>
	/// Writes the persisted value and the in-memory flag together so they stay in step.
	/// </summary>
	public void setAsBought()
	{
		prefs.SetString("SuperPower","PoonduGAAndU");
		power = true;
	}
	
	public void setAsNotBought()
	{
		prefs.SetString("SuperPower","NotBought");
		power = false;
	}
	
	
	
	/// <summary>
	/// Returns silently when the pack is already owned. This method only starts the Soomla purchase
	/// and does not change power; setAsBought does that.
	/// </summary>
	public void BuySuperPowerPack () {
		if(power)
			return;
		
		audioSource.PlayOneShot(menuClickSound,soundVol);
		Soomla.Store.StoreInventory.BuyItem("super_power_id");
		
	}
	

	
	/// <summary>
	/// Skipped when power is true. Otherwise it waits one frame, creates a new InterstitialAd that
	/// replaces any earlier one, and starts loading it with a default request from
	/// AdRequest.Builder.
	/// </summary>
	IEnumerator RequestInterstitial () {
		if(power)
			yield break;
		yield return null;
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";

		
		interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitId);
		

		GoogleMobileAds.Api.AdRequest.Builder builder = new GoogleMobileAds.Api.AdRequest.Builder();
		GoogleMobileAds.Api.AdRequest request = builder.Build();

		interstitial.LoadAd(request);
	}
	
	/// <summary>
	/// Shows the ad only if loading has finished; if the player closes the panel before then, no ad
	/// appears.
	/// </summary>
	IEnumerator ShowInterstitial () {
		
		if(power)
			yield break;
		if(interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		
		yield return null;
	}
	
}
