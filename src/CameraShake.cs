using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shakes the camera on x and y for a set time, then snaps its local position back to zero, so the
/// camera is expected to rest at its parent's origin.
/// </summary>
public class CameraShake : MonoBehaviour
{


	public Camera mainCam;				// the main camera



	private float shakeAmount;			// the amount for the camera to shake



	void Awake()
	{
		if (mainCam == null)
		{
			// set the shaking object if not set
			mainCam = Camera.main;
		}

	}







	// a method to start the camera shaking
	public void Shake(float amt, float length)
	{
		shakeAmount = amt; // set the shake amount as given

		// Each call starts another repeating DoShake, so overlapping shakes stack until the first
		// StopShake cancels them all.
		InvokeRepeating("DoShake", 0, 0.01f); // start looping the DoShake method

		Invoke("StopShake", length); // invoke the Stop Shake after the correct amount of time
	}



	// the method that actually shakes the camera object
	void DoShake()
	{
		if (shakeAmount > 0) // if the shake amount is greater than 0
		{
			// Offsets add to the current position each tick, so the camera drifts randomly until
			// StopShake resets it.
			Vector3 xy = mainCam.transform.position; // store the camera's current position

			// generate 2 random numbers in the range of _ShakeAmount * 2 then minus _ShakeAmount, this will make it always - _ShakeAmount and + _ShakeAmount
			float shakeAmtX = UnityEngine.Random.value * shakeAmount * 2 - shakeAmount;
			float shakeAmtY = UnityEngine.Random.value * shakeAmount * 2 - shakeAmount;

			// set the x and y values for the camera rather than the z
			xy.x += shakeAmtX;
			xy.y += shakeAmtY;

			// set the new position
			mainCam.transform.position = xy;
		}
	}








	// activate to stop the camera shake
	void StopShake()
	{
		CancelInvoke("DoShake"); // stop looping the DoShake method

		mainCam.transform.localPosition = Vector3.zero; // set the camera's position to it's starting position
	}




}
