using UnityEngine;

/// <summary>
/// provides touch screen controls
/// depends on scripts: Touch Shoot; Menu Buttons
/// </summary>
public class TouchJoy : MonoBehaviour
{
	#region Public

	/// <summary>
	/// left joystick knob
	/// </summary>
	public GUITexture JoyLeft;

	/// <summary>
	/// left joystick bg
	/// </summary>
	public GUITexture JoyBgLeft;

	/// <summary>
	/// right joystick knob
	/// </summary>
	public GUITexture JoyRight;

	/// <summary>
	/// right joystick bg
	/// </summary>
	public GUITexture JoyBgRight;

	/// <summary>
	/// shoot button ui texture
	/// </summary>
	public GUITexture shootButton;

	/// <summary>
	/// jump buttin ui texture
	/// </summary>
	public GUITexture jumpButton;

	/// <summary>
	/// menun button ui texture
	/// </summary>
	public GUITexture menuButton;

	/// <summary>
	/// radius of the joystick area
	/// </summary>
	public int radius;

	/// <summary>
	/// move speed while in the air
	/// </summary>
	public float AirMoveSpeed = 0.2f;

	/// <summary>
	/// move speed while on the ground
	/// </summary>
	public float GroundMoveSpeed = 0.5f;

	/// <summary>
	/// child script to shoot (as to not affect either players joystick setup)
	/// </summary>
	public TouchShoot touchShoot;

	/// <summary>
	/// child script to manage pause menu
	/// </summary>
	public MenuButtons menuButtons;

	/// <summary>
	/// scales some of the guitextures and positions incase some screens don't have the proper dpi set. 
	/// this is kind of hack, i should probability do this on a screen by screen basis, but this works for now
	/// </summary>
	public float GUIscaleFactor = 1;

	/// <summary>
	/// camera that is tilted when looking up and down
	/// </summary>
	public GameObject cam;

	/// <summary>
	/// Shared by every instance; this script only ever writes its z, always back to 0.
	/// </summary>
	[System.NonSerialized]
	public static Vector3 LOOK;

	#endregion

	#region Private
	
	/// <summary>
	/// Overwritten every Update with the ground or air speed, so this start value only matters
	/// before the first frame.
	/// </summary>
	private float moveSpeed = 0.5f;
	
	/// <summary>
	/// Divisor for look damping: with a steady drag offset d, lookDamp settles at d / (1.5 - 1) =
	/// 2d.
	/// </summary>
	private float lookSpeed = 1.5f;

	// active states
	private bool joyLeftActive;
	private bool joyRightActive;
	private int screenWHalf;
	private	int screenHHalf;

	/// <summary>
	/// Screen.dpi / 218 * GUIscaleFactor; at 326 dpi and factor 1 this is about 1.5, so 128 px
	/// buttons become about 192 px.
	/// </summary>
	private float GUIscale = 1;

	// used to tell if a screen button was pressed
	private int jLeft = 0;
	/// <summary>
	/// Set when any finger is on that half this frame and cleared at the end of Update; the release
	/// checks read them.
	/// </summary>
	private int jRight = 0;

	// left and right joystick offsets
	private Vector2 JoyLeftOffset;
	private Vector2 JoyRightOffset;

	// other stuff for the main player controller on file
	private Rigidbody rb;
	private Transform t;
	private GUILayer guiLayer;
	private bool onGround = true;

	private bool haltMove = true;
	private bool firstMove = true;
	
	private int cType=0;
	
	// used for rotating in the joy right area
	private bool isMoving = false;
	private bool isRotating = false;
	private Vector2 touchOrigin;
	private Vector2 touchOriginSet;
	private Vector2 touchOffset;
	private float touchTimeOffset;
	private Vector2 lookDamp;
	
	// for ray casting
	private Ray ray;
	
	// a quarter of the screen width
	private int screenLeft;
	
	private int fingerOffset = 50;
	
	#endregion

	
	#region MoveManagement

	#region Init

