/*
 * Pauses the game through GameControl when Escape is pressed or the application is paused.
 */
using UnityEngine;

public class ExitMenu : MonoBehaviour
{
    public GameControl gameControl;

    void Update()
    {
       

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameControl.PauseGame();
        }
    }

     void OnApplicationPause( bool paused) {
         if(paused){
             gameControl.PauseGame();
         }
     }
}
