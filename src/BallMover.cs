/*
 * Drives the player ball on every physics step. On Android it reads tilt and touches, and
 * elsewhere it reads the input axes and the B key. It turns these into a sideways offset, a
 * forward boost level and a jump trigger, then moves the Rigidbody and applies jump and pull-down
 * forces. Jumps and boosts are reported to the shared GameControl, which also supplies tilt
 * sensitivity and the fire-boost state. isGrounded runs only on steps that start no jump; it ends
 * a jump and applies the effect of the tile under the ball, and a pit stops all further movement.
 */
using UnityEngine;
using System.Collections;

public class BallMover : MonoBehaviour {

    /// <summary>
    /// Length of the downward ray from the ball's centre; a surface within this distance counts as
    /// ground.
    /// </summary>
    private const float GROUND_DISTANCE = 0.4f;
    private Rigidbody rg;
    private bool jumping;
    /// <summary>
    /// Position at the last successful grounded check; the pull-down in FixedUpdate starts once the
    /// ball rises more than 3 units above its y.
    /// </summary>
    private Vector3 lastGroundedPos;
    /// <summary>
    /// Latches once the pull-down begins and stays true until isGrounded finds ground, so the extra
    /// downward push keeps acting for the rest of the fall.
    /// </summary>
    public bool bringingDown;
    public GameControl gameControl;
    private SphereCollider _collider;
    // The speed that the player will move the cube at.
    public float gameSpeed = 10f;
    public float moveSpeed = 6.0f;
    public float jumpSpeed = 5.0f;        

    public bool grounded = true;
    public float smoothing = 0.5f;
    public float forceDown = -60f;

    /// <summary>
    /// Set when the ball lands on a pit; after that FixedUpdate returns at once on every later
    /// step.
    /// </summary>
    bool pitted = false;
    bool touched = false;
    /// <summary>
    /// World position of the last tagged tile whose effect was applied, so standing on the same
    /// tile does not apply it again.
    /// </summary>
    Vector3 previousLanded = new Vector3(0f,0f,0f);

    /// <summary>
    /// Forward boost level: 0 none, 1 held boost, 2 while gameControl.fireBoosting. Forward speed
    /// is gameSpeed * 0.005 + booster * 5, so with gameSpeed 10 it is 0.05, 5.05 or 10.05 units per
    /// second.
    /// </summary>
    int booster = 0;


    void Start()
    {
        pitted = false;
        rg = GetComponent<Rigidbody>();        
        lastGroundedPos = transform.position;
        _collider = GetComponent<SphereCollider>();
    }

    // Used to move the ball

