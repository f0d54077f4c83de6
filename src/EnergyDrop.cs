/*
 * On first collision with an object named Player, calls GameControl.EnergyDrop and destroys the
 * parent object. The collided flag stops repeat calls before the deferred destroy lands.
 */
using UnityEngine;

public class EnergyDrop : MonoBehaviour
{
    GameControl gameControl;
    bool collided = false;

    void Start()
    {
        gameControl = FindObjectOfType<GameControl>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name == "Player")
        {
            if(!collided)
            {
                collided = true;
                gameControl.EnergyDrop();
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
