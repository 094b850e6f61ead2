/*
 * Drives an on-screen touch joystick drawn with a GUITexture. Awake moves the child textures to
 * the bottom-left corner, or to the right edge when the inset x exceeds 240. It then centres this
 * texture on them and records its rest corner and centre, and it caches every Joystick in the
 * scene. Each frame Update claims a touch that hits the texture and tells the other joysticks to
 * drop that touch index. It then moves the texture after the finger within radius, and snaps it
 * back when the touch ends or vanishes. GetAxis turns the offset from rest into a value scaled by
 * radius.
 */
using System;
using UnityEngine;

[Serializable]
public class Joystick : MonoBehaviour
{
	public float radius;
	public float deadZoneRadius;
	[NonSerialized]
	public static String TXT;

	GUITexture gui;
	Vector2 startingPosition;
	Vector2 startingScreenCenter;
	int touchIndex = -1;

	Joystick[] otherJoysticks;

	public virtual void Awake()
	{
		this.gui = (GUITexture)this.GetComponent("GUITexture");
		
		object components = this.GetComponentsInChildren(
			typeof(GUITexture));
		
		// Example for the right-hand branch: a 128-wide child on a 1024-wide screen gets x = 896
		// and y = 0. A 64-wide joystick texture is then placed at x = 896 + 64 - 32 = 928.
		if(this.gui.pixelInset.x > 240.0f)
		{
		
			System.Collections.IEnumerator enumerator =
				UnityScript.Lang.UnityRuntimeServices.GetEnumerator(components);
			while (enumerator.MoveNext())
			{
				GUITexture child = (GUITexture)enumerator.Current;
				
				Rect inset = child.pixelInset;
				inset.x = Screen.width - child.pixelInset.width;
				child.pixelInset = inset;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				
				inset = child.pixelInset;
				inset.y = 0;
				child.pixelInset = inset;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				
				inset = this.gui.pixelInset;
				inset.x = child.pixelInset.x + child.pixelInset.width / 2 - this.gui.pixelInset.width / 2;
				this.gui.pixelInset = inset;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				
				inset = this.gui.pixelInset;
				inset.y = child.pixelInset.y + child.pixelInset.height / 2 - this.gui.pixelInset.height / 2;
				this.gui.pixelInset = inset;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);

				Joystick.TXT = (this.gui.pixelInset.width / 2).ToString();
			}
		}
		else
		{
			System.Collections.IEnumerator enumerator =
				UnityScript.Lang.UnityRuntimeServices.GetEnumerator(components);
			while (enumerator.MoveNext())
			{
				GUITexture child = (GUITexture)enumerator.Current;
				
				Rect inset = child.pixelInset;
				inset.x = 0;
				child.pixelInset = inset;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				
				inset = child.pixelInset;
				inset.y = 0;
				child.pixelInset = inset;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				
				inset = this.gui.pixelInset;
				inset.x = child.pixelInset.x + child.pixelInset.width / 2 - this.gui.pixelInset.width / 2;
				this.gui.pixelInset = inset;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
				
				inset = this.gui.pixelInset;
				inset.y = child.pixelInset.y + child.pixelInset.height / 2 - this.gui.pixelInset.height / 2;
				this.gui.pixelInset = inset;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
			}
		}
		
		// The rest corner is what GetAxis measures against, and what every reset writes back.
		this.startingPosition = new Vector2(this.gui.pixelInset.x, this.gui.pixelInset.y);
		
		// The screen-space centre is the origin for touch offsets, because touches report
		// centre-relative positions while the inset stores the bottom-left corner.
		this.startingScreenCenter = new Vector2(
			this.gui.pixelInset.x + this.gui.pixelInset.width * 0.5f, this.gui.pixelInset.y + this.gui.pixelInset.height * 0.5f);
		
