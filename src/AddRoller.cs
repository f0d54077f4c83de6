/*
 * Spawns rollers 200 units ahead of the player at a random x between -25 and 25, while this object
 * lies over 200 units ahead.
 */
using UnityEngine;

public class AddRoller : MonoBehaviour {

	private Vector3 envPos;
	private float lastInstantiatedTime;
	private float lastZPos;
	public Transform roller;
	private Transform player;

	void Start () {
		this.player = GameObject.FindGameObjectWithTag("Player").transform;
		this.envPos = transform.position;
		this.lastZPos = envPos.z;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > lastInstantiatedTime) {
			if (transform.position.z-player.transform.position.z > 200) {
				float x = Random.Range (-25.0f, 25.0f);
				float z = player.transform.position.z;
				lastZPos = lastZPos-100;

				Vector3 pos = new Vector3 (x, 29.0f, z+200);
				Instantiate (roller, pos, Quaternion.identity);
				// Spawns are spaced at least two seconds apart, and the first can happen at once.
				lastInstantiatedTime = Time.time + 2;
			}
		}
	}
}
