/*
 * Moves a GUITexture knob with a touch in the 200 by 200 pixel bottom-left corner and publishes
 * its offset from rest as the static MOVEMENT. Start fixes the area and the rest position. Each
 * FixedUpdate either drags the knob with the held touch or, with none held, eases it back toward
 * rest, updating MOVEMENT either way.
 */
using UnityEngine;

public class MoveJoystick : MonoBehaviour 
{
	public static Vector3 MOVEMENT;
	private GUITexture gui;
	
	private Vector2 guiCenter;
	private Vector2 guiOriginalPos;
	private Vector2 joystickArea;
	
	private bool fingerDown;
	private bool fingerInArea;
	
	private Vector2 touchOffset;
	
	private int currentFinger;
	private Vector2 touchPos;
	public static string TXT;
	
	public virtual void Start()
	{                
	    joystickArea.x = 200;
        joystickArea.y = 200;	
		gui = (GUITexture)GetComponent(typeof(GUITexture));	
		guiCenter.x = 64;
		guiCenter.y = 64;
		
		// The rest corner is 100 - 64 = 36, so a knob with a 64 pixel half-size is centred at
		// (100, 100), the middle of the area.
		guiOriginalPos .x = 100 - guiCenter.x;
		guiOriginalPos.y = 100 - guiCenter.y; 
	}
	
	public virtual void FixedUpdate()
	{	if(Input.touchCount>0)//if finger is on screen
		{
			 for (int i = 0; i < Input.touchCount; i++)
			{		
				Touch touch = Input.GetTouch(i);
				touchPos = touch.position;
				// A later qualifying touch overwrites an earlier one, so the highest index wins.
				// fingerInArea is not cleared here; only the release test below clears it.
				if (touchPos.x < joystickArea.x && touchPos.y < joystickArea.y)
				{//if its in joystick area
					currentFinger = i;
					TXT = i.ToString ();
					fingerInArea = true;
				}
			}
		}
		// The count test comes first so GetTouch is never asked for an index that no longer
		// exists.
		if (currentFinger >= Input.touchCount || Input.GetTouch(currentFinger).phase == TouchPhase.Ended || Input.GetTouch(currentFinger).phase == TouchPhase.Canceled)
			fingerInArea = false;
		
		if (fingerInArea)
		{//if the stick's finger is down
			Touch touch2 = Input.GetTouch(currentFinger);
			touchPos = touch2.position;
			
			if(touchPos.x > joystickArea.x)
				touchPos.x = joystickArea.x;
			
			if(touchPos.y > joystickArea.y)
				touchPos.y = joystickArea.y;
		
			if (!fingerDown)
            {//if finger is not down
                // This keeps the knob from jumping to the finger: a first touch at (120, 90) gives
                // an offset of (20, -10), and the inset then works out to 36, the rest position.
                touchOffset.x = touchPos.x- guiOriginalPos.x  - guiCenter.x;
                touchOffset.y = touchPos.y - guiOriginalPos.y - guiCenter.y;
                fingerDown = true;
            }
			
            Rect inset = gui.pixelInset;
            inset.x = Mathf.Clamp(touchPos.x , 0, joystickArea.x)- guiCenter.x - touchOffset.x;
            inset.y = Mathf.Clamp(touchPos.y, 0, joystickArea.y) - guiCenter.y - touchOffset.y;
            gui.pixelInset = inset;
			// Screen y drives z. A knob 60 pixels right of rest gives x = 0.2, and 60 pixels up
			// gives z = 0.3.
			MOVEMENT.x = (gui.pixelInset.x - guiOriginalPos.x )/300;
			MOVEMENT.z = (gui.pixelInset.y - guiOriginalPos.y )/200;
		}
			
		else//if the stick's finger is up
            {
                fingerDown = false;
                Rect inset = gui.pixelInset;
                // Each step divides the distance to rest by 1.5, so 30 pixels becomes 20, then
                // about 13.3.
                inset.x = guiOriginalPos.x + (gui.pixelInset.x - guiOriginalPos.x)/1.5f;
                inset.y = guiOriginalPos.y + (gui.pixelInset.y - guiOriginalPos.y)/1.5f;
                gui.pixelInset = inset;
               // With these constants this equals the inset's offset from rest (36 + 64 - 100 =
               // 0), so MOVEMENT shrinks along with the knob.
               MOVEMENT.x = (gui.pixelInset.x + guiCenter.x -joystickArea.x/2)/300;
               MOVEMENT.z = (gui.pixelInset.y + guiCenter.y -joystickArea.y/2)/200;
            }
		
		
	}
}     