		// The array also holds this instance, which is why Update skips itself when notifying the
		// others.
		this.otherJoysticks = (Joystick[])UnityEngine.Object.FindObjectsOfType(
			typeof(Joystick));
	}
	
	public virtual void Update()
	{
		Touch touch = new Touch();
		
		int index;

		// A new touch is searched for only while none is tracked, so the first finger to hit the
		// texture keeps it.
		if (this.touchIndex == -1)
		{
			index = 0;
			for (; index < UnityEngine.Input.touchCount; index++)
			{
				touch = UnityEngine.Input.GetTouch(index);
				if (this.gui.HitTest(touch.position))
				{
					this.touchIndex = index;
					
					// Each other joystick that holds the same index releases it and recentres, so
					// one finger drives at most one stick.
					for (int i = 0; i < this.otherJoysticks.Length; i++)
					{
						if (this.otherJoysticks[i] != this)
							this.otherJoysticks[i].TouchTaken(this.touchIndex);
					}
					break;
				}
			}
		}

		Vector2 displacement = new Vector2();
		Rect inset;
		
		// An index at or beyond touchCount means fingers were lifted and the list shrank, so this
		// falls to the reset branch.
		if ((this.touchIndex != -1) && (this.touchIndex < UnityEngine.Input.touchCount))
		{
			touch = UnityEngine.Input.GetTouch(this.touchIndex);
			if (touch.phase == TouchPhase.Began)
				displacement = Vector2.ClampMagnitude(touch.position - startingScreenCenter, this.radius);
			
			if (touch.phase == TouchPhase.Moved)
			{
				Vector2 moved = touch.position - this.startingScreenCenter;
				// Example: with radius 50 and moved = (60, 80), the magnitude is 100, so the
				// offset is rescaled to (30, 40) along the same angle.
				if (moved.magnitude > this.radius)
				{
					float _angle = Mathf.Atan2(moved.y, moved.x);
					moved.x = Mathf.Cos(_angle) * this.radius;
					moved.y = Mathf.Sin(_angle) * this.radius;
				}
				
				inset = this.gui.pixelInset;
				// The clamped offset is added to the rest corner rather than the centre, which
				// keeps the texture's displacement equal to the finger's.
				inset.x = moved.x + this.startingPosition.x;
				this.gui.pixelInset = inset;
				
				inset = this.gui.pixelInset;
				inset.y = moved.y + this.startingPosition.y;
				this.gui.pixelInset = inset;
			}
			else if ((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
			{
				this.touchIndex = -1;
				
				inset = this.gui.pixelInset;
				inset.x = this.startingPosition.x;
				this.gui.pixelInset = inset;
				
				inset = this.gui.pixelInset;
				inset.y = this.startingPosition.y;
				this.gui.pixelInset = inset;
			}
		}
		else
		{
			this.touchIndex = -1;
			
			inset = this.gui.pixelInset;
			inset.x = this.startingPosition.x;
			this.gui.pixelInset = inset;
			
			inset = this.gui.pixelInset;
			inset.y = this.startingPosition.y;
			this.gui.pixelInset = inset;
		}
		
		// The displacement stays zero except on a Began frame, where it adds the clamped centre
		// offset on top of the current inset.
		inset = this.gui.pixelInset;
		inset.x = this.gui.pixelInset.x + displacement.x;
		this.gui.pixelInset = inset;
		
		inset = this.gui.pixelInset;
		inset.y = this.gui.pixelInset.y + displacement.y;
		this.gui.pixelInset = inset;
	}
	
	public virtual Vector3 GetAxis()
	{
		Vector3 offset = new Vector3(
			this.gui.pixelInset.x, this.gui.pixelInset.y, 0) - 
			(Vector3)this.startingPosition;
		
		// Example: with radius 50 and deadZoneRadius 10, an offset of (30, 40, 0) returns (0.6,
		// 0.8, 0). An offset of (3, 4, 0) has magnitude 5 and returns zero.
		return offset.magnitude >= this.deadZoneRadius ?
			offset / this.radius : Vector3.zero;
	}
	
	public virtual bool ContainsPosition(Vector2 touchPosition)
	{
		return this.gui.HitTest(touchPosition);
	}
	
	public virtual void TouchTaken(int takenTouchIndex)
	{
		// Nothing happens unless this stick was tracking that exact index. If it was, it lets go
		// and returns to rest.
		if (this.touchIndex == takenTouchIndex)
		{
			this.touchIndex = -1;
			
			Rect inset = this.gui.pixelInset;
			inset.x = this.startingPosition.x;
			this.gui.pixelInset = inset;
			
			inset = this.gui.pixelInset;
			inset.y = this.startingPosition.y;
			this.gui.pixelInset = inset;
		}
	}
	
	public virtual void Main()
	{
	}
}
