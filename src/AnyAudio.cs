/*
 * Starts the attached AudioSource at 95% of GameControl.musicBar's volume.
 */
using UnityEngine;

public class AnyAudio : MonoBehaviour {

	AudioSource _AS;

	// Use this for initialization
	void Start () {
		_AS = GetComponent<AudioSource>();
		_AS.volume = GameControl.musicBar * 0.95f;
		_AS.Play ();

	}
}
