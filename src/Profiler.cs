/*
 * When enabled, shows the player's level, title and progress, with a level for every 60 XP of
 * MissionInit.myXP.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profiler : MonoBehaviour {

	public Text _profile;
	public Text _XP;
	public Text _level;



	void OnEnable(){
		int myXP=MissionInit.myXP;
		// 130 XP gives level 3, "Skilled", and shows "130/180".
		int level=(myXP/60)+1;
		string profile="Novice";
				
				if(level==1){
					profile="Novice";
				}else if(level==2){
					profile="Trained";
				}else if(level==3){
					profile="Skilled";
				}else if(level==4){
					profile="Game Expert";
				}else if(level==5){
					profile="Game Master";
				}else if(level==6){
					profile="Game Champion";
				}
		
		int checkXP = level * 60;
		// At level 6 (300–359 XP) the target shown is 300 instead of 360.
		if (checkXP == 360) {
			checkXP=300;		
		}
		
		_level.text=level.ToString();
		_profile.text=profile;
		_XP.text=myXP.ToString()+"/"+checkXP.ToString();
		
	}

}
