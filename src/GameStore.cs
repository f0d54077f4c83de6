using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

/// <summary>
/// Shows the buy button or the bought notice, and watches the store balance until the upgrade is
/// owned.
/// </summary>
public class GameStore : MonoBehaviour {

	public Button buyButton;
	public Text updateText;
	private bool power=false;

	public Prefs prefs;
	public StartControl startControl;

void OnEnable(){
		StartCoroutine ("Check");
	}

	/// <summary>
	/// This restarts itself every second for as long as the object is enabled, so a purchase
	/// recorded elsewhere shows up within a second.
	/// </summary>
	IEnumerator Check(){
			yield return null;//to update the values before check..
			string superPower=prefs.GetString("SuperPower","no");
		
		if(superPower=="PoonduGAAndU"){//if the game is marked as bought
			power=true;
			buyButton.gameObject.SetActive(false);
			updateText.gameObject.SetActive(true);
		}else{
			power=false;
			buyButton.gameObject.SetActive(true);
			updateText.gameObject.SetActive(false);
		}
		
		yield return new WaitForSeconds(1);//to periodically check if it is bought
		StartCoroutine("Check");
		}
		
		void Update(){
		if(power==true){
			return;
		}
				// Once the balance is positive, setAsBought runs a single time. After that the
				// power flag skips the check.
				int balance=StoreInventory.GetItemBalance("super_power_id");
				if(balance>0){
					power=true;
					startControl.setAsBought();				
				}
		}
}
