using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pulses the bomb cube and blows it up once the player's front edge passes its back edge along z.
/// </summary>
public class ECubeBombAnim : MonoBehaviour
{

	private Vector3 originalScale; // the cube's original size
	private Transform player; // the player
	private float playerBoundsZ;
	private float cubeBoundsZ;
	private bool triggeredBlast;
	private GameControl gameControl; // reference to the GameControl
	public GameObject explosion; // the explosion particle system!
	void Start()
	{
		// setup the variables
		player = GameObject.FindGameObjectWithTag("Player").transform;
		gameControl = GameObject.FindObjectOfType<GameControl>();
		originalScale = this.transform.localScale;
		StartCoroutine("StartAnim"); // start the animation
		// Half-depths of both colliders turn the centre positions into an edge overlap test.
		playerBoundsZ = player.GetComponent<SphereCollider>().bounds.extents.z;
		cubeBoundsZ = GetComponent<BoxCollider>().bounds.extents.z;
	}



	void Update()
	{
		// make the cube blow up when at the player
		if (!triggeredBlast)
		{
			Vector3 playerpos = player.position;
			if ((playerpos.z + playerBoundsZ) > (this.transform.position.z-cubeBoundsZ))
			{
				BlastCube ();
				// Set after BlastCube as well, but the cube is destroyed there, so the check never
				// repeats.
				triggeredBlast = true;
			}
		}

	}


	IEnumerator StartAnim()
	{
		// make the cube bigger anim
		float scaleX = originalScale.x;
		// With t of 1 Lerp returns the end value, so the scale jumps straight to x plus 0.2 rather
		// than growing smoothly.
		this.transform.localScale = Vector3.Lerp(originalScale, new Vector3(scaleX+0.2f, originalScale.y, originalScale.z), 1f);
		yield return new WaitForSeconds (0.2f);
		// StartAnim and NextAnim start each other, giving a 0.2 second big then 0.9 second normal
		// pulse until the cube is destroyed.
		StartCoroutine ("NextAnim");
	}

	IEnumerator NextAnim()
	{
		// make the cube smaller anim
		this.transform.localScale = Vector3.Lerp(this.transform.localScale, originalScale, 1f);
		yield return new WaitForSeconds (0.9f);
		StartCoroutine ("StartAnim");
	}

	private void BlastCube()
	{
		// do distance check
		float dist = Vector3.Distance (transform.position, player.transform.position);
		// Explodes whether or not the player is hurt; damage needs the player within 3.36 units
		// and at a height of at most 1.75.
		if (dist < 3.36f)
		{
			// hit player, only if off the ground
			if (player.position.y <= 1.75f)
			{
				gameControl.BombDamage ();
				gameControl.ShakeCamera (0.15f, 0.15f);
			}
		}

		Instantiate (explosion, transform.position, explosion.transform.rotation);
		Destroy (this.gameObject);
	}




}
