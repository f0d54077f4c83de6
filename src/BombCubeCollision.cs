using UnityEngine;

public class BombCubeCollision : MonoBehaviour {

    public GameControl gameControl;
    bool collided = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter(Collision collider)
    {
        // collided limits damage and shake to one hit per bomb cube, since the cube itself is not
        // removed here.
        if(collider.gameObject.tag == "Player" && !collided)
        {
            collided = true;
            gameControl.BombDamage();
            gameControl.ShakeCamera(.1f, .1f);
        }
    }
}
