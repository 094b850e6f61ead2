using UnityEngine;

[System.Serializable]
public class Camera_FPS : MonoBehaviour {

	// camera rotation limit. x = looking up, y = looking down
	public Vector2 rotationLimit;
	// touch/continuous touch rotation speed, applicable for cameraJoystick (camera joystick)
	public float touchRotationSpeed;
	// keyboard mouse rotation speed, applicable if keyboard&mouse input is used
	public float mouseRotationSpeed;
	// if true, vertical axis camera rotation will be inverted, applicable for cameraJoystick or keyboard&mouse input (if they are enabled)
	public bool invertY;
	// headbob properties
	
	// indicates whether headbob is enabled or not
	public bool headBobEnabled;
	// maximum headbob distance. x = horizontal, y = vertical
	public Vector2 headBobDistance;
	// headbob movement speed
	public float headBobSpeed;
	
	// keyboard & mouse input
	
	// if true, keyboard and mouse input is enabled
	public bool keyboardMouseEnabled;
	
	// touch/continuous touch input
	
	// touch/continuous touch based camera rotation controller (joystick)
	public Joystick cameraJoystick;
	// movement joystick, used for headbobbing detection
	public Joystick movementJoystick;
	
	private Vector3 initialLocalPos;
	/// <summary>
	/// Pitch in degrees, accumulated every frame and clamped below, then rebuilt into the rotation;
	/// rotationLimit.y must not exceed rotationLimit.x or rot always ends at rotationLimit.x.
	/// </summary>
	private float rot;
	
	private Transform t;
	private Rect validRect;
	
	/// <summary>
	/// Destroy only takes effect at the end of the frame, so the rest of Awake still runs on
	/// Android.
	/// </summary>
	public virtual void  Awake (){
		// destroy this object if we're running on an Android device
		if(Application.platform == RuntimePlatform.Android)
			Destroy(this);
			
		t = transform;
		// initial local position is recorded for headbobbing
		initialLocalPos = t.localPosition;
		
		float ratio;
		// we're using ratio multiplication (1 for desktop, 2 for low w/h iOS devices)
		// because of aspect ratios and resolutions
		if(Screen.width == 960 || Screen.width == 640)
			ratio = 2f;
		else
			ratio = 1f;
		
		// GUI-style rect with its origin at the top, leaving out the bottom 194*ratio pixels; e.g.
		// 960x640 gives ratio 2 and a rect 640-388 = 252 high.
		validRect = new Rect(0, 0, Screen.width, Screen.height - (194 * ratio));
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// calculate camera rotation by cameraJoystick touch controller, if not null
		if(cameraJoystick)
		{
			Vector3 inputV3 = cameraJoystick.GetAxis();
			rot += inputV3.y * touchRotationSpeed * (invertY ? -1 : 1) * Time.deltaTime;
		}
		// or use keyboard and mouse input, if it's enabled and touch is valid
		if(keyboardMouseEnabled && TouchIsValid())
		{
			rot += Input.GetAxis("Mouse Y") * mouseRotationSpeed * (invertY ? -1 : 1) * Time.deltaTime;
		}
		
		// clamp the camera rotation inside defined limits
		if(rot < rotationLimit.y)
			rot = rotationLimit.y;
		if(rot > rotationLimit.x)
			rot = rotationLimit.x;
		
		
		// Set from rot every frame, so any other local rotation on this transform is overwritten
		// and only the x axis pitch remains.
		t.localRotation = Quaternion.AngleAxis(rot, Vector3.right);
		
		// camera headbobing calculations
		if(headBobEnabled)
		{
			float inputFactor = 0;
			// factor should remain 0, if we're not moving, 1 is max value and it depends on the joystick/keyboard input strength
			
			// movement joystick input
			if(movementJoystick)
			{
				Vector3 movementInputV3 = movementJoystick.GetAxis();
				// Sum of both axes capped at 1, e.g. (0.5, 0.7) gives 1.
				inputFactor = Mathf.Min(1, Mathf.Abs(movementInputV3.y) + Mathf.Abs(movementInputV3.x));
			}
			// keyboard input, gets prioritized if on-screen joysticks aren't used
			if(keyboardMouseEnabled && TouchIsValid())
			{
				Vector2 keyboardInputV2 = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
				// Only a non-zero keyboard input replaces the joystick factor, so an idle keyboard
				// does not cancel joystick bobbing.
				if(keyboardInputV2 != Vector2.zero)
					inputFactor = Mathf.Min(1, Mathf.Abs(keyboardInputV2.y) + Mathf.Abs(keyboardInputV2.x));
			}
			
			// headbobbing calculations for horizontal movement
			float targetXPos = initialLocalPos.x + (headBobDistance.x * Mathf.Sin(Time.time * headBobSpeed + 1.5707964f)); // ideal target after adding headbobbing to initial camera location
			// Blend between rest and full bob, e.g. inputFactor 0.5 puts the camera halfway to
			// targetXPos.
			float xPos = (initialLocalPos.x * (1 - inputFactor)) + (targetXPos * inputFactor); // new x pos for headbobbing. we need to use inputFactor to simulate smooth stopping and moving
			t.localPosition = new Vector3(xPos, t.localPosition.y, t.localPosition.z); // apply our headbobbing to the camera position
			
			// headbobbing calculations for vertical movement
			float targetYPos = initialLocalPos.y + (headBobDistance.y * Mathf.Sin(Time.time * 2 * headBobSpeed)); // we're getting the ideal target after adding headbobbing to initial camera location
			float yPos = (initialLocalPos.y * (1 - inputFactor)) + (targetYPos * inputFactor); // same as x, new y pos for headbobbing. we need to use inputFactor to simulate smooth stopping and moving
			t.localPosition = new Vector3(t.localPosition.x, yPos, t.localPosition.z); // apply our headbobbing to the camera position
		}
	}
	
	// returns true if no mouse button is used, or if the touch is inside the valid area
	public virtual bool  TouchIsValid (){
		// Input.mousePosition has its origin at the bottom left, so y is flipped to match
		// validRect.
		return !(Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) || validRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
	}
}
