/*
 * On first collision with an object named Player, calls GameControl.EnergyBoost once and destroys
 * this object's parent.
 */
using UnityEngine;

public class EnergyBoost : MonoBehaviour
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
            // The flag blocks repeat calls from collisions that arrive before the deferred destroy
            // takes effect.
            if (!collided)
            {
                collided = true;
                gameControl.EnergyBoost();
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
