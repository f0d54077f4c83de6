/*
 * A missile that homes on the player until it is close in z, then keeps flying straight along its
 * last heading; its speed depends on the game mode and a hit deals fire-missile damage once.
 */
using UnityEngine;

public class BulletMechanicsFence : MonoBehaviour {

    GameControl gameControl;
    Transform player;
    bool aim = true;

    bool collided = false;
    // Use this for initialization
    void Start () {
        gameControl = GameObject.FindObjectOfType<GameControl>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }
	
	// Update is called once per frame
	void Update () {

        float moveSpeed = 10f;
        // Hard flies at 30, medium at 25 and any other mode at 20 units per second; the starting
        // 10 is always replaced.
        if(GameControl.mode == GameControl.Mode.hard)
        {
            moveSpeed = 30f;
        }
        else if (GameControl.mode == GameControl.Mode.medium)
        {
            moveSpeed = 25f;
        }
        else
        {
            moveSpeed = 20f;
        }
        if (aim == false)
        {
            // Translate works in local space, so the missile keeps the direction last set by
            // LookAt.
            transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        }
        else
        {
            transform.LookAt(player.position);
            transform.position = Vector3.MoveTowards(transform.position, player.position, moveSpeed * Time.deltaTime);
            // Homing ends once the missile is within 10 - speed/4 units of the player in z: 2.5 in
            // hard, 3.75 in medium, 5 otherwise.
            if (transform.position.z - player.position.z <= 10f - moveSpeed / 4)
            {
                aim = false;
            }
        }
    }

    void OnCollisionEnter (Collision collision)
    {
        if (collision.gameObject.name == "Player" && !collided)
        {
            collided = true;
            gameControl.FireMissileDamage();
            gameControl.ShakeCamera(0.05f, 0.05f);
            Destroy(gameObject);
            
        }
        
    }
}
