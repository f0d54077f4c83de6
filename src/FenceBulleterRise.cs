/*
 * Polls every quarter second until this object is less than 50 units ahead of the player on z. It
 * then rolls once to enable the left bulleter, the right one, both or neither, with odds set by
 * GameControl.mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FenceBulleterRise : MonoBehaviour
{
    Transform player;
    public GameObject fenceBulleterLeft;
    public GameObject fenceBulleterRight;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        StartCoroutine("CheckPlayer");
    }

    IEnumerator CheckPlayer(){
        // Each pass starts a fresh coroutine rather than looping, and the chain ends once
        // activation happens.
        yield return null;
        // The difference is also below 50 once the player has passed this object, so a late check
        // still activates.
        if(transform.position.z - player.transform.position.z < 50f){
            ActivateBulleters();
            yield break;
        }

        yield return new WaitForSeconds(0.25f);
        StartCoroutine("CheckPlayer");

    }

    void ActivateBulleters(){
         // rand is an integer from 0 to 99, so each branch's width equals its percentage chance.
         int rand = Random.Range(0, 100);
        // Hard mode gives 50% none, 20% left, 20% right and 10% both.
        if (GameControl.mode == GameControl.Mode.hard){
            if(rand < 50){
                return;
            }
            else if (rand < 70 && rand >= 50){
                fenceBulleterLeft.SetActive(true);
            }
            else if (rand < 90 && rand >= 70){
                fenceBulleterRight.SetActive(true);
            }
            else{
                fenceBulleterLeft.SetActive(true);
                fenceBulleterRight.SetActive(true);
            }
        }
        else if (GameControl.mode == GameControl.Mode.medium){
             if(rand < 70){
                return;
            }
            else if (rand < 82 && rand >= 70){
                fenceBulleterLeft.SetActive(true);
            }
            else if (rand < 95 && rand >= 82){
                fenceBulleterRight.SetActive(true);
            }
            else{
                fenceBulleterLeft.SetActive(true);
                fenceBulleterRight.SetActive(true);
            }
        }
        else{
            if(rand < 85){
                return;
            }
            else if (rand < 91 && rand >= 85){
                fenceBulleterLeft.SetActive(true);
            }
            else if (rand < 98 && rand >= 91){
                fenceBulleterRight.SetActive(true);
            }
            else{
                fenceBulleterLeft.SetActive(true);
                fenceBulleterRight.SetActive(true);
            }
        }
       
    }
}
