using UnityEngine;

[System.Serializable]
public class Player_FPS : MonoBehaviour {

	// player properties
	
	// movement speed when grounded
	public float groundSpeed;
	// multiplier applied to sideways movement from the movement joystick
	public float sideStepFactor;
	// movement speed when in air
	public float airSpeed;
	// force applied when jumping
	public float jumpSpeed;
	// touch/continuous touch rotation speed, applicable for rotationJoystick (rotation joystick)
	public float touchHorizontalRotationSpeed;
	// keyboard mouse rotation speed, applicable if keyboard&mouse input is used
	public float mouseHorizontalRotationSpeed;
	// physics engine's linear drag value when grounded
	public float onGroundDrag;
	// physics engine's linear drag value when in air
	public float inAirDrag;
	
	// keyboard & mouse input
	
	// if true, keyboard and mouse input is enabled
	public bool keyboardMouseEnabled;
	
	// touch/continuous touch input
	
	// touch/continuous touch based player movement controller (joystick)
	public Joystick movementJoystick;
	// touch/continuous touch based player rotation controller (joystick)
	public Joystick rotationJoystick;
	
	private bool  onGround;
	private bool  jump;
	
	private Rigidbody rb;
	private Transform t;
	private Rect validRect;
	
	public virtual void  Awake (){
		// destroy this object if we're running on an Android device
		if(Application.platform == RuntimePlatform.Android)
			Destroy(this);
		
		// Stops collisions from tipping the body, so rotation comes only from MoveRotation.
		rigidbody.freezeRotation = true; // unity's physic based movement and rotation
		rb = rigidbody;
		t = transform;
		
		// set our gameObject to player layer, so it won't interact with ourself
		gameObject.layer = 8;
		
		float ratio;
		// we're using ratio multiplication (1 for desktop, 2 for low w/h iOS devices)
		// because of aspect ratios and resolutions
		if(Screen.width == 960 || Screen.width == 640)
			ratio = 2f;
		else
			ratio = 1f;
		
		validRect = new Rect(0, 0, Screen.width, Screen.height - (194 * ratio));
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// rotate the player horizontally, if rotationJoystick exists
		if(rotationJoystick)
			rb.MoveRotation(rb.rotation * Quaternion.Euler(Vector3.up * rotationJoystick.GetAxis().x * touchHorizontalRotationSpeed * Time.deltaTime));
		// or use keyboard and mouse input, if it's enabled and touch is valid
		if(keyboardMouseEnabled && TouchIsValid())
				rb.MoveRotation(rb.rotation * Quaternion.Euler(Vector3.up * Input.GetAxis("Mouse X") * mouseHorizontalRotationSpeed * Time.deltaTime));
		
		// if KeyboardMouse is selected, do the jump
		if (Input.GetKeyDown ("space") && keyboardMouseEnabled == true)
		{
			// Only sets a flag while grounded; the force is applied in the next FixedUpdate.
			this.Jump(); 
		}
		
		
	}
	
	
	// Physics rigidbody movement should go here
	public virtual void  FixedUpdate (){
		// Joystick and keyboard can both add force in the same step.
		Vector3 inputV3 = new Vector3();
		
		// player movement based on movementJoystick
		if(movementJoystick)
		{
			inputV3 = movementJoystick.GetAxis();
			rb.AddRelativeForce(inputV3.y * Vector3.forward * (onGround ? groundSpeed : airSpeed));
			// sideStepFactor applies only to joystick input; keyboard sideways movement uses full
			// speed.
			rb.AddRelativeForce(inputV3.x * sideStepFactor * Vector3.right * (onGround ? groundSpeed : airSpeed));
		}
		// or player movement based on keyboard - applies for PC platform (keyboardMouseEnabled) and touch is valid here
		if(keyboardMouseEnabled && TouchIsValid())
		{
			inputV3 = new Vector3(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")); // retrieve input
			// Normalised only above length 1: (1,1) becomes (0.707, 0.707), while analog input
			// below 1 is kept as is.
			if(inputV3.sqrMagnitude > 1)
				inputV3.Normalize(); // normalize so moving diagonally doesn't make player faster than horizontal or sidewards movement
			rb.AddRelativeForce(inputV3.y * Vector3.forward * (onGround ? groundSpeed : airSpeed));
			rb.AddRelativeForce(inputV3.x * Vector3.right * (onGround ? groundSpeed : airSpeed));
		}
		
		if(jump)
		{
			// Applied once per jump. Clearing onGround makes further Jump calls do nothing until a
			// collision grounds the player again.
			rb.AddForce(t.up * jumpSpeed);
			
			onGround = false;
			jump = false;
			
			rb.drag = inAirDrag;
		}
	}
	
	// returns true if no mouse button is used, or if the touch is inside the valid area
	public virtual bool  TouchIsValid (){
		return !(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) || validRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
	}
	
	// use this for jump action button via code, if you have one
	public virtual void  Jump (){
		if(onGround)
			jump = true;
	}
	
	public virtual void  OnCollisionEnter ( Collision  collision  ){
		// Only the first contact is checked; surfaces under 40 degrees from up count as ground.
		if(Vector3.Angle(collision.contacts[0].normal, Vector3.up) < 40) // is surface grounded? (player shouldn't "step" on walls)
		{
			onGround = true;
			rb.drag = onGroundDrag; // change drag for better movement
		}
	}
	
	public virtual void  OnCollisionStay ( Collision  collision  ){
		if(Vector3.Angle(collision.contacts[0].normal, Vector3.up) < 40) // is surface grounded? (player shouldn't "step" on walls)
		{
			onGround = true;
			rb.drag = onGroundDrag; // change drag for better movement
		}
	}
	
	public virtual void  OnCollisionExit ( Collision  collision  ){
		// Any collision ending sets the air state, even leaving a wall while standing;
		// OnCollisionStay grounds the player again in the next physics step.
		onGround = false;
		rb.drag = inAirDrag;
	}
	
}
