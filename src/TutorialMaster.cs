using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial scene's counterpart of GameControl: keeps the track going ahead of the ball, holds
/// the energy part's flags and applies the energy changes the tutorial teaches.
/// </summary>
public class TutorialMaster : MonoBehaviour {

	public Transform environment;
	public float envPoint;
	public float playerPoint;
	private Transform player;

	public RawImage energyBar;
	public GameObject energyTutor;
	public Prefs prefs;

	public bool blueLandtutor, redLandtutor;
	public bool blueLandtouch, redLandtouch;
	public bool doneEnergyTutor;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}

	void Update () {
		// One segment is added each time the ball passes playerPoint, as in GameControl.
		if (player.position.z > playerPoint) {
			playerPoint += 29.98f;
			envPoint += 29.98f;
			Instantiate (environment, new Vector3 (0, 0, envPoint), Quaternion.identity);
		}
	}

	public void JumpDamage () {
		ChangeEnergy (-7f);
	}

	public void RedLandDamage () {
		redLandtouch = true;
		ChangeEnergy (-50f);
	}

	public void BlueLandGain () {
		blueLandtouch = true;
		ChangeEnergy (40f);
	}

	void ChangeEnergy (float amount) {
		float energy = energyBar.rectTransform.sizeDelta.y;
		energyBar.rectTransform.sizeDelta = new Vector2 (23.5f, Mathf.Clamp (energy + amount, 0, 456.73f));
	}

	public void TriggerEnergyTutor () {
		energyTutor.SetActive (true);
		energyBar.gameObject.SetActive (true);
	}

	public void SetTutorialCompleted () {
		prefs.SetString ("Tutor", "Done");
	}
}