	/// <summary>
	/// gather the basic references and set the UI position and scaling
	/// </summary>
	public void Start()
	{
		// Keeps collisions from tipping the player over; yaw comes only from MoveRotation in
		// FixedUpdate.
		rigidbody.freezeRotation = true;
		
		// GUIscale will scale the ui positions
		// if dpi is set properly, the GUIscaleFactor wont automtically get set to one (it is set in the inspector)
		if(Screen.dpi > 0)
			GUIscale = Screen.dpi / 218 * GUIscaleFactor;
		else
			GUIscale = GUIscaleFactor; 

		// Integer halves; a touch exactly at x == screenWHalf belongs to neither stick.
		screenWHalf = Screen.width / 2;
		screenHHalf = Screen.height / 2;
		
		
		rb = rigidbody;
		// Button presses are found by hit testing the main camera's GUILayer, which must exist.
		guiLayer = (GUILayer)Camera.main.GetComponent(typeof(GUILayer));

		cType = PlayerPrefs.GetInt("controlType");
		cType = 0; // temporary
		
		// Sizes are set before positions because the jump button's x below reads its new width.
		Rect inset = jumpButton.pixelInset;
		inset.width = 128*GUIscale;
		inset.height = 128*GUIscale;
		jumpButton.pixelInset = inset;
		
		inset = shootButton.pixelInset;
		inset.width = 128*GUIscale;
		inset.height = 128*GUIscale;
		shootButton.pixelInset = inset;
		
		inset = menuButton.pixelInset;
		inset.width =  128 * GUIscale;
		inset.height = 128 * GUIscale;
		inset.x = -6;
		// Pins the menu button to the top-left corner at its scaled height.
		inset.y = Screen.height - inset.height;
		menuButton.pixelInset = inset;
		
		inset = JoyLeft.pixelInset;
		inset.width = 128*GUIscale;
		inset.height = 128*GUIscale;
		JoyLeft.pixelInset = inset;
		
		inset = JoyBgLeft.pixelInset;
		inset.width = 128*GUIscale;
		inset.height = 128*GUIscale;
		JoyBgLeft.pixelInset = inset;
		
		inset = JoyRight.pixelInset;
		inset.width = 128*GUIscale;
		inset.height = 128*GUIscale;
		JoyRight.pixelInset = inset;
		
		inset = JoyBgRight.pixelInset;
		inset.width = 128*GUIscale;
		inset.height = 128*GUIscale;
		JoyBgRight.pixelInset = inset;

		inset = jumpButton.pixelInset;
		// Right-aligned with a margin, e.g. width 1920 at scale 1.5 gives 1920 - 192 - 30 = 1698.
		inset.x = Screen.width - inset.width - 20*GUIscale;
		inset.y = 200*GUIscale;
		jumpButton.pixelInset = inset;

		inset = shootButton.pixelInset;
		inset.x = 20 * GUIscale;
		inset.y = 200*GUIscale;
		shootButton.pixelInset = inset;
		
		// Replaces the inspector value; at scale 1.5 the stick reaches 300 px.
		radius = (int)(200*GUIscale);
		
		screenLeft = (int)(Screen.width * 0.25f);

	}
		
	#endregion
	
	
	/// <summary>
	/// joysticks and buttons are managed here
	/// </summary>
	