    void FixedUpdate()
    {

        if (pitted)
        {
            return;
        }

        if (GameControl.gameOver) {
            return;
        }
        float horizontalControl = 0f;
        float verticalControl = 0f;
        
        if (Application.platform == RuntimePlatform.Android)
        {
            bool jumpStopper = false;
            bool speedUp = false;
            
            // The device's x tilt, halved, gives the sideways control; the desktop path divides by
            // 3 instead.
            horizontalControl = Input.acceleration.x * GameControl.tiltSensitivity / 2;

            if(Input.touchCount > 0)
            {
               for(int i=0;i < Input.touchCount;i ++)
               {
                
                // Only touches in the lower half of the screen count, since touch y runs up from
                // the bottom; the right half jumps and the left half boosts.
                if(Input.GetTouch (i).position.y < Screen.height / 2){
                    // jumping and touched stop several touches in one step from starting more than
                    // one jump.
                    if (Input.GetTouch (i).position.x >= Screen.width / 2 && !jumping && !touched)
                    {
                        gameControl.JumpDamage();
                        touched = true;
                        // Any positive value only serves as the trigger for the upward force
                        // applied after movement.
                        verticalControl = 20f;
                        jumping = true;
                        gameControl.CreateJumpSound();
                        GameControl.jumps++;
                        jumpStopper = true;
                    }  
                }
                
                if(Input.GetTouch (i).position.y < Screen.height / 2){
                    if (Input.GetTouch (i).position.x < Screen.width / 2)
                    {
                        gameControl.holdBoost = true;
                        if(gameControl.fireBoosting)
                            booster = 2;
                        else
                            booster = 1;
                        speedUp = true;
                    }  
                }

               }            
            }

            // With no left-half touch, boost still stays at level 2 while fire boosting is active;
            // otherwise it switches off.
            if(!speedUp)
            {
                if(gameControl.fireBoosting)
                {
                    gameControl.holdBoost = true;
                    booster = 2;
                }
                else
                {
                    gameControl.holdBoost = false;
                    booster = 0;
                }
            }

            // On a step with no new jump, touched is cleared and the grounded check may end the
            // jump, so a finger held on the right half jumps again as soon as the ball lands.
            if(!jumpStopper)
            {
                verticalControl = 0f;
                touched = false;
                if(isGrounded())
                {
                    jumping = false;
                }
            }
        }
        else
        {
            horizontalControl = Input.GetAxis("Horizontal") * GameControl.tiltSensitivity / 3f;
            // Either direction of the vertical axis, up or down, counts as a jump press.
            verticalControl = Input.GetAxis("Vertical");   

            // Here comes the jump behaviour.     
            if (!jumping && verticalControl != 0f)
            {  
                // If already the player is not jumping and presses the jump button then the simple normal jump behaviour is processed.
                gameControl.JumpDamage();
                verticalControl = 20f;
                jumping = true;             
                gameControl.CreateJumpSound();
                GameControl.jumps++;
                
            }
            else
            {
                verticalControl = 0f;    
                if(isGrounded())
                {
                    jumping = false;
                }           
            }

            // Same boost rules as the left-half touch, with fire boosting forcing level 2 whether
            // or not the key is held.
            if (Input.GetKey(KeyCode.B))
            {
                if(gameControl.fireBoosting)
                {
                    gameControl.holdBoost = true;
                    booster = 2;
                }
                else
                {
                    gameControl.holdBoost = true;
                    booster = 1;
                }
            }
            else
            {
                if(gameControl.fireBoosting)
                {
                    gameControl.holdBoost = true;
                    booster = 2;
                }
                else
                {
                    gameControl.holdBoost = false;
                    booster = 0;
                }
            }

        }

        if(jumping)
        {
            // Example: if the ball was grounded at y 1, the pull-down starts once y passes 4. It
            // then removes 0.8 units per second of velocity every physics step until the ball is
            // grounded again.
            if(transform.position.y > lastGroundedPos.y + 3 || bringingDown)
            {
                rg.AddForce(new Vector3(0,-0.8f,0), ForceMode.VelocityChange);
                bringingDown = true;
            }
        }

        // Move the player ball using the rigid body wtihOUT jumping behaviour!!! This takes the gameSpeed and booster into account and moves the ball around.
        rg.MovePosition (transform.position + new Vector3 (horizontalControl * 5f, 0.0f, gameSpeed * 0.005f + booster * 5) * Time.deltaTime);
        // Apply the actual jump process if available.
        if (verticalControl > 0f)
        {            
            // Adds 18 units per second of upward velocity at once; with VelocityChange the mass
            // plays no part.
            rg.AddForce(new Vector3(0, 18f, 0), ForceMode.VelocityChange);            
        }

        // Damps all velocity by 5% every step, including jump and pull-down velocity; after 10
        // steps about 60% remains.
        rg.velocity = rg.velocity * 0.95f;
    }

    /// <summary>
    /// Casts a short ray straight down. On a hit it records the position and clears the pull-down
    /// latch. If the tile below is not at the last handled position, RedLand or BlueLand turns it
    /// white and reports damage or gain, and Pit traps the ball. Untagged surfaces leave
    /// previousLanded unchanged.
    /// </summary>
    bool isGrounded() {
                
        grounded = Physics.Raycast(transform.position, -Vector3.up, GROUND_DISTANCE);

        if (grounded) {
            lastGroundedPos = transform.position;
            bringingDown = false;

            RaycastHit landOn = new RaycastHit();

            // A second, unlimited cast returns the nearest hit, which the short cast has shown
            // lies within GROUND_DISTANCE, to learn which object is below.
            if(Physics.Raycast(transform.position, -Vector3.up, out landOn))
            {
                if (landOn.transform.position != previousLanded)
                {
                    if (landOn.transform.gameObject.tag == "RedLand")
                    {
                        landOn.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1));
                        gameControl.RedLandDamage();
                        previousLanded = landOn.transform.position;
                    }
                    else if (landOn.transform.gameObject.tag == "BlueLand")
                    {
                        landOn.transform.GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1));
                        gameControl.BlueLandGain();
                        previousLanded = landOn.transform.position;
                    }
                    else if (landOn.transform.gameObject.tag == "Pit")
                    {
                        pitted = true;
                        // Pulls the ball 70% of the way toward the pit's centre in x and z while
                        // keeping its height.
                        Vector3 newPosition = new Vector3(landOn.transform.position.x, transform.position.y, landOn.transform.position.z);
                        transform.position = Vector3.Lerp(transform.position, newPosition, 0.7f);
                        // Returning false leaves jumping set; pitted already blocks every later
                        // step.
                        grounded = false;
                        GameControl.pits++;
                        previousLanded = landOn.transform.position;
                        StartCoroutine("PitFall");
                        
                    }
                    
                }
            }
            
        }
        return grounded;
    }

    /// <summary>
    /// After 0.2 seconds, locks the ball's x and z so it can move only vertically, and makes its
    /// collider a trigger so it no longer collides with the floor.
    /// </summary>
    IEnumerator PitFall()
    {
        yield return new WaitForSeconds(0.2f);
        rg.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        _collider.isTrigger = true;
    }

}
