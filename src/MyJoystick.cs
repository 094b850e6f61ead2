/*
 * Drives a GUITexture knob by touch inside a joystickArea-sized box in the bottom-left or, with
 * isRight, bottom-right corner of the screen. A left instance writes the static MOVEMENT and a
 * right one writes LOOK, so one of each can run side by side. Start derives the box bounds and a
 * centred rest position from the texture size and places the knob there. In each FixedUpdate a
 * held touch drags the knob within the box; otherwise CenterJoystick eases it back.
 */
using UnityEngine;

public class MyJoystick : MonoBehaviour 
{
		public static Vector3 MOVEMENT;
		public static Vector3 LOOK;
		public static string TXT;
		public bool isRight;
		public Vector2 joystickArea;
		
		Vector2 joystickAreaButtomLeft;
		Vector2 joystickAreaTopRight;
		
		
		
		private GUITexture gui;
		
		private Vector2 guiCenter;
		private Vector2 guiOriginalPos;
		
		private bool fingerDown;
		private bool fingerInArea;
		
		private Vector2 touchOffset;		
		
		private int currentFinger;
		private Vector2 touchPos;
		private int fingerID;
		
		
		public virtual void Start()
		{			
			gui = (GUITexture)GetComponent(typeof(GUITexture));	
			
			// The half-size comes from the texture's own inset, so a 128 by 128 inset gives 64.
			guiCenter.x = gui.pixelInset.width/2;
			guiCenter.y = gui.pixelInset.height/2;
			
			if(isRight)
			{			
				joystickAreaButtomLeft.x = Screen.width - joystickArea.x;
				joystickAreaButtomLeft.y = 0;		
				joystickAreaTopRight.x =  Screen.width ;
				joystickAreaTopRight.y = joystickArea.y;	
				
		

			}
			 else
			  {			
				joystickAreaButtomLeft.x =0;
				joystickAreaButtomLeft.y = 0;					
				joystickAreaTopRight.x = joystickArea.x ;
				joystickAreaTopRight.y = joystickArea.y;	
				
			  }
			
			// This centres the knob in the box. For example, with a screen width of 1000, an area
			// of 200 and a half-size of 64, the right box's rest x is 800 + 100 - 64 = 836 and y
			// is 100 - 64 = 36.
			guiOriginalPos.x =  joystickAreaButtomLeft.x+joystickArea.x/2 - guiCenter.x;
			guiOriginalPos.y =  joystickArea.y/2 - guiCenter.y;
			
			Rect inset = gui.pixelInset;
			inset.x =  guiOriginalPos.x;
			inset.y =  guiOriginalPos.y;
			gui.pixelInset = inset;
		}
			
		public virtual void FixedUpdate()
		{	
			if(Input.touchCount>0)//if finger is on screen
			{   fingerInArea=false;
				for (int i = 0; i < Input.touchCount; i++)
				{   
					Touch touch = Input.GetTouch(i);
					touchPos = touch.position;
					
					// Choosing a touch is looser than the box: any touch below joystickArea.y + 50
					// on this instance's half of the screen counts, and the last one wins. The
					// clamps below then pull its position into the box.
					if (touchPos.y < joystickArea.y+50)
					{	
					   if (isRight && touchPos.x > Screen.width /2)
					    {//if its in joystick area
							fingerInArea = true;
							currentFinger = i;
		    			}
						if(!isRight && touchPos.x < Screen.width /2)
						{
							fingerInArea = true;
							currentFinger = i;
						}
					
					}
					
				}
				
				if(fingerInArea)
				{
				
					Touch touch2 = Input.GetTouch(currentFinger);
					touchPos = touch2.position;
					
					if(touchPos.x > joystickAreaTopRight.x)
						touchPos.x = joystickAreaTopRight.x;
					
					if(touchPos.y > joystickAreaTopRight.y)
						touchPos.y = joystickAreaTopRight.y;
					
					if(touchPos.x < joystickAreaButtomLeft.x)
						touchPos.x = joystickAreaButtomLeft.x;
					
					if(touchPos.y < joystickAreaButtomLeft.y)
						touchPos.y = joystickAreaButtomLeft.y;
					
					if (!fingerDown)
					{//if finger is not down
						// The offset between the first contact and the knob centre makes the knob
						// move relative to where the finger landed instead of snapping to it.
						touchOffset.x = touchPos.x- guiOriginalPos.x  - guiCenter.x;
						touchOffset.y = touchPos.y - guiOriginalPos.y - guiCenter.y;
						fingerDown = true;
					}
					Rect inset = gui.pixelInset;
					inset.x = Mathf.Clamp(touchPos.x , joystickAreaButtomLeft.x, joystickAreaTopRight.x )- guiCenter.x - touchOffset.x;
					inset.y = Mathf.Clamp(touchPos.y, joystickAreaButtomLeft.y, joystickAreaTopRight.y ) - guiCenter.y - touchOffset.y;
					gui.pixelInset = inset;
					if(isRight)
					{LOOK.x = (gui.pixelInset.x - guiOriginalPos.x )/50;	
						LOOK.z = (gui.pixelInset.y - guiOriginalPos.y )/50;
						TXT = LOOK.z.ToString ();
					}
					else
					{
					    MOVEMENT.x = (gui.pixelInset.x - guiOriginalPos.x )/300;
						MOVEMENT.z = (gui.pixelInset.y - guiOriginalPos.y )/200;
					}
				}
				
				else CenterJoystick();
			}
			
			else
				CenterJoystick();
		}
			
		/// <summary>
		/// Each call divides the knob's distance from rest by 1.5. LOOK drops to zero at once,
		/// while MOVEMENT decays with the knob.
		/// </summary>
		public virtual void CenterJoystick()
		{		
		        Rect inset = gui.pixelInset;
		        inset.x = guiOriginalPos.x + (gui.pixelInset.x - guiOriginalPos.x)/1.5f;
                inset.y = guiOriginalPos.y + (gui.pixelInset.y - guiOriginalPos.y)/1.5f;
                gui.pixelInset = inset;
				
				if(isRight)
					{LOOK.x =0;	
						LOOK.z = 0;
						
					}
					else
					{
						// For a left box the rest x equals joystickArea.x / 2 - guiCenter.x, so
						// this is the knob's offset from rest.
						MOVEMENT.x = (gui.pixelInset.x + guiCenter.x -joystickArea.x/2)/300;
						MOVEMENT.z = (gui.pixelInset.y + guiCenter.y -joystickArea.y/2)/200;
					}
				// Clearing this makes the next touch capture a fresh grab offset.
				fingerDown = false;
		}
		
				
}