	public void Update()
	{
		// so we can have better jumping mechanics for controls 
		// and won't be able to fly when we intentially switch to better air controls
		if(Physics.Raycast(transform.position, Vector3.down, .6f))
		{	
			// Grounded means something lies within 0.6 units below the pivot.
			onGround = true;
			moveSpeed = GroundMoveSpeed;
		}
		else	
		{	
			onGround = false;
			if(cType == 0)
				moveSpeed = AirMoveSpeed;
			else
				moveSpeed = AirMoveSpeed / 5;
		}
			
		// lets you check how many touches we are getting
		int count = Input.touchCount;
		
		// no touches if pause menu is open
		if (HardwareButtons.isMenu)
			count = 0;
		
		// for each finger on the touch scree
		for(int i =0; i<count; i++)
		{
			// get the finger
			Touch t = Input.GetTouch(i);

			// check for shoot buttons
			if(guiLayer.HitTest(t.position) != null)
			{
				// Buttons fire only on Began. The continue skips the stick code for this finger
				// alone, so later fingers still get this frame's updates.
				if(guiLayer.HitTest(t.position).name == "ButtonShoot" && t.phase == TouchPhase.Began)
				{
					touchShoot.Shoot();
					continue;
				}
				else if(guiLayer.HitTest(t.position).name == "ButtonJump" && t.phase == TouchPhase.Began)
				{
					Jump();
					continue;
				}
				else if(guiLayer.HitTest(t.position).name == "ButtonMenu" && t.phase == TouchPhase.Began)
				{
					menuButtons.PopMenu();
					continue;
				}
			}
			
			// used for left half of screen
			if(t.position.x < screenWHalf)
			{
				// Records that a finger is on this half for the release check after the loop.
				jLeft = 1;
				
				// set the origin of tap and point thumbs to that position
				if(t.phase == TouchPhase.Began)
				{
					// The stick appears under the finger, with background and knob centred on the
					// touch point.
					Rect bgInset = JoyBgLeft.pixelInset;
					bgInset.x = t.position.x - bgInset.width/2;
					bgInset.y = t.position.y - bgInset.height/2;
					JoyBgLeft.pixelInset = bgInset;
					
					Rect knobInset = JoyLeft.pixelInset;
					knobInset.x = t.position.x - knobInset.width/2;
					knobInset.y = t.position.y - knobInset.height/2;
					JoyLeft.pixelInset = knobInset;
					
					joyLeftActive = true;
				}
				// make the thumbs move with the movement
				// also clamp it in a circle
				else if (t.phase == TouchPhase.Moved && joyLeftActive)
				{
					// set offset to the offset change from start
					JoyLeftOffset.x = t.position.x - (JoyBgLeft.pixelInset.x + JoyBgLeft.pixelInset.width/2);
					JoyLeftOffset.y = t.position.y - (JoyBgLeft.pixelInset.y + JoyBgLeft.pixelInset.height/2);
					
					// clamp it inside a circle
					float a  = Mathf.Atan2(JoyLeftOffset.y, JoyLeftOffset.x);

					// Keeps the direction and cuts the length to radius: at radius 300, (400, 300)
					// becomes (240, 180).
					if(JoyLeftOffset.magnitude > radius)
					{
						JoyLeftOffset.x = (Mathf.Cos(a) * radius);
						JoyLeftOffset.y = (Mathf.Sin(a) * radius);
					}

					// move the joystick to the location
					Rect knobInset = JoyLeft.pixelInset;
					// x is written back before y is read, since each change goes through a copied
					// Rect.
					knobInset.x = JoyBgLeft.pixelInset.x + JoyBgLeft.pixelInset.width/2 +  JoyLeftOffset.x - knobInset.width/2;
					JoyLeft.pixelInset = knobInset;
					knobInset = JoyLeft.pixelInset;
					knobInset.y = JoyBgLeft.pixelInset.y + JoyBgLeft.pixelInset.height/2 + JoyLeftOffset.y - knobInset.height/2;
					JoyLeft.pixelInset = knobInset;
				}
				
				// move out of the screen so that the hitbox isnt an issue
				else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					Rect knobInset = JoyLeft.pixelInset;
					// Parked off screen so the hidden stick cannot catch hit tests.
					knobInset.x = -500;
					knobInset.y = -500;
					JoyLeft.pixelInset = knobInset;
					
					Rect bgInset = JoyBgLeft.pixelInset;
					bgInset.x = -500;
					bgInset.y = -500;
					JoyBgLeft.pixelInset = bgInset;
					
					// 0 the offset
					JoyLeftOffset.x = 0;
					JoyLeftOffset.y = 0;
					
					// deactivate joystick
					joyLeftActive = false;
					
				}	
			}
			
			// right half of screen is same as above basically, but also rotates player
			if(t.position.x > screenWHalf)
			{
				jRight = 1;
					if(t.phase == TouchPhase.Began)
					{
						Rect bgInset = JoyBgRight.pixelInset;
						bgInset.x = t.position.x - bgInset.width/2;
						bgInset.y = t.position.y - bgInset.height/2;
						JoyBgRight.pixelInset = bgInset;
						
						Rect knobInset = JoyRight.pixelInset;
						knobInset.x = t.position.x - knobInset.width/2;
						knobInset.y = t.position.y - knobInset.height/2;
						JoyRight.pixelInset = knobInset;
						
						joyRightActive = true;
						
						// TAP and drag 
						touchOrigin.x = t.position.x;
						touchOrigin.y = t.position.y;
						
						// set the time when we touched the screen
						touchTimeOffset = Time.time;
					}
					else if (t.phase == TouchPhase.Moved && joyRightActive)
					{
						// trying to do tap drag
						isRotating = true;
						// The origin resets below on each move, so touchOffset is the movement
						// since the last Moved event, not since Began.
						touchOffset.x = t.position.x - touchOrigin.x;
						
						// add y view line aiming here
						touchOffset.y = t.position.y - touchOrigin.y;
						
						// now that we have touch offset set origin again so it can detect finger distance
						touchOrigin.x = t.position.x;
						touchOrigin.y = t.position.y;
						
						
						// set offset to the offset change from start
						JoyRightOffset.x = t.position.x - (JoyBgRight.pixelInset.x + JoyBgRight.pixelInset.width/2);
						JoyRightOffset.y = t.position.y - (JoyBgRight.pixelInset.y + JoyBgRight.pixelInset.height/2);
						
						// clamp it inside a circle
						float a  = Mathf.Atan2(touchOffset.y, touchOffset.x);
						
						// Only touchOffset, which drives turning, is clamped; the knob follows
						// JoyRightOffset.
						if(touchOffset.magnitude > radius )
						{
							touchOffset.x = (Mathf.Cos(a) * radius);
							touchOffset.y = (Mathf.Sin(a) * radius);
						}
						
						// move the joystick to the location
						Rect knobInset = JoyRight.pixelInset;
						knobInset.x = JoyBgRight.pixelInset.x + JoyBgRight.pixelInset.width/2 +  JoyRightOffset.x - knobInset.width/2;
						JoyRight.pixelInset = knobInset;
						knobInset = JoyRight.pixelInset;
						knobInset.y = JoyBgRight.pixelInset.y + JoyBgRight.pixelInset.height/2 + JoyRightOffset.y - knobInset.height/2;
						JoyRight.pixelInset = knobInset;
					}
					else if (t.phase == TouchPhase.Stationary && joyRightActive)
					{
						// finger rests, so stop rotating
						touchOffset.x = 0;
						// A resting finger stops adding turn, and lookDamp then decays toward
						// zero.
						touchOffset.y = 0;
					}
					else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					{
						Rect knobInset = JoyRight.pixelInset;
						knobInset.x = -500;	
						knobInset.y = -500;
						JoyRight.pixelInset = knobInset;
						
						Rect bgInset = JoyBgRight.pixelInset;
						bgInset.x = -500;
						bgInset.y = -500;
						JoyBgRight.pixelInset = bgInset;
						
						// deactivate joystick
						joyRightActive = false;
						
						// stop looking
						touchOffset.x = 0;
						touchOffset.y = 0;
						LOOK.z = 0;
						
					}	
			}
		}
		
