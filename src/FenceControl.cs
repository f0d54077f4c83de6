/*
 * Enables the fences object at start when rand, from 0 to 10, is below 5, a 5 in 11 chance.
 */
using UnityEngine;

public class FenceControl : MonoBehaviour
{
    public GameObject fences;

    void Start()
    {
       int rand = Random.Range(0, 11);
       if(rand <  5)
            fences.SetActive(true);
    }
}
