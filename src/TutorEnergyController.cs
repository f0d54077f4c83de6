using UnityEngine;

using System.Collections;

using UnityEngine.UI;

 

public class TutorEnergyController : MonoBehaviour {

	public RawImage energyBar;

	float initHeight;
	float energyReduction = 0.85f;

	// Use this for initialization
	void Start () {
		initHeight = 456.73f;
		energyReduction = 0.85f;
		StartCoroutine ("ReduceEnergy");
	} 

	

	// Update is called once per frame
	void Update () {

	}
	

	/// <summary>
	/// Every 0.2 s the bar loses 0.85, about 4.25 per second, but only at time scale 1; height
	/// stays within 0 to 456.73.
	/// </summary>
	IEnumerator ReduceEnergy () {
		
		float height = energyBar.rectTransform.sizeDelta.y;
		
		if (Time.timeScale == 1) {
			height-=energyReduction;
		}
		
		energyBar.rectTransform.sizeDelta = new Vector2 (23.5f, Mathf.Clamp (height, 0f, initHeight)); //update the energy bar
		
		yield return new WaitForSeconds(0.2f);
		StartCoroutine ("ReduceEnergy");
	}
}
