using UnityEngine;

public class TutorBallMover : MonoBehaviour {
	private const float GROUND_DISTANCE = 0.4f;
	public float gameSpeed = 10f; //speed which which ball is moving along z axis
	public float moveSpeed = 6f; // ball speed along x axis
	public float jumpSpeed = 5; //ball speed for jumping
	
	public bool grounded = true; //is ball on ground or not
	public float smoothing = 0.5f; //smoothness for turns
	
	private Rigidbody rg; //ball's rigidbody
	
	private bool jumping = false; //is ball jumping
	private bool touched = false; //is touch detected
	private Vector3 lastGroundedPos;//last saved position of ball

	public bool bringingDown;
	public float forceDown = -60f;

	private Vector3 previousLanded = new Vector3 (0, 0, 0);

	public TutorialMaster gameControl; //access to game controller


	private SphereCollider _collider; //!references to ball's collider
	
	void  Start (){
		rg = GetComponent<Rigidbody>();
		lastGroundedPos = transform.position;
		_collider = GetComponent<SphereCollider>();
	}
	
	
	/// <summary>
	/// Runs every physics step: reads input, moves the ball, applies jump and extra downward force,
	/// then damps velocity.
	/// </summary>
	void  FixedUpdate (){ //for manual gravity
		
		float h = 0.0f;
		float v = 0.0f;
		
		if ( Application.platform == RuntimePlatform.Android ){ //check if running on mobile device then
			h = Input.acceleration.x*2.0f; //read the acceleration data to control left-right movement
			if (jumping == false && touched == false){ // if not jumping then
				if (Input.touchCount > 0){ //check if any touch is detected
					// A jump starts only from a touch on the lower half of the screen while not
					// already jumping, and each one calls JumpDamage.
					if (Input.GetTouch(0).position.y < Screen.height/2){ //ball jumps on screen (only taps anywhere on the lower half of screen)
						gameControl.JumpDamage();
						touched = true; //prevent multiple touch detection
						v = 20f;
						jumping = true; // set jump to true
					} else {
						v = 0.0f;//else set to 0
						touched = false; //and set detection to false
						if (isGrounded()){ //check if on ground
							jumping = false; // then jumping is done
						}
					}
				} else {
					v = 0.0f;//else set to 0
					touched = false; //and set detection to false
					if (isGrounded()){ //check if on ground
						jumping = false; // then jumping is done
					}
				}
			} else {
					v = 0.0f;//else set to 0
					touched = Input.touchCount > 0; //a held touch stays detected until it is lifted
					if (isGrounded()){ //check if on ground
						jumping = false; // then jumping is done
					}
				}
			
			
		} else { //same as mobile device
			h = Input.GetAxis("Horizontal")*1.3f;
			v = Input.GetAxis("Vertical");
			// Any vertical input, up or down, starts a jump when not already jumping.
			if (jumping == false && v != 0){
				gameControl.JumpDamage();
				v = 20f;
				jumping = true;
			} else {
				v = 0.0f;
				
				if (isGrounded()){
					jumping = false;
				}
			}
		}
		
		
		//forcing ball down to ground when jumping using manual gravity
		
		if (jumping == true){
			// Once the ball is 3 units above its last grounded height, 0.8 is taken off its speed
			// each step; bringingDown keeps this going until isGrounded clears it.
			if (transform.position.y > lastGroundedPos.y + 3.0f || bringingDown){
				rg.AddForce(new Vector3(0, -0.8f,0), ForceMode.VelocityChange); //remove 0.8 from velocity
				bringingDown = true;
			}
		}
		
		// Forward movement per step is gameSpeed*0.005*deltaTime, e.g. 10*0.005*0.02 = 0.001 units
		// with a 0.02 s step.
		rg.MovePosition(transform.position + new Vector3(h*5,0,gameSpeed*0.005f)*Time.deltaTime); //move the ball
		if (v > 0){ // if jumping, then apply the jump force
			rg.AddForce(new Vector3(0, 18f,0), ForceMode.VelocityChange); //apply forces added to velocity
		}
		
		
		// All velocity decays by 5% each step; ignoring gravity, the 18 jump boost falls to about
		// 18*0.95^10 ≈ 10.8 after ten steps.
		rg.velocity = rg.velocity*0.95f; //dissipate force over time (0.95)
		
	}
	
	bool isGrounded () { //check if ball is on ground or not
		
		// Grounded means a surface within 0.4 below the ball's centre.
		grounded = Physics.Raycast(transform.position, -Vector3.up, GROUND_DISTANCE); //is there a surface under my feet (raycast of GROUND_DISTANCE beneath ball)
		if (grounded == true){ //if hitin ground
			lastGroundedPos = transform.position; //save last grounded position
			bringingDown = false;
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(transform.position, -Vector3.up, out hit)) { //cast a ray down from ball's current position

				// A zone scores only if its position differs from the last scored one, so staying
				// on one zone counts once.
				if (Physics.Raycast(transform.position, -Vector3.up, out hit) && hit.transform.position != previousLanded) { //cast a ray down from ball's current position
					if (hit.transform.gameObject.tag == "RedLand"){
						gameControl.RedLandDamage();
						previousLanded = hit.transform.position;
						

					}
					else if (hit.transform.gameObject.tag == "BlueLand"){
						gameControl.BlueLandGain();
						previousLanded = hit.transform.position;
						
					}
					
				}

			 }
			
		} 
		return grounded;
		
	}

	/// <summary>
	/// Clears the last-landed position so the same zone can score again.
	/// </summary>
	public void SetPrevLanded (){
		previousLanded = new Vector3 (0, 0, 0);
	}
}
