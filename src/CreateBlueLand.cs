/*
 * Places a random number of blue tiles on a three-column floor grid, one attempt per frame,
 * skipping any cell whose x and z match a position reported by checkFloor. The count comes from
 * the game mode and GameControl.power, both read once at start. Spawning stops for good when the
 * count is reached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateBlueLand : MonoBehaviour {

	// Use this for initialization

    public GameObject blueLand;
    GameControl.Mode mode;
    int targetCount;
    int created;
	public CheckFloor checkFloor;
    GameControl gameControl;
    bool power;

    private bool create = true;

    
	void Start () {
        gameControl = GameObject.FindObjectOfType<GameControl>();
        power = gameControl.power;
        // The coroutine runs up to its yield break inside this call, so targetCount is set before
        // the first Update.
        StartCoroutine("CheckGameMode");
    }
	
	// Update is called once per frame
	void Update () {
        if (create && targetCount != 0)
        {
            float xValue = 0f;
            float zValue = 0f;
            float yValue = 0.01f;

            // Cells: x is -3.34, 0 or 3.34; z is 0.67 times 0..7 with a random sign, so it ranges
            // from -4.69 to 4.69.
            int tempX = Random.Range(-1, 2);
            xValue = 3.34f * tempX;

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

            // Cells are compared by exact x and z only; a taken cell uses up this frame's attempt,
            // and another cell is tried next frame.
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
                GameObject clone = Instantiate(blueLand, newCoord, Quaternion.identity);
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
    /// Integer Random.Range excludes its upper bound. Easy gives 1..3 tiles, or 1..4 with power;
    /// medium gives 2..4, or 3..4; hard gives 3..5, or 4..6. Any other mode leaves targetCount at
    /// 0, so nothing spawns.
    /// </summary>
    IEnumerator CheckGameMode()
    {
        mode = GameControl.mode;
        if (mode == GameControl.Mode.easy)
        {
            if(power == false)
            {
                targetCount = Random.Range(1, 4);
            }
            else
            {
                targetCount = Random.Range(1, 5);
            }
            
        }
        else if (mode == GameControl.Mode.medium)
        {
            if (power == false)
            {
                targetCount = Random.Range(3 - 1, 6 - 1);
            }
            else
            {
                targetCount = Random.Range(3, 6 - 1);
            }
            
        }
        else if (mode == GameControl.Mode.hard)
        {
            if (power == false)
            {
                targetCount = Random.Range(3, 7 - 1);
            }
            else
            {
                targetCount = Random.Range(4, 7);
            }
            
        }
        yield break;
        
    }
}
