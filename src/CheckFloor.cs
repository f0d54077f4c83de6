/*
 * Returns the local positions of this object and all its descendants, which the spawners compare
 * against to skip floor cells already taken.
 */
using UnityEngine;
using System.Collections.Generic;

public class CheckFloor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public List<Vector3> check()
    {
        
        List<Vector3> cubePositions = new List<Vector3>();
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();
        foreach(Transform subChild in children)
        {
            cubePositions.Add(subChild.localPosition);
        }
        return cubePositions;
    }
}
