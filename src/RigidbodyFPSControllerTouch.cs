using UnityEngine;
//RigidbodyFPSControllerTouch adds additional compatability with Joysticks
[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(CapsuleCollider))]

public class RigidbodyFPSControllerTouch : MonoBehaviour 
{
	public float speed = 10.0f;
	public float gravity = 10.0f;
	public float maxVelocityChange = 10.0f;
	public bool canJump = true;
	public float jumpHeight = 2.0f;
	
	private bool grounded = false;
	
	public virtual void Awake () 
	{
		// Freezing rotation keeps collisions from tipping the capsule. Built-in gravity is off
		// because FixedUpdate applies its own.
		rigidbody.freezeRotation = true;
		rigidbody.useGravity = false;
	}
	
	public virtual void FixedUpdate () 
	{
		Vector3 targetVelocity = MyJoystick.MOVEMENT;
		
		// Joystick input is local, so movement follows the body's facing.
		targetVelocity = transform.TransformDirection(targetVelocity);
		targetVelocity *= speed;
		
		// Apply a force that attempts to reach our target velocity
		Vector3 velocity = rigidbody.velocity;
		Vector3 velocityChange = (targetVelocity - velocity);
		velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
		velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
		// Vertical change is zeroed so steering never cancels falling or a jump.
		velocityChange.y = 0;
		rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
		
		// Jump
		if (canJump && Jump.JUMP == "Jump" && grounded) 
		{
			rigidbody.velocity = new Vector3(velocity.x, CalculateJumpVerticalSpeed(), velocity.z);
		}
		
		// We apply gravity manually for more tuning control
		rigidbody.AddForce(new Vector3 (0, -gravity * rigidbody.mass, 0));
		
		// Cleared every step; OnCollisionStay sets it again only while a downward ray reaching
		// 0.1 past the capsule's base hits.
		grounded = false;
	}
	
	public virtual void OnCollisionStay () 
	{
		// Ground Check
		RaycastHit hit;
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, ((CapsuleCollider)collider).height / 2 + 0.1f))
		{
			grounded = true;
		}
	}
	
	/// <summary>
	/// With jumpHeight 2 and gravity 10 this gives sqrt(40), about 6.32.
	/// </summary>
	public virtual float CalculateJumpVerticalSpeed ()
	{
		// From the jump height and gravity we deduce the upwards speed 
		// for the character to reach at the apex.
		return Mathf.Sqrt(2 * jumpHeight * gravity);
	}
}
