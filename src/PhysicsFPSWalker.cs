/*
 * Moves a rigidbody as a first-person walker. Collision enter and exit counts set the grounded
 * flag, Update latches Jump presses, and FixedUpdate reads that latch. FixedUpdate acts only in
 * the Windows editor, where it turns by mouse X, pushes relative to facing and jumps after a
 * cooldown.
 */
using System;
using UnityEngine;

[Serializable]
public class PhysicsFPSWalker : MonoBehaviour
{
	public float maxSpeed;
	public float force;
	public float jumpSpeed;
	int contactCount;
	bool grounded;
	
	int jumpLimit;
	bool jumpPressed;
	
	public PhysicsFPSWalker()
	{
		maxSpeed = 7.0f;
		force = 8.0f;
		jumpSpeed = 5.0f;
	}

	public virtual void Awake()
	{
		// Physics cannot tip the body over, so only transform.Rotate turns it.
		this.rigidbody.freezeRotation = true;
	}
	
	public virtual void OnCollisionEnter()
	{
		// The body stays grounded while at least one contact is open.
		this.contactCount++;
		if (this.contactCount > 0)
			this.grounded = true;
	}
	
	public virtual void OnCollisionExit()
	{
		this.contactCount--;
		if (this.contactCount < 1)
		{
			this.grounded = false;
			// The count is clamped at zero so an extra exit cannot leave it negative and delay
			// grounding.
			this.contactCount = 0;
		}
	}
	
	public virtual void Update()
	{
		// A button-down holds for one rendered frame, which may have no physics step; the press
		// is kept until the next one.
		if (UnityEngine.Input.GetButtonDown("Jump"))
			this.jumpPressed = true;
	}
	
	public virtual void FixedUpdate()
	{
		{
			if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				this.transform.Rotate(0, UnityEngine.Input.GetAxis("Mouse X") * 5, 0);
				bool jump = this.jumpPressed;
				// The latch is cleared on every step, so one press yields at most one jump
				// attempt.
				this.jumpPressed = false;
				float x = UnityEngine.Input.GetAxis("Horizontal");
				float z = UnityEngine.Input.GetAxis("Vertical");
				x *= this.force;
				z *= this.force;
				
				// Force is withheld at or above maxSpeed, but velocity itself is never clamped.
				if ((!(this.rigidbody.velocity.magnitude >= this.maxSpeed)) &&
					(this.grounded == true))
				{
					this.rigidbody.AddForce(
						this.transform.rotation * Vector3.forward * z);
					
					this.rigidbody.AddForce(
						this.transform.rotation * Vector3.right * x);
				}
				
				// jumpLimit counts fixed steps, and a jump needs 10 of them since the last one.
				if (this.jumpLimit < 10)
					this.jumpLimit++;
				
				if ((jump) && (this.grounded == true) && (this.jumpLimit >= 10))
				{
					Vector3 velocity = this.rigidbody.velocity;
					velocity.y = this.rigidbody.velocity.y + this.jumpSpeed;
					this.rigidbody.velocity = velocity;

					this.jumpLimit = 0;
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
