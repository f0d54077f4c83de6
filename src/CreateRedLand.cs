/*
 * Places red tiles on the three-column floor grid, one attempt per frame, skipping cells whose x
 * and z match a position from checkFloor, until a count rolled once from the game mode is reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateRedLand : MonoBehaviour {

    // Use this for initialization

    public GameObject redLand;
    GameControl control;
    GameControl.Mode mode;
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
            float yValue = 0.01f;

            int tempX = Random.Range(-1, 2);
            xValue = (3.34f) * tempX;

            int tempZ = Random.Range(0, 8);
            int Lorr = Random.Range(0,2);
            if(Lorr == 0)
            {
                zValue = 0.67f * tempZ * -1;
            }
            else
            {
                zValue = 0.67f * tempZ;
            }
            
            Vector3 newCoord = new Vector3(xValue, yValue, zValue);

            // The list is fetched fresh on each attempt, so objects added under checkFloor since
            // the last frame are also avoided.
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
            
            if(matchFound == false)
            {
                GameObject clone = Instantiate(redLand, newCoord, Quaternion.identity);
                clone.transform.parent = gameObject.transform;
                clone.transform.localPosition = newCoord;
                created++;
            }

            // Checked on every attempt, whether or not a tile was placed this frame.
            if(created >= targetCount)
            {
                create = false;
            }
        }

    }

    /// <summary>
    /// Integer Random.Range excludes the upper bound: easy gives 0 or 1 tiles, medium 1..3, hard
    /// 2..5. A count of 0, or any other mode, means nothing is placed. Runs to completion during
    /// Start.
    /// </summary>
    IEnumerator CheckGameMode()
    {
        mode = GameControl.mode;
        if (mode == GameControl.Mode.easy)
        {
            targetCount = Random.Range(0, 2);

        }
        else if (mode == GameControl.Mode.medium)
        {
            targetCount = Random.Range(1, 4);
        }
        else if (mode == GameControl.Mode.hard)
        {
            targetCount = Random.Range(2, 6);
        }
        yield break;
    }
}