		// whoah if we had any issues with fingers, make them zero if they aren't touching. 
		if(!(jLeft == 1) && joyLeftActive)
		{
			// Releases a stick no finger touched this frame, e.g. while the pause menu forces
			// count to 0.
			Rect knobInset = JoyLeft.pixelInset;
			knobInset.x = -500;
			knobInset.y = -500;
			JoyLeft.pixelInset = knobInset;
			
			Rect bgInset = JoyBgLeft.pixelInset;
			bgInset.x = -500;
			bgInset.y = -500;
			JoyBgLeft.pixelInset = bgInset;
			
			// 0 the offset
			JoyLeftOffset.x = 0;
			JoyLeftOffset.y = 0;

		
			// deactivate joystick
			joyLeftActive = false;
		}
		
		if(!(jRight == 1) && joyRightActive)
		{
			Rect knobInset = JoyRight.pixelInset;
			knobInset.x = -500;	
			knobInset.y = -500;
			JoyRight.pixelInset = knobInset;
						
			Rect bgInset = JoyBgRight.pixelInset;
			bgInset.x = -500;
			bgInset.y = -500;
			JoyBgRight.pixelInset = bgInset;
						
			// deactivate joystick
			joyRightActive = false;
						
			// stop looking
			JoyRightOffset.x = 0;
			JoyRightOffset.y = 0;
			touchOffset.x = 0;
			touchOffset.y = 0;
			LOOK.z = 0;
		
		}
		
