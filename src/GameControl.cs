/*
 * Runs one round of an endless ball runner. Each physics step adds to the score, and while
 * boosting it also adds a speed bonus that depends on rotation tiers. A self-restarting GameSpeed
 * coroutine raises the ball's BallMover speed and sets those tiers and the difficulty mode. Update
 * spawns track segments 29.98 units apart ahead of the player, and ends the run when the energy
 * bar's height falls to 0.1 or the ball drops below y -7. Public hazard and pickup methods change
 * the energy bar height and a super-ball fill meter. EndGame adds the run to saved stats, then
 * shows the game-over panel and an interstitial ad; static counters and flags are reset in Start
 * for each run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class GameControl : MonoBehaviour {

	public Transform environment;
	private Transform player;

	private float offset;
	/// <summary>
	/// Z position of the furthest segment spawned so far; Start advances it twice, and
	/// CreateEnvironment once for each spawn.
	/// </summary>
	public float envPoint;
    /// <summary>
    /// Trigger line on the z axis that the player must pass before the next segment spawns. It
    /// starts at two segment lengths behind the origin, so with envPoint at 0 Start spawns segments
    /// at 29.98 and 59.96, and passing -59.96 spawns one at 89.94 and moves this line to -29.98.
    /// </summary>
    public float playerPoint = -59.96f;

    public Text scoreText,bonusText,bonusTextText;
    public float lastTime;
    /// <summary>
    /// Static so that the static addScore, getScore and myScore reach it without an instance; Start
    /// sets it back to 0.
    /// </summary>
    private static int score;
    private BallMover playerMove;
    public RawImage energyBar;
	public enum Mode{easy, medium, hard};
	/// <summary>
	/// Set once per GameSpeed pass from the score and read by DashingPoints to size its reward.
	/// </summary>
	public static Mode mode;
	public Image redArrow, greenArrow;
    public Button pauseButton;
    public GameObject pausePanel, gameOverPanel, resumePanel;
    public CameraShake cameraShake;
	public GameObject flashPanel;
    public GameObject fader;
    public Prefs prefs;

	/// <summary>
	/// Set in Awake from prefs. When true, the bar is taller, most damage is about 10% smaller,
	/// JumpDamage does nothing and no ads are requested or shown.
	/// </summary>
	public bool power;
	/// <summary>
	/// Full height of the energy bar; every change to the bar is clamped to the range 0 to this
	/// value.
	/// </summary>
	float energyHeight;
    public RectTransform energyBarPanel;
    public static bool gameOver;
    public static bool fellDown;

    /// <summary>
    /// Per-run tallies that SaveStats adds to lifetime totals; the hazard and pickup methods raise
    /// them.
    /// </summary>
    public static int blueLands, redLands, tnts, bulletHits, collisions, pits, jumps;

    public AudioClip jumpSound, clickMusic, powerUpSound, powerDownSound, hitSound;
    public AudioSource SourceMainMenuMusic, SjumpSound, SclickMusic, SpowerUpSound, SpowerDownSound, ShitSound;
    /// <summary>
    /// Two-second locks that make repeated EnergyBoost or EnergyDrop calls inside the window count
    /// once.
    /// </summary>
    bool eBoosted,eDropped;

   public static float tiltSensitivity = 1f, musicBar = 0.5f, soundBar=0.5f;
    /// <summary>
    /// "-" means no high score is stored yet.
    /// </summary>
    public static string previousHS="-";

    public static int myScore()
    {
       
        return score;
    }

    public GameObject loaderText;

    Animator playerAnim;
    /// <summary>
    /// Speed tiers, each set once by GameSpeed as thresholds are crossed; FixedUpdate's bonus rate
    /// comes from the highest tier set.
    /// </summary>
    bool ballRotationSpeed1_5, ballRotationSpeed2, ballRotationSpeed2_5, ballRotationSpeed3;
    public bool holdBoost;
   public static float speedBonusScore;

    private InterstitialAd interstitial;
	/// <summary>
	/// While true, damage methods return early, and bomb and cube hits award dash points instead of
	/// draining energy.
	/// </summary>
	public bool fireBoosting;
    public GameObject fireball, fireBoostObject, fireBoostObjectMask;
   /// <summary>
   /// Set when the super-ball meter fills; it stops hits from lowering the meter until
   /// CancelSuperBall clears it.
   /// </summary>
   bool boostButtonActive;

    public Text DashPoint;
    public static int dashes, dashesPoints;

	void Awake(){

		string key = prefs.GetString ("SuperPower", "no");

		// Only this exact stored value turns power on; the default "no" or any other value leaves
		// it off.
		if(key == "PoonduGAAndU"){
			power = true;
		}
		else{
			power = false;
		}


        // Started after power is set, so RequestInterstitial's early exit sees the final value.
        StartCoroutine("RequestInterstitial");
	}

	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Either way the bar starts full, because its height is set to energyHeight; power gives
		// 550 instead of 456.73 and a lower y position.
		if(power == true){
			energyHeight = 550f;
			Vector2 tempPos = new Vector2 (309f, 28.299988f);
			Vector2 tempSize = new Vector2 (24f, energyHeight);
			energyBar.rectTransform.sizeDelta = tempSize;
			energyBar.rectTransform.localPosition  = tempPos;
			energyBarPanel.sizeDelta = tempSize;
			energyBarPanel.localPosition  = tempPos;
		}
		else{
			energyHeight = 456.73f;
			Vector2 tempPos = new Vector2 (309f, 116.27002f);
			Vector2 tempSize = new Vector2 (24f, energyHeight);
			energyBar.rectTransform.sizeDelta = tempSize;
			energyBar.rectTransform.localPosition  = tempPos;
			energyBarPanel.sizeDelta = tempSize;
			energyBarPanel.localPosition  = tempPos;
		}

        // These statics outlive a scene load, so each new run must clear them here.
        gameOver = false;
        fellDown = false;
		fireBoosting = false;

        blueLands = 0;
        redLands = 0;
        tnts = 0;
        bulletHits = 0;
        collisions = 0;
        pits = 0;
        jumps = 0;
        dashes = 0;
        dashesPoints = 0;

		

        previousHS = prefs.GetString("_HS", "-");


		// If nothing is saved, sensitivity defaults to 4 rather than the field's initial 1.
		tiltSensitivity = prefs.GetFloat("TiltSense", 4f);
        musicBar = prefs.GetFloat("MusicBar", 0.5f);
        soundBar = prefs.GetFloat("SoundBar", 0.5f);

        // Needs an object tagged Player in the scene; if none is found, reading .transform on the
        // null result throws.
        player = GameObject.FindGameObjectWithTag("Player").transform;


        // Two segments are placed ahead before the first Update, so the track already exists when
        // play starts.
        envPoint += 29.98f;
        Instantiate(environment, new Vector3(0, 0, envPoint), Quaternion.identity);

        envPoint += 29.98f;
        Instantiate(environment, new Vector3(0, 0, envPoint), Quaternion.identity);

        scoreText.text = "0";
        score = 0;
        speedBonusScore = 0;
        lastTime = 0;

        playerMove = player.GetComponent<BallMover>();
        playerAnim = player.GetComponent<Animator>();

        // The first pass runs at once; later passes follow at one-second intervals.
        StartCoroutine("GameSpeed");

        setMainMusicVolume();
        SourceMainMenuMusic.Play();
	}

    public void setMainMusicVolume()
    {
        // The music plays at a quarter of the slider value, e.g. 0.5 gives 0.125.
        SourceMainMenuMusic.volume = musicBar * 0.25f;
    }
  
    // FixedUpdate is called 50 times in a second
    void FixedUpdate () {
        if (!gameOver)
        {
            // One point per physics step; at Unity's default 0.02 s fixed timestep that is 50
            // points a second.
            score++;

            scoreText.text = score.ToString();
            // The bonus is a float shown truncated, so small per-step gains appear only once they
            // add up to a whole number.
            bonusText.text = ((int)speedBonusScore).ToString();


            // Bonus per step follows the highest tier reached. For example tier 3 adds 1 per step,
            // about 50 a second, while the base rate of 0.05 takes 20 steps for one point.
            if (holdBoost)
            {
                if (ballRotationSpeed3)
                {
                    speedBonusScore += 1f;
                    bonusText.text = ((int)speedBonusScore).ToString();
                }
                else if (ballRotationSpeed2_5)
                {
                    speedBonusScore += 0.5f;
                    bonusText.text = ((int)speedBonusScore).ToString();
                }
                else if (ballRotationSpeed2)
                {
                    speedBonusScore += 0.15f;
                    bonusText.text = ((int)speedBonusScore).ToString();
                }
                else if (ballRotationSpeed1_5)
                {
                    speedBonusScore += 0.1f;
                    bonusText.text = ((int)speedBonusScore).ToString();
                }
                else
                {
                    speedBonusScore += 0.05f;
                    bonusText.text = ((int)speedBonusScore).ToString();
                }
            }

            
        }
	}

    // Update is called once per frame
    void Update () {

        if (gameOver)
        {
            return;
        }

            // At most one segment spawns per frame, because each spawn moves playerPoint forward
            // by one length.
            if (player.position.z > playerPoint)
            {
                CreateEnvironment();
            }

        // The bar's height is the energy value itself; the damage and gain methods work on the
        // same sizeDelta.y.
        float energy = energyBar.rectTransform.sizeDelta.y;

        if (energy <= 0.1f)
        {
            gameOver = true;
            // Freezing every position and rotation axis stops the ball where it is while the end
            // sequence runs.
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePosition;
            EndGame();
        }
        else if (player.position.y < -7f)
        {
            fellDown = true;
            gameOver = true;
            player.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePosition;
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, 0);
            EndGame();
        }
    }

    public void EndGame()
    {
        // The HUD is hidden and stats are saved before the delayed game-over sequence starts.
        fader.SetActive(true);
        pauseButton.gameObject.SetActive(false);
        fireBoostObject.gameObject.SetActive(false);
        fireBoostObjectMask.gameObject.SetActive(false);
        bonusText.gameObject.SetActive(false);
        bonusTextText.gameObject.SetActive(false);

        SourceMainMenuMusic.Stop();

        SaveStats();

        StartCoroutine("EndofGame");
    }

    /// <summary>
    /// Adds this run to the lifetime stats that StatsPanel shows, and keeps the score as the high
    /// score when there is none yet or it is beaten.
    /// </summary>
    void SaveStats()
    {
        AddStat("_TGames", 1);
        AddStat("_TScore", score);
        AddStat("_TBLands", blueLands);
        AddStat("_TRLands", redLands);
        AddStat("_TTNTs", tnts);
        AddStat("_TBullets", bulletHits);
        AddStat("_TCollisions", collisions);
        AddStat("_TPits", pits);
        AddStat("_TDashes", dashes);

        if (previousHS == "-" || score > int.Parse(previousHS))
        {
            previousHS = score.ToString();
            prefs.SetString("_HS", previousHS);
        }
    }

    // A stored -1 means never recorded and counts as 0.
    void AddStat(string key, int amount)
    {
        int stored = prefs.GetInt(key, -1);
        if (stored == -1)
        {
            stored = 0;
        }
        prefs.setInt(key, stored + amount);
    }

    IEnumerator EndofGame()
    {
        // These waits use scaled time, so the sequence does not advance while Time.timeScale is 0.
        yield return new WaitForSeconds(0.2f);

        playerAnim.SetTrigger("slowDown");

        gameOverPanel.SetActive(true);

        yield return new WaitForSeconds(2f);

        // The ad follows 2 seconds after the panel appears.
        StartCoroutine("ShowInterstitial");
       
    }

    public Transform getPlayerTransform()
    {
        return player;
    }

    void CreateEnvironment()
	{
        // The trigger line and the spawn point move by the same length, so the gap between them
        // stays fixed.
        playerPoint += 29.98f;
		envPoint += 29.98f;
		Instantiate(environment, new Vector3(0, 0, envPoint), Quaternion.identity);

	}

		IEnumerator GameSpeed()
		{
        // Ends the chain once the run is over, because each pass starts the next one itself.
        if (gameOver)
        {
            yield break;
        }

        // No speed or mode change happens while the game is paused.
        if (Time.timeScale != 0)
        {
            // Below 3000 the speed rises by 25 a pass; e.g. from 2000 it takes 8 passes to reach
            // 2200 and set the first tier.
            if ((playerMove.gameSpeed >= 0f) && (playerMove.gameSpeed < 3000f))
            {
                playerMove.gameSpeed += 25f;


                // While boosting, the ball's animation runs faster than the tier's normal speed,
                // 0.25 higher at each tier.
                if (holdBoost)
                {
                    playerAnim.speed = 1.25f;
                }

                if (!ballRotationSpeed1_5)
                {
                    if (playerMove.gameSpeed >= 2200f)
                    {
                        ballRotationSpeed1_5 = true;

                        if (holdBoost)
                        {
                            playerAnim.speed = 1.5f;
                        }
                        else
                        {
                            playerAnim.speed = 1.25f;
                        }
                    }
                }
            }
            else if ((playerMove.gameSpeed >= 3000f) && (playerMove.gameSpeed < 4500f))
            {
                playerMove.gameSpeed += 10f;
                if (!ballRotationSpeed2)
                {

                    if (playerMove.gameSpeed >= 3000f)
                    {


                        ballRotationSpeed2 = true;

                        if (holdBoost)
                        {
                            playerAnim.speed = 1.75f;
                        }
                        else
                        {
                            playerAnim.speed = 1.5f;
                        }

                    }

                }

                if (!ballRotationSpeed2_5)
                {

                    if (playerMove.gameSpeed >= 3700f)
                    {


                        ballRotationSpeed2_5 = true;

                        if (holdBoost)
                        {
                            playerAnim.speed = 2f;
                        }
                        else
                        {
                            playerAnim.speed = 1.75f;
                        }

                    }

                }

            }
            else if (!ballRotationSpeed3)
            {
                if (playerMove.gameSpeed >= 4500f)
                {

                    ballRotationSpeed3 = true;

                    if (holdBoost)
                    {
                        playerAnim.speed = 2.25f;
                    }
                    else
                    {
                        playerAnim.speed = 2f;
                    }

                }

            }

        
            // e.g. a score of 5000 gives medium, and 12000 or more gives hard.
            if (score < 3500)
            {
                mode = Mode.easy;
            }
            else if (score >= 3500 && score < 12000)
            {
                mode = Mode.medium;
            }
            else
            {
                mode = Mode.hard;
            }

            // Past a score of 15000 the speed creeps up by 5 a pass, but only while it is between
            // 4500 and 5000.
            if (score > 15000)
            {
                if ((playerMove.gameSpeed >= 4500f) && (playerMove.gameSpeed < 5000f))
                {
                    playerMove.gameSpeed += 5f;
                }
            }
        }

        yield return new WaitForSeconds(1f);

        StartCoroutine("GameSpeed");
		}





    /// <summary>
    /// Adds directly to the running score; FixedUpdate shows the new total on its next step.
    /// </summary>
    public static void addScore(int _score)
    {
       
        score += _score;
    }



    public static int getScore()
    {
        return score;
    }





	/// <summary>
	/// All damage methods follow one pattern: ignore the hit if the run is over or a fire boost is
	/// active, lower the super-ball meter, flash the red arrow and screen, then cut the bar clamped
	/// at 0. For example a full 456.73 bar becomes 406.73 after this hit.
	/// </summary>
	public void RedLandDamage(){

        if (gameOver)
        {
            return;
        }

		if (fireBoosting == true) {
			return;
		}

        ReduceSuperBallAmount();

        float energy = energyBar.rectTransform.sizeDelta.y;

        redArrow.gameObject.SetActive(true);
        StartCoroutine("RedArrow");

        StartCoroutine("FlashRed");

        if(power == false){
			energyBar.rectTransform.sizeDelta = new Vector2 (23.5f, Mathf.Clamp (energy - 50f, 0, energyHeight));
		}
		else{
			energyBar.rectTransform.sizeDelta = new Vector2 (23.5f, Mathf.Clamp (energy - 45f, 0, energyHeight));
		}

        redLands++;
	}

	/// <summary>
	/// During a fire boost a bomb does no damage and gives dash points instead; otherwise it costs
	/// 150, or 135 with power.
	/// </summary>
	public void BombDamage(){

        if (gameOver)
        {
            return;
        }

		if (fireBoosting == true) {
			StartCoroutine ("DashingPoints");
			return;
		}

        ReduceSuperBallAmount();

        float energy = energyBar.rectTransform.sizeDelta.y;

        redArrow.gameObject.SetActive(true);
        StartCoroutine("RedArrow");

        StartCoroutine("FlashRed");

        if (power == false)
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 150f, 0, energyHeight));
        }
        else
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 135f, 0, energyHeight));
        }

        tnts++;
	}

	/// <summary>
	/// Costs 100, or 90 with power, and is tallied as a collision; a fire boost turns it into dash
	/// points.
	/// </summary>
	public void CubeDamage(){

        if (gameOver)
        {
            return;
        }

		if (fireBoosting == true) {
			StartCoroutine ("DashingPoints");
			return;
		}

        ReduceSuperBallAmount();

        float energy = energyBar.rectTransform.sizeDelta.y;

        redArrow.gameObject.SetActive(true);
        StartCoroutine("RedArrow");

        StartCoroutine("FlashRed");

        if (power == false)
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 100f, 0, energyHeight));
        }
        else
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 90f, 0, energyHeight));
        }

        collisions++;
	}

	/// <summary>
	/// Costs 125, or 112 with power; it is tallied under collisions like CubeDamage.
	/// </summary>
	public void CubeGunDamage(){

        if (gameOver)
        {
            return;
        }

		if (fireBoosting == true) {
			StartCoroutine ("DashingPoints");
			return;
		}

        ReduceSuperBallAmount();

        float energy = energyBar.rectTransform.sizeDelta.y;

        redArrow.gameObject.SetActive(true);
        StartCoroutine("RedArrow");

        StartCoroutine("FlashRed");

        if (power == false)
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 125f, 0, energyHeight));
        }
        else
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 112f, 0, energyHeight));
        }
        collisions++;
	}

	/// <summary>
	/// Unlike the land and cube hits, this one also plays the hit clip at 35% of the sound slider;
	/// costs 90, or 80 with power.
	/// </summary>
	public void BulletDamage(){

        if (gameOver)
        {
            return;
        }

		if (fireBoosting == true) {
			return;
		}

        ReduceSuperBallAmount();

        ShitSound.PlayOneShot(hitSound, soundBar*0.35f);

        float energy = energyBar.rectTransform.sizeDelta.y;

        redArrow.gameObject.SetActive(true);
        StartCoroutine("RedArrow");

        StartCoroutine("FlashRed");

        if (power == false)
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 90f, 0, energyHeight));
        }
        else
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 80f, 0, energyHeight));
        }

     

        bulletHits++;
	}

	/// <summary>
	/// Costs 150, or 135 with power, and is tallied under bulletHits.
	/// </summary>
	public void FireMissileDamage(){

        if (gameOver)
        {
            return;
        }

		if (fireBoosting == true) {
			return;
		}

        ReduceSuperBallAmount();

        ShitSound.PlayOneShot(hitSound, soundBar * 0.35f);

        float energy = energyBar.rectTransform.sizeDelta.y;

        redArrow.gameObject.SetActive(true);
        StartCoroutine("RedArrow");

        StartCoroutine("FlashRed");

        if (power == false)
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 150f, 0, energyHeight));
        }
        else
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 135f, 0, energyHeight));
        }

        bulletHits++;
	}



	/// <summary>
	/// Each hit starts its own timer, so with overlapping hits the arrow hides 0.5 s after the
	/// earliest one.
	/// </summary>
	IEnumerator RedArrow(){
		yield return new WaitForSeconds (0.5f);
		redArrow.gameObject.SetActive (false);
	}

	IEnumerator GreenArrow(){
		yield return new WaitForSeconds (0.5f);
		greenArrow.gameObject.SetActive (false);
	}



    /// <summary>
    /// Adds 40 energy up to the bar's maximum and 0.04 to the super-ball meter, so 25 blue landings
    /// fill an empty meter.
    /// </summary>
    public void BlueLandGain()
    {

        if (gameOver)
        {
            return;
        }

        if (fireBoosting == true)
        {
            return;
        }

        AddSuperBallAmount();

        greenArrow.gameObject.SetActive(true);
        StartCoroutine("GreenArrow");

        float energy = energyBar.rectTransform.sizeDelta.y;

        energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy + 40f, 0, energyHeight));

        blueLands++;
    }

	/// <summary>
	/// Adds 250 energy, but only once per two-second window, so repeated touches inside the window
	/// count once.
	/// </summary>
	public void EnergyBoost(){

        if (gameOver)
        {
            return;
        }

		if (fireBoosting == true) {
			return;
		}

        if (eBoosted == true)
        {
            return;
        }

        eBoosted = true;

        SpowerUpSound.PlayOneShot(powerUpSound, soundBar*0.75f);

        float energy = energyBar.rectTransform.sizeDelta.y;

        greenArrow.gameObject.SetActive(true);
        StartCoroutine("GreenArrow");

        energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy + 250f, 0, energyHeight));

        StartCoroutine("WaitEnergyBoost");
	}


    /// <summary>
    /// Clears the lock started by EnergyBoost.
    /// </summary>
    IEnumerator WaitEnergyBoost()
    {
        yield return new WaitForSeconds(2f);
        eBoosted = false;
    }


    /// <summary>
    /// Costs 250, or 225 with power, with the same two-second lock as EnergyBoost; it does not
    /// change the super-ball meter.
    /// </summary>
    public void EnergyDrop()
    {

        if (gameOver)
        {
            return;
        }

        if (fireBoosting == true)
        {
            return;
        }

        if (eDropped == true)
        {
            return;
        }

        eDropped = true;

        SpowerDownSound.PlayOneShot(powerDownSound, soundBar);

        float energy = energyBar.rectTransform.sizeDelta.y;

        redArrow.gameObject.SetActive(true);
        StartCoroutine("RedArrow");

        StartCoroutine("FlashRed");

        if (power == false)
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 250f, 0, energyHeight));
        }
        else
        {
            energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 225f, 0, energyHeight));
        }

        StartCoroutine("WaitEnergyDrop");
    }

    IEnumerator WaitEnergyDrop()
    {
        yield return new WaitForSeconds(2f);
        eDropped = false;
    }




    /// <summary>
    /// Each jump costs 7 energy, except with power. It does not lower the super-ball meter or count
    /// toward any stat.
    /// </summary>
    public void JumpDamage(){

        if (gameOver)
        {
            return;
        }

		if (fireBoosting == true) {
			return;
		}

		if (power == true) {
			return;
		}

      
		float energy = energyBar.rectTransform.sizeDelta.y;

        redArrow.gameObject.SetActive(true);
        StartCoroutine("RedArrow");

        energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy - 7f, 0, energyHeight));

    }
  


    /// <summary>
    /// The click sound plays even when pausing is refused; pausing is blocked after game over or
    /// once any pit has been counted.
    /// </summary>
    public void PauseGame(){

        SclickMusic.PlayOneShot(clickMusic, soundBar);

        if (gameOver == true) {
			return;
		}

		if (pits > 0) {
			return;
		}
        SourceMainMenuMusic.Pause();
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
		// FlashRed may be mid-wait, and with time stopped that wait would not finish, so the panel
		// is hidden here.
		flashPanel.SetActive (false);
        // A time scale of 0 freezes physics and scaled waits, which also holds the GameSpeed and
        // super-ball drain chains.
        Time.timeScale = 0f;
        fader.SetActive(true);
        pauseButton.gameObject.SetActive(false);
        fireBoostObject.gameObject.SetActive(false);
        fireBoostObjectMask.gameObject.SetActive(false);
        pausePanel.SetActive(true);
    }

    /// <summary>
    /// Time stays frozen here; ResumeAnim restores it once the resume animation has finished.
    /// </summary>
    public void ResumeGame()
    {
        SclickMusic.PlayOneShot(clickMusic, soundBar);
        SourceMainMenuMusic.Play();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        pausePanel.SetActive(false);

        resumePanel.SetActive(true);
        StartCoroutine("ResumeAnim");
    }

     /// <summary>
     /// A null yield still advances each frame while time is stopped, so this polls once per frame
     /// by restarting itself. When the panel's animator is no longer in the ResumeAnim state, the
     /// HUD comes back and time runs again.
     /// </summary>
     IEnumerator ResumeAnim()
    {
        yield return null;

        if (!(resumePanel.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Base.ResumeAnim")))
        {
            resumePanel.SetActive(false);
            fader.SetActive(false);
            pauseButton.gameObject.SetActive(true);
            fireBoostObject.gameObject.SetActive(true);
            fireBoostObjectMask.gameObject.SetActive(true);
            Time.timeScale = 1f;
            yield break;
        }
        else
        {
             StartCoroutine("ResumeAnim");
        }

        yield return null;
    }

    public void RestartGame(){

        SclickMusic.PlayOneShot(clickMusic, soundBar);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Time.timeScale carries over into the next scene, so it is reset before loading.
		Time.timeScale = 1f;
        loaderText.SetActive(true);
		Application.LoadLevel ("MainGame");
	}

    public void MainMenu()
    {
        SclickMusic.PlayOneShot(clickMusic, soundBar);

        Time.timeScale = 1f;
        loaderText.SetActive(true);
        Application.LoadLevel("MainMenu");
    }



    /// <summary>
    /// Camera shakes requested after the run ends are ignored.
    /// </summary>
    public void ShakeCamera(float amt, float len){

        if (gameOver)
        {
            return;
        }

        cameraShake.Shake(amt, len);
	}

	/// <summary>
	/// After one frame the panel shows. If the game is paused it is hidden again at once, since a
	/// scaled wait would not end until resume.
	/// </summary>
	IEnumerator FlashRed(){

        yield return null;

		flashPanel.SetActive (true);
        if (Time.timeScale != 0)
        {
            yield return new WaitForSeconds(0.2f);
        }
        flashPanel.SetActive (false);
	}

    public void CreateJumpSound()
    {
        SjumpSound.PlayOneShot(jumpSound, soundBar);
    }

    public void MissionSound()
    {
        SpowerUpSound.PlayOneShot(powerUpSound, soundBar * 0.75f);
    }

    public void SharingActivity()
    {
        try
        {
            // Only starting the coroutine is inside the try.
            StartCoroutine("SharingActivityProcess");
        }
        catch (UnityException)
        {

        }
    }

    IEnumerator SharingActivityProcess()
    {
        // Waiting for the end of the frame lets the screen redraw before its pixels are read.
        yield return new WaitForEndOfFrame();

        // Reads the whole screen into a mipmapped RGB24 texture, encodes it as PNG and frees the
        // texture before the file is written.
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        byte[] bytes = ss.EncodeToPNG();
        Destroy(ss);

        // The name includes the time down to milliseconds, so repeated shares write separate
        // files.
        string fileName = "MyScore_" + System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
        string path = System.IO.Path.Combine(Application.persistentDataPath, fileName);
        System.IO.File.WriteAllBytes(path, bytes);
        // Builds an Android ACTION_SEND intent through the Java bridge, so this path works only on
        // an Android player.
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "image/*");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Ball O Ball");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "My Score");

        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File", path);
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObject);

        bool fileExist = fileObject.Call<bool>("exists");
        Debug.Log("File exist : " + fileExist);

        // The image is attached only if the file is really on disk; otherwise just the subject and
        // text are shared.
        if (fileExist)
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // A chooser lets the user pick the sharing app, and Unity's current activity starts it.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", chooser);
    }

    /// <summary>
    /// With power on no ad is created, so interstitial stays null.
    /// </summary>
    IEnumerator RequestInterstitial()
    {
        if (power == true)
        {
            yield break;
        }

        yield return null;

        // The ad is loaded here early, so it may be ready when ShowInterstitial runs at the end of
        // the run.
        string adUnitId = "YOUR_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);

        // Create an empty ad request.
        AdRequest.Builder builder = new AdRequest.Builder();
        AdRequest request = builder.Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);

    }

    IEnumerator ShowInterstitial()
    {
        // This check also keeps the null interstitial untouched when power is on.
        if (power == true)
        {
            yield break;
        }

        // If loading has not finished yet, no ad is shown for this run.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }

        yield return null;
    }

    void OnDestroy()
    {
        // Each scene load makes a new ad, so the old one is released with the scene.
        if (this.interstitial != null)
            this.interstitial.Destroy();
    }

    /// <summary>
    /// Starts a fire boost. Most damage is ignored, the bar gains 250, the ball turns red, and the
    /// meter begins draining until CancelSuperBall ends the boost.
    /// </summary>
    public void SuperBallActivate()
    {

        if (gameOver)
        {
            return;
        }

        fireBoosting = true;
        holdBoost = true;


        fireball.SetActive(true);

        float energy = energyBar.rectTransform.sizeDelta.y;


        greenArrow.gameObject.SetActive(true);
        StartCoroutine("GreenArrow");

        energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(energy + 250f, 0, energyHeight));


        // Renderer.material gives this renderer its own material instance, so only the ball is
        // tinted.
        player.GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 0f, 0f));

        StartCoroutine("CancellingSuperBall");
    }

    /// <summary>
    /// Ends the boost and disables the button; boostButtonActive is cleared so later hits can lower
    /// the meter again.
    /// </summary>
    IEnumerator CancelSuperBall()
    {
        yield return null;

        fireBoosting = false;
        holdBoost = false;

        fireball.SetActive(false);

        fireBoostObject.GetComponent<Button>().interactable  = false;

        boostButtonActive = false;

        player.GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f));
    }



    /// <summary>
    /// Drains 0.02 of the meter every 0.25 s, so a full meter lasts 50 steps, about 12.5 s. While
    /// the button object is inactive it waits 1 s and checks again without draining.
    /// </summary>
    IEnumerator CancellingSuperBall()
    {
        if (!fireBoostObject.activeSelf)
        {
            yield return new WaitForSeconds(1f);
            StartCoroutine("CancellingSuperBall");
            yield break;
        }

        float fill = fireBoostObject.GetComponent<Image>().fillAmount;

        fill -= 0.02f;

        if(fill <= 0)
        {
            fill = 0;
        }
        fireBoostObject.GetComponent<Image>().fillAmount = fill;

        if(fill <= 0)
        {
            StartCoroutine("CancelSuperBall");
            yield break;
        }

        yield return new WaitForSeconds(0.25f);

        StartCoroutine("CancellingSuperBall");
        yield break;
    }

    /// <summary>
    /// Nothing changes while the button object is inactive. Reaching 1 clamps the meter and enables
    /// the button.
    /// </summary>
    void AddSuperBallAmount()
    {
        if (!fireBoostObject.activeSelf)
        {
            return;
        }

        float fill = fireBoostObject.GetComponent<Image>().fillAmount;

        fill += 0.04f;

        if (fill >= 1f)
        {
            fill = 1f;
            boostButtonActive = true;
            fireBoostObject.GetComponent<Button>().interactable = true;
        }
        fireBoostObject.GetComponent<Image>().fillAmount = fill;
    }

    /// <summary>
    /// Each hit removes 0.05, clamped at 0, but only before the meter has filled.
    /// </summary>
    void ReduceSuperBallAmount()
    {
        if (boostButtonActive)
        {
            return;
        }

        if (!fireBoostObject.activeSelf)
        {
            return;
        }

        float fill = fireBoostObject.GetComponent<Image>().fillAmount;

        fill -= 0.05f;

        if (fill <= 0)
        {
            fill = 0;
        }
        fireBoostObject.GetComponent<Image>().fillAmount = fill;
    }


    /// <summary>
    /// The reward grows with difficulty: 25 in easy, 50 in medium and 75 in hard. It goes into
    /// dashesPoints, not the main score.
    /// </summary>
    IEnumerator DashingPoints()
    {
        dashes++;
        int add = 25;

        if(mode == Mode.easy)
        {
            add = 25;
        }else if(mode == Mode.medium)
        {
            add = 50;
        }
        else
        {
            add = 75;
        }

        dashesPoints += add;


        // Turning the label off before turning it on again re-enables the object for each dash,
        // even while it is still showing.
        if(DashPoint.gameObject.activeSelf)
        {
            DashPoint.gameObject.SetActive(false);
        }

        DashPoint.text = "+" + add.ToString();
        DashPoint.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);

        if (DashPoint.gameObject.activeSelf)
        {
            DashPoint.gameObject.SetActive(false);
        }
        
    }




}
