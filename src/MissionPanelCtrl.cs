/*
 * Shows each mission entry as passed, current or locked, based on MissionInit's six progress
 * counters. Each entry's GameObject name must parse as an integer. The remainder mod 6 picks the
 * counter (0→objSetA through 5→objSetF), and the quotient plus 1 is the entry's position within
 * that set. The coroutine waits one frame before its first read, then updates one entry per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionPanelCtrl : MonoBehaviour {
	
	/// <summary>
	/// Every element's name must be a plain integer, or int.Parse throws and the coroutine stops at
	/// that entry.
	/// </summary>
	public GameObject[] Sets;
	
	void OnEnable(){
		
		StartCoroutine ("SetMissions");
		
	}
	
	IEnumerator SetMissions(){
		// Defers the first read of MissionInit's statics by one frame after enabling.
		yield return null;
		foreach(GameObject set in Sets){
			string _name=set.name;
			int objNum=int.Parse(_name);
			
			// For example, the name "13" gives a quotient of 2 and a remainder of 1, so it is the
			// third mission of set B.
			int objQuot=objNum/6;
			int objRem=objNum%6;
			
			
			if(objRem==0){
				// A position below the counter is passed: Panel is shown with Passed. A position
				// equal to it is the current mission: Panel is shown with NotCompleted. Anything
				// higher shows only Text and hides Panel. With objSetB = 3, entry "13" is current
				// and entry "7" (position 2) is passed.
				if(objQuot+1<MissionInit.objSetA){//already done
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(false);
					set.transform.Find("Panel/Passed").gameObject.SetActive(true);
				}else if(objQuot+1==MissionInit.objSetA){//currrent mission
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(true);
					set.transform.Find("Panel/Passed").gameObject.SetActive(false);
				}else{
					set.transform.Find("Text").gameObject.SetActive(true);
					set.transform.Find("Panel").gameObject.SetActive(false);
				}
			}else if(objRem==1){
				if(objQuot+1<MissionInit.objSetB){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(false);
					set.transform.Find("Panel/Passed").gameObject.SetActive(true);
				}else if(objQuot+1==MissionInit.objSetB){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(true);
					set.transform.Find("Panel/Passed").gameObject.SetActive(false);
				}else{
					set.transform.Find("Text").gameObject.SetActive(true);
					set.transform.Find("Panel").gameObject.SetActive(false);
				}
			}else if(objRem==2){
				if(objQuot+1<MissionInit.objSetC){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(false);
					set.transform.Find("Panel/Passed").gameObject.SetActive(true);
				}else if(objQuot+1==MissionInit.objSetC){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(true);
					set.transform.Find("Panel/Passed").gameObject.SetActive(false);
				}else{
					set.transform.Find("Text").gameObject.SetActive(true);
					set.transform.Find("Panel").gameObject.SetActive(false);
				}
			}else if(objRem==3){
				if(objQuot+1<MissionInit.objSetD){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(false);
					set.transform.Find("Panel/Passed").gameObject.SetActive(true);
				}else if(objQuot+1==MissionInit.objSetD){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(true);
					set.transform.Find("Panel/Passed").gameObject.SetActive(false);
				}else{
					set.transform.Find("Text").gameObject.SetActive(true);
					set.transform.Find("Panel").gameObject.SetActive(false);
				}
			}else if(objRem==4){
				if(objQuot+1<MissionInit.objSetE){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(false);
					set.transform.Find("Panel/Passed").gameObject.SetActive(true);
				}else if(objQuot+1==MissionInit.objSetE){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(true);
					set.transform.Find("Panel/Passed").gameObject.SetActive(false);
				}else{
					set.transform.Find("Text").gameObject.SetActive(true);
					set.transform.Find("Panel").gameObject.SetActive(false);
				}
			}else if(objRem==5){
				if(objQuot+1<MissionInit.objSetF){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(false);
					set.transform.Find("Panel/Passed").gameObject.SetActive(true);
				}else if(objQuot+1==MissionInit.objSetF){
					set.transform.Find("Text").gameObject.SetActive(false);
					set.transform.Find("Panel").gameObject.SetActive(true);
					set.transform.Find("Panel/NotCompleted").gameObject.SetActive(true);
					set.transform.Find("Panel/Passed").gameObject.SetActive(false);
				}else{
					set.transform.Find("Text").gameObject.SetActive(true);
					set.transform.Find("Panel").gameObject.SetActive(false);
				}
			}
			
			// One entry per frame spreads the Find calls over several frames.
			yield return null;
		}
	}
}
