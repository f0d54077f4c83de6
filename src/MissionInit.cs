/*
 * Loads six mission-set progress counters from Prefs into statics that other panels read. Each one
 * starts at 1 and is saved as 1 the first time. One frame later it sets myXP to 10 XP for every
 * step past 1 in each set: for example, objSetA = 3 with the other five at 1 gives (3-1)*10 = 20
 * XP.
 */
using UnityEngine;
using System.Collections;

public class MissionInit : MonoBehaviour {
public Prefs prefs;

	public static int objSetA=1;//level 1 -10
	public static int objSetB=1;//level 11 -20
	public static int objSetC=1;//level 21 -30
	public static int objSetD=1;//level 31 -40
	public static int objSetE=1;//level 41 -50
	public static int objSetF=1;//level 51 -60
	
	/// <summary>
	/// Reset on every enable and rebuilt by CheckXP; FBPanelMaster and Profiler read it.
	/// </summary>
	public static int myXP=0;

	void OnEnable(){
		myXP = 0;

		// -1 means the key was never saved; it is replaced by 1 and written back.
		objSetA=prefs.GetInt("ObjSetA",-1);//objSetA starts from 1
		if(objSetA==-1){
			objSetA=1;//objSetA starts from 1
			prefs.setInt("ObjSetA",1);
		}

		objSetB=prefs.GetInt("ObjSetB",-1);
		if(objSetB==-1){
			objSetB=1;
			prefs.setInt("ObjSetB",1);
		}
		
		objSetC=prefs.GetInt("ObjSetC",-1);
		if(objSetC==-1){
			objSetC=1;
			prefs.setInt("ObjSetC",1);
		}

		objSetD=prefs.GetInt("ObjSetD",-1);
		if(objSetD==-1){
			objSetD=1;
			prefs.setInt("ObjSetD",1);
		}

		objSetE=prefs.GetInt("ObjSetE",-1);
		if(objSetE==-1){
			objSetE=1;
			prefs.setInt("ObjSetE",1);
		}

		objSetF=prefs.GetInt("ObjSetF",-1);
		if(objSetF==-1){
			objSetF=1;
			prefs.setInt("ObjSetF",1);
		}

		StartCoroutine ("CheckXP");
	}

	IEnumerator CheckXP(){
				// Waits one frame before summing, so code reading myXP in that same frame still
				// sees 0.
				yield return null;
		int[] objSets=new[]{objSetA, objSetB, objSetC, objSetD, objSetE, objSetF};
		foreach(int set in objSets){
			myXP+=(set-1)*10;
		}
	}
	
}