		// for the next update loop
		jLeft = 0;
		// Cleared so the next frame must see a finger again.
		jRight = 0;

	}
	
	
	
	
	/// <summary>
	/// Dividing offsets by GUIscale gives the same force on any screen: a full 200 unscaled units
	/// at ground speed 0.5 gives 100 forward or 25 sideways.
	/// </summary>
	public void FixedUpdate()
	{	
		// move rigt and forward depending on the left thumb offset
		// seems like more code than nessissary, but doing it like
		// a diamond was weird with the current setup
		
		// right and forward
		rb.AddRelativeForce(((JoyLeftOffset.y / GUIscale)  * (moveSpeed/1)) * Vector3.forward);
		rb.AddRelativeForce(((JoyLeftOffset.x / GUIscale) * (moveSpeed/4)) * Vector3.right);
		
		// left and back
		// If forward is off on different platforms, switch the < and > signs
		if(transform.InverseTransformDirection(rb.velocity).z > GroundMoveSpeed)
		{
			// With the stick forward and local forward speed above GroundMoveSpeed, this pushes
			// back with the raw offset; at GUIscale 1 that cancels the push above exactly.
			if(!(JoyLeftOffset.y / GUIscale <= 0)) 
				rb.AddRelativeForce(JoyLeftOffset.y * (moveSpeed/1) * -Vector3.forward);
		}
		
		if(transform.InverseTransformDirection(rb.velocity).x > GroundMoveSpeed)
		{
			if(!(JoyLeftOffset.x / GUIscale <= 0))
				rb.AddRelativeForce(JoyLeftOffset.x * (moveSpeed/4) * -Vector3.right);
		}
		
		
		// left and forward
		if(Mathf.Abs(transform.InverseTransformDirection(rb.velocity).z) > GroundMoveSpeed)
		{
			// The condition uses absolute speed, so the backward push is cut to a third at
			// GUIscale 1 whichever way the player moves.
			if(!(JoyLeftOffset.y / GUIscale >= 0))
			{
				print("more");
				rb.AddRelativeForce(JoyLeftOffset.y * (moveSpeed/1.5f) * -Vector3.forward);
			}
		}
		
		if(Mathf.Abs(transform.InverseTransformDirection(rb.velocity).x) > GroundMoveSpeed)
		{
			if(!(JoyLeftOffset.x / GUIscale >= 0))
				rb.AddRelativeForce(JoyLeftOffset.x * (moveSpeed/2.5f) * -Vector3.right);
		}


		// On the ground above speed 1, horizontal velocity is braked by 25 times itself, e.g. (2,
		// 0, 0) gives a force of (-50, 0, 0).
		if(rb.velocity.magnitude > 1)
		{
			if(!isMoving)
			{
				if(onGround)
					rb.AddForce(-rb.velocity.x*25, 0, -rb.velocity.z*25);
			}
		}

		if(isRotating)
		{
			// Yaw is lookDamp.x * 10 degrees per second; a steady drag of 3 px per step settles at
			// 60 deg/s.
			lookDamp.x = (lookDamp.x + touchOffset.x)/lookSpeed;	
			rb.MoveRotation(rb.rotation * Quaternion.Euler (Vector3.up * (lookDamp.x*10) * Time.deltaTime));
			
			// looking up and down
			lookDamp.y = (lookDamp.y - touchOffset.y)/lookSpeed;	
			// Dragging up gives a negative pitch step, so the view tilts up; the step is per
			// physics tick with no time scaling.
			cam.transform.Rotate(lookDamp.y/5, 0, 0, Space.Self);
			
			// dont let the camera rotate upside down
			if(cam.transform.eulerAngles.x  < 180)
				if(cam.transform.eulerAngles.x  > 60)
					cam.transform.eulerAngles = new Vector3(60, cam.transform.eulerAngles.y, cam.transform.eulerAngles.z);
				
			if(cam.transform.eulerAngles.x  > 180)
				if(cam.transform.eulerAngles.x  < 300)
					cam.transform.eulerAngles = new Vector3(300, cam.transform.eulerAngles.y, cam.transform.eulerAngles.z);
			
			// Clears any roll the pitch rotation left behind.
			cam.transform.eulerAngles = new Vector3(cam.transform.eulerAngles.x, cam.transform.eulerAngles.y, 0);
		}

	}

	// dude movin' on up
	public void Jump()
	{
		// Repeats Update's 0.6 ground test at press time, then replaces only the vertical
		// velocity.
		if(Physics.Raycast(transform.position, Vector3.down, .6f))
			rb.velocity = new Vector3(rb.velocity.x, 4 ,rb.velocity.z);
	}
	#endregion
	
		
	
}
