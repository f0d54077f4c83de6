using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hurts the player once when it touches a low cube, then swaps the cube for an explosion.
/// </summary>
public class CubeCollision : MonoBehaviour {


	private GameControl gameControl;

	public GameObject explosion;

	private bool collided;


	
	// Use this for initialization
	void Start () {
		gameControl = FindObjectOfType<GameControl> ();

	}
	
	// Update is called once per frame
	void Update () {
		
	}



	void OnCollisionEnter(Collision collider)
	{
		if (collider.gameObject.tag == "Player" && !collided)
		{
				// check if player is below the cube
				if (collider.transform.position.y < 1.5f)
				{
					// Set before damage so a second contact in the same frame cannot damage twice.
					collided = true;
					gameControl.CubeDamage ();
					gameControl.ShakeCamera (0.1f, 0.1f);
					Instantiate (explosion, transform.position, explosion.transform.rotation);
					Destroy (this.gameObject);
				}

		}
	}




}
