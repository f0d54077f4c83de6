/*
 * Places enemy cubes on the same three-column floor grid as the tile spawners, one attempt per
 * frame, skipping cells that checkFloor reports as taken. Each placed cube is a small, gun or bomb
 * cube, chosen by odds that depend on the mode. The count limit is re-rolled every half second.
 * Once the number placed reaches the current limit, spawning stops for good, because create is
 * never set back to true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateECube : MonoBehaviour {

    // Use this for initialization
    public GameObject eCubeSmall;
    public GameObject eCubeBomb;
    public GameObject eCubeGun;
    int targetCount;
    int created;
    public CheckFloor checkFloor;

    private bool create = true;


    void Start () {
        StartCoroutine("CheckGameMode");
    }

    // Update is called once per frame
    void Update() {

        if (create && targetCount != 0)
        {
            float xValue = 0f;
            float zValue = 0f;
            // Raised to 0.6, where the land tiles use 0.01.
            float yValue = 0.6f;

            int tempX = Random.Range(-1, 2);
            xValue = (3.34f) * tempX;

            int tempZ = Random.Range(0, 8);
            int Lorr = Random.Range(0, 2);
            if (Lorr == 0)
            {
                zValue = 0.67f * tempZ * -1f;
            }
            else
            {
                zValue = 0.67f * tempZ;
            }

            Vector3 newCoord = new Vector3(xValue, yValue, zValue);

            List<Vector3> Coords = checkFloor.check();
            bool matchFound = false;

            foreach (Vector3 currentCoord in Coords)
            {
                if (currentCoord.x == newCoord.x && currentCoord.z == newCoord.z)
                {
                    matchFound = true;
                    break;
                }
            }

            if (matchFound == false)
            {
                // A roll of 0..199 picks the type. Easy: below 170 small (85%), 170..189 gun
                // (10%), the rest bomb (5%). Medium: 75% small, 17.5% gun, 7.5% bomb. Any other
                // mode: 60% small, 25% gun, 15% bomb.
                int random = Random.Range(0, 200);

                GameObject clone;

                if(GameControl.mode == GameControl.Mode.easy)
                {
                    if(random < 170)
                    {
                        clone = Instantiate(eCubeSmall, newCoord, Quaternion.identity);
                    }
                    else if (random >= 170 && random < 190)
                    {
                        clone = Instantiate(eCubeGun, newCoord, Quaternion.identity);
                    }
                    else
                    {
                        clone = Instantiate(eCubeBomb, newCoord, Quaternion.identity);
                    }
                }
                else if(GameControl.mode == GameControl.Mode.medium)
                {
                    if (random < 150)
                    {
                        clone = Instantiate(eCubeSmall, newCoord, Quaternion.identity);
                    }
                    else if (random >= 150 && random < 185)
                    {
                        clone = Instantiate(eCubeGun, newCoord, Quaternion.identity);
                    }
                    else
                    {
                        clone = Instantiate(eCubeBomb, newCoord, Quaternion.identity);
                    }
                }
                else
                {
                    if (random < 120)
                    {
                        clone = Instantiate(eCubeSmall, newCoord, Quaternion.identity);
                    }
                    else if (random >= 120 && random < 170)
                    {
                        clone = Instantiate(eCubeGun, newCoord, Quaternion.identity);
                    }
                    else
                    {
                        clone = Instantiate(eCubeBomb, newCoord, Quaternion.identity);
                    }
                }

                
                
                // Parents the cube to this spawner and then sets its local position, so the grid
                // coordinates are relative to this object.
                clone.transform.parent = gameObject.transform;
                clone.transform.localPosition = newCoord;
                created++;
            }

            if (created >= targetCount)
            {
                create = false;
            }
        }

    }

    /// <summary>
    /// Rolls the limit with an exclusive upper bound: easy 1..2, medium 1..3, hard 2..5. It then
    /// restarts itself after 0.5 seconds, and the first roll happens inside Start. A new roll can
    /// end spawning early, for example when created is 1 and the new limit is 1. Other modes keep
    /// the previous value.
    /// </summary>
    IEnumerator CheckGameMode()
    {
        if (GameControl.mode == GameControl.Mode.easy)
        {
            targetCount = Random.Range(1, 3);
        }
        else if (GameControl.mode == GameControl.Mode.medium)
        {
            targetCount = Random.Range(1, 4);
        }
        else if (GameControl.mode == GameControl.Mode.hard)
        {
            targetCount = Random.Range(2, 6);
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("CheckGameMode");
    }
}
