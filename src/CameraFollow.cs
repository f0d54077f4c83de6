using UnityEngine;

public class CameraFollow : MonoBehaviour {

	// Public variables
	public Transform target;

	// Private variables
	private Vector3 offset;
	private Vector3 newPos;
    public float cameraLockY = 56.79f;

	// Use this for initialization
	void Start () {
		offset = transform.position - target.position;
	}

	// Update is called once per frame
	void LateUpdate () {
		newPos = target.position + offset;
        // Only z follows the target. x is pinned to 0 and y to cameraLockY, so the offset's x and
        // y are never used.
        transform.position = new Vector3(0, cameraLockY, newPos.z);
	}
}
