/*
 * On its first Start in the process, initializes GrowHighway, GrowSync (debug and sandbox both on)
 * and SoomlaStore, then tells startControl whether super_power_id is owned.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;
using Grow;
using Grow.Highway;
using Grow.Sync;

public class SoomlaControl : MonoBehaviour {

public StartControl startControl;
/// <summary>
/// Static, so later instances skip initialization.
/// </summary>
static bool firstime=false;

// Use this for initialization
void Start () {
		if (firstime) {
			return;		
		}
		firstime = true;
					GrowHighway.Initialize ();

					bool debugMode = true;
					bool useSandbox = true;
		
					GrowSync.Initialize (debugMode, useSandbox);
		SoomlaStore.Initialize (new BallOBallStore ());
		int result=StoreInventory.GetItemBalance("super_power_id");
		// A balance above 0 marks the item as bought and exactly 0 as not bought; a negative
		// balance changes neither.
		if (result>0) {
			startControl.setAsBought ();						
		} else if(result==0) {
			startControl.setAsNotBought ();
		}
}
}
