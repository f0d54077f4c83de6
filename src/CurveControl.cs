using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Bends the road by moving the "_QOffset" vector on every map material, one small step per tick.
/// </summary>
public class CurveControl : MonoBehaviour
{

	public Material[] materials; // all materials on the mapsection
	public GameControl gameControl; // reference to the GameControl class

	private bool doingX; // true if this is currently doing x movment
	private bool doingY; // true if this is currently doing y movment
	private float currentX; // the current x value
	private float currentY; // the current y value
	private float generateX; // the generated x value
	private float generateY; // the generated y value
	public float generateYinit; // the initial 'generate y value', works like a perimiter for the randomly generated number
	public float waitforChange = 0.1f; // the amount of seconds for this to wait before continuing, vital to let the map move before carrying on
	public float changeAmt = 0.1f; // the amount to change in the next section

	void Start()
	{
		// setup initial values
		doingX = false;
		doingY = false;


		// change the y offset of the road
		Vector4 initialOffset = new Vector4 (0, generateYinit, 0, 0);
		// Materials are shared assets, so this offset applies to everything using them, not just
		// this section.
		foreach (Material mat in materials)
		{
			// change all the materials on this map section
			mat.SetVector ("_QOffset", initialOffset);
		}

		// begin the curves
		StartCoroutine("StartCurving");
	}




	/// <summary>
	/// Every call ends by starting itself again, so the loop runs until gameOver, checked about
	/// every 5 seconds.
	/// </summary>
	IEnumerator StartCurving()
	{
		// start the curves for the next few seconds

		if (GameControl.gameOver)
		{
			yield break;
		}

		// Only one ChangeX chain may run at a time; while one is active this just retries later.
		if (doingX == true)
		{
			// wait for 5 seconds and try again
			yield return new WaitForSeconds (5);
			StartCoroutine ("StartCurving");
			yield break;
		}

		if (doingY == true)
		{
			// wait for 5 seconds and try again
			yield return new WaitForSeconds (5);
			StartCoroutine ("StartCurving");
			yield break;
		} else
		{
			// wait for 5 seconds before going on
			yield return new WaitForSeconds (5);
		}
		// work out if the track is gonna curve or not
		int probGenerate = UnityEngine.Random.Range (0, 11);
		// Range(0, 11) gives 0 to 10, so 0 to 5 straightens the road (6 in 11) and 6 to 10 curves
		// it.
		if (probGenerate <= 5)
		{
			generateX = 0;
			doingX = true;
			// Only the x offset is animated; generateY is kept but never applied.
			generateY = generateYinit; // make sure the y is the default by generating the initial y

			// get the current offset
			Vector4 curoffset = materials [0].GetVector ("_QOffset");
			currentX = curoffset.x;
			currentY = curoffset.y;

			StartCoroutine ("ChangeX");
			StartCoroutine ("StartCurving");
		}
		else
		{
			// the track is gonna curve

			Vector4 curoffset = materials [0].GetVector ("_QOffset");
			currentX = curoffset.x;
			currentY = curoffset.y;
			// generate between the curving values
			generateX = UnityEngine.Random.Range (-50f, 50f);
			// The int -50 makes this the float overload, so generateY lies between -50 and
			// generateYinit.
			generateY = UnityEngine.Random.Range (-50, generateYinit);

			StartCoroutine ("ChangeX");
			StartCoroutine ("StartCurving");
		}



	}




	/// <summary>
	/// Moves currentX by changeAmt toward generateX, writes it to the materials, and starts itself
	/// again until the target is reached; doingX is cleared on every stopping path.
	/// </summary>
	IEnumerator ChangeX()
	{
		// changing the map's x offset to make it look like it is curving

		doingX = true; // we are doing X curving
		if (GameControl.gameOver)
		{
			yield break;
		}

		// With changeAmt 0.1 and generateX -20, this takes about 200 ticks, roughly 20 seconds at
		// a 0.1 second wait.
		if (generateX < 0)
		{
			// the curve should go left, cos X - left, + right
			currentX -= changeAmt;
		}
		else if (generateX > 0)
		{
			// the curve should go right, cos X - left, + right
			currentX += changeAmt;
		}
		else
		{
			// currentX should = 0, so either stop or go back if not yet a 0
			if (generateX == currentX)
			{
				doingX = false;
				yield break; // already 0, we don't need to do anything
			}
			else
			{
				// not a 0 yet, we need to go back
				if (generateX > currentX)
				{
					// increase X till we reach 0
					currentX += changeAmt;
				}else
				{
					// decrease X till we reach 0
					currentX -= changeAmt;
				}
			}
		}

		// sets the offset material for the mapsection
		Vector4 offset = new Vector4(currentX, currentY, 0f, 0f); 
		foreach (Material mat in materials)
		{
			// change all the materials on this map section
			mat.SetVector ("_QOffset", offset);
		}

		// curve until curveX value is reached
		if (generateX < 0)
		{
			// curving left
			if (currentX <= generateX) // check if reached the correct generateX
			{
				doingX = false;
				yield break;
			} else
			{
				// not reached, so wait and try again
				yield return new WaitForSeconds (waitforChange);
				StartCoroutine ("ChangeX");
			}
		} else if (generateX > 0)
		{
			// curving right
			if (currentX >= generateX) // check if reached the correct generateX
			{
				doingX = false;
				yield break;
			} else
			{
				// not reached, so wait and try again
				yield return new WaitForSeconds (waitforChange);
				StartCoroutine ("ChangeX");
			}
		} else
		{
			// not curving
			if (currentX == generateX) // check if reached the correct generateX
			{
				doingX = false;
				yield break;
			} else
			{
				// not at 0, we need to go towards 0
				if (currentX < 0.5f && currentX > -0.5f) // check to see if we are extremely close to 0
				{
					Vector4 offset0 = new Vector4(0f, currentY, 0f, 0f); 
					foreach (Material mat in materials)
					{
						// change all the materials on this map section
						mat.SetVector ("_QOffset", offset0);
					}
					doingX = false;
					yield break;
				}
				// not at 0, so wait and try again
				yield return new WaitForSeconds (waitforChange);
				StartCoroutine ("ChangeX");

			}
		}

	}



}
