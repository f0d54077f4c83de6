/*
 * Places up to two pits on the three-column floor grid, one attempt per frame, skipping cells
 * where checkFloor reports an object with the same x and z. The number of pits is rolled once at
 * start from the game mode. A count of 0 is the most likely result in every mode and means Update
 * never spawns anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreatePits : MonoBehaviour {

    // Use this for initialization
    public GameObject pit;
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

            // x is one of -3.34, 0 or 3.34; z is 0.67 times 0..7 with a random sign.
            int tempX = Random.Range(-1, 2);
            xValue = (3.34f) * tempX;

            int tempZ = Random.Range(0, 8);
            int Lorr = Random.Range(0, 2);
            if (Lorr == 0)
            {
                zValue = 0.67f * tempZ * -1;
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

            // A taken cell spawns nothing, and the next frame tries a fresh cell until created
            // reaches targetCount.
            if (matchFound == false)
            {
                GameObject clone = Instantiate(pit, newCoord, Quaternion.identity);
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
    /// A roll of 0..99 sets the count. Easy: 85% none, 15% one. Medium: 70% none, 25% one, 5% two.
    /// Hard: 60% none, 35% one, 5% two. Other modes leave 0. The coroutine finishes inside Start,
    /// before the first Update.
    /// </summary>
    IEnumerator CheckGameMode()
    {
        mode = GameControl.mode;
        if (mode == GameControl.Mode.easy)
        {
            int random = Random.Range(0, 100);
            if(random < 85)
            {
                targetCount = 0;
            }
            else
            {
                targetCount = 1;
            }
        }
        else if (mode == GameControl.Mode.medium)
        {
            int random = Random.Range(0, 100);
            if (random < 70)
            {
                targetCount = 0;
            }
            else if (random >= 70 && random < 95)
            {
                targetCount = 1;
            }
            else
            {
                targetCount = 2;
            }
        }
        else if (mode == GameControl.Mode.hard)
        {
            int random = Random.Range(0, 100);
            if (random < 60)
            {
                targetCount = 0;
            }
            else if(random >= 60 && random < 95)
            {
                targetCount = 1;
            }
            else
            {
                targetCount = 2;
            }
        }
        yield break;
    }
}
