/*
 * Moves a bullet along its own down axis at 10 units per second. On hitting the object named
 * Player it deals bullet damage, shakes the camera and is destroyed. On hitting anything not
 * tagged ECubeGun it is simply destroyed.
 */
using UnityEngine;

public class BulletMechanics : MonoBehaviour {

    GameControl gameControl;

	// Use this for initialization
	void Start () {
        gameControl = GameObject.FindObjectOfType<GameControl>();
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(-Vector3.up * Time.deltaTime * 10);
    }

    void OnCollisionEnter (Collision collision)
    {
        if(collision.gameObject.name == "Player")
        {
            gameControl.BulletDamage();
            gameControl.ShakeCamera(0.05f, 0.05f);
            Destroy(gameObject);
        }

        else if(collision.gameObject.tag != "ECubeGun")
        {
            Destroy(gameObject);
        }
    }
}
