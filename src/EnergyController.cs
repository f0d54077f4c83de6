/*
 * Shrinks an energy bar image's height every 0.2 seconds while time scale is 1 and fire boosting
 * is off. The height is clamped between zero and a maximum picked from GameControl.power.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;// Required when Using UI elements.

public class EnergyController : MonoBehaviour
{
    public RawImage energyBar; //set ref here       
    public GameControl gameControl;

    float initHeight;
    float energyReduction = 0.85f;

    void Start()
    {
        // With power on, the bar tops out at 550 and drains 0.35 per tick. Otherwise it tops out
        // at 456.73 and drains 0.85.
        if (gameControl.power == true){
            initHeight = 550f;
            energyReduction = 0.35f;
        }
            
        else{
            initHeight = 456.73f;
            energyReduction = 0.85f;
        }
            

        StartCoroutine("ReduceEnergy");
    }

    void Update()
    {

    }

    IEnumerator ReduceEnergy(){
        
        if (GameControl.gameOver){
            yield break;
        }
            

        float height = energyBar.rectTransform.sizeDelta.y;

        if(Time.timeScale == 1 && gameControl.fireBoosting == false){
            height = height - energyReduction;
        }
            

        energyBar.rectTransform.sizeDelta = new Vector2(23.5f, Mathf.Clamp(height, 0, initHeight));
        yield return new WaitForSeconds(0.2f);
        // Each pass starts a fresh run of itself, so the loop stops only once GameControl.gameOver
        // is set. At 0.85 per tick, the bar loses 4.25 units per second.
        StartCoroutine("ReduceEnergy");
    }
}
