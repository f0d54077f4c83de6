/*
 * Runs one attack after a delay by turning on a glow object. After a second delay it spawns a
 * bullet parented here and aimed at the Player-tagged object. Two seconds later it hides the glow
 * and destroys the bullet. Hard mode shortens both delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FenceBulletControl : MonoBehaviour
{
    public GameObject _bullet;
    public GameObject glower;

    Transform player;


    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        StartCoroutine("MakeAnim");
    }

    IEnumerator SpawnBullet()
    {
        // In hard mode the bullet appears 0.85 s after start, otherwise after 1.5 s.
        if (GameControl.mode == GameControl.Mode.hard){
            yield return new WaitForSeconds(0.1f); 
        }
        else{
             yield return new WaitForSeconds(0.25f);
        }
        

        GameObject bullet = Instantiate(_bullet, transform.position, _bullet.transform.rotation);
        // Parenting makes the bullet move with this object until it is destroyed.
        bullet.transform.parent = this.transform;
        bullet.transform.LookAt(player.position);
         yield return new WaitForSeconds(2);
         glower.SetActive(false);
        Destroy(bullet); 

    }

    IEnumerator MakeAnim(){
        if (GameControl.mode == GameControl.Mode.hard){
            yield return new WaitForSeconds(0.75f);
        }
        else{
             yield return new WaitForSeconds(1.25f);
        }
            

        glower.SetActive(true);
        StartCoroutine("SpawnBullet");
    }

   
}
