using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps old track and pickups from piling up by removing each one a fixed time after it spawns.
/// </summary>
public class Destroyer : MonoBehaviour {

	// this class is for tracks and resources to destroy themselves after some time

	public float timeToDestroy = 30f; // the amount of seconds for the track to destroy after


	// Use this for initialization
	void Start () {
		StartCoroutine ("DestroyMe");
	}



	IEnumerator DestroyMe()
	{
		// wait for a while than destroy
		yield return new WaitForSeconds (timeToDestroy);
		// The whole object is removed, children included.
		Destroy (this.gameObject);
	}


}
