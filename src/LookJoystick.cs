/*
 * Runs an on-screen stick in a 200-pixel square at the bottom-right corner. A touch there drags
 * the GUITexture, and its offset from the rest position becomes LOOK.x and LOOK.z. With no touch,
 * the texture eases back and LOOK follows it.
 */
using UnityEngine;

[System.Serializable]
public class LookJoystick : MonoBehaviour {

	public static Vector3 LOOK;
	
	public static string TXT;
	
	private GUITexture gui;					
	private Vector2 guiCenter;	
	private int screenW;
	private Vector2 guiOriginalPos;	
	private Vector2 joystickArea;
	
	private bool  fingerDown;			
	private bool  fingerInArea;			
	private Vector2 touchOffset;
	private int currentFinger;
	private Vector2 touchPos = new Vector2();
	
	public virtual void  Start (){
		joystickArea.x = 200;
		joystickArea.y = 200;
		
		screenW = Screen.width;
		
		gui=(GUITexture)GetComponent(typeof(GUITexture));	
		guiCenter.x = 64;
		guiCenter.y = 64;
		
		// Rest inset is the square's centre minus guiCenter: on a 960-wide screen, x = 960 - 200 +
		// 100 - 64 = 796 and y = 36.
		guiOriginalPos.x = screenW - joystickArea.x + 100 - guiCenter.x;
		guiOriginalPos.y = 100 - guiCenter.y;

	}
	
	public virtual void  FixedUpdate (){

		
		Touch touch = new Touch();
		if(Input.touchCount > 0) {	
			for (int i = 0; i < Input.touchCount; i++)
			{
				touch = Input.GetTouch(i);
				touchPos = touch.position;
				// The last touch inside the area wins. If no touch is inside, currentFinger keeps
				// the finger that holds the stick.
				if((touchPos.x > screenW - joystickArea.x) && (touchPos.y < joystickArea.y))
				{ 
					currentFinger = i;
					fingerInArea = true;
				}
			}
		}
		// currentFinger indexes this frame's touches, so the stick is dropped when that index is
		// gone or its touch ended or was canceled.
		if(currentFinger >= Input.touchCount || Input.GetTouch(currentFinger).phase == TouchPhase.Ended || Input.GetTouch(currentFinger).phase == TouchPhase.Canceled)
			fingerInArea = false;
		
		if(fingerInArea)
		{
			touch = Input.GetTouch(currentFinger);
			
			touchPos = touch.position;
															
			if(touchPos.x < screenW - joystickArea.x)
				touchPos.x = screenW - joystickArea.x;
							
			if(touchPos.y > joystickArea.y)
				touchPos.y = joystickArea.y;
						
			if(!fingerDown )
			{
				// Taken only on the first frame, so the stick keeps its distance from where the
				// finger landed instead of jumping under it.
				touchOffset.x = touchPos.x - guiOriginalPos.x - guiCenter.x;
				touchOffset.y = touchPos.y - guiOriginalPos.y - guiCenter.y;
				fingerDown = true;
			}	
			
				Rect inset = gui.pixelInset;
				inset.x = Mathf.Clamp(touchPos.x, screenW - joystickArea.x, screenW) - guiCenter.x - touchOffset.x;
				gui.pixelInset = inset;
				inset = gui.pixelInset;
				inset.y = Mathf.Clamp(touchPos.y, 0, joystickArea.y) - guiCenter.y - touchOffset.y;
				gui.pixelInset = inset;
				
				// For example, a 60-pixel drag upward gives LOOK.z = 0.3.
				LOOK.x = (gui.pixelInset.x - guiOriginalPos.x)/300;
				LOOK.z = (gui.pixelInset.y - guiOriginalPos.y)/200;
			
		}
		
		else
		{
			fingerDown = false;
			Rect inset = gui.pixelInset;
			// Each frame removes a third of the remaining offset, so 90 pixels becomes 60, then
			// 40.
			inset.x = guiOriginalPos.x + (gui.pixelInset.x - guiOriginalPos.x) / 1.5F;
			gui.pixelInset = inset;
			inset = gui.pixelInset;
			inset.y = guiOriginalPos.y + (gui.pixelInset.y - guiOriginalPos.y) / 1.5F;
			gui.pixelInset = inset;

			LOOK.x = (gui.pixelInset.x - guiOriginalPos.x)/300;
			// guiOriginalPos.y equals joystickArea.y/2 - guiCenter.y, so this matches the drag
			// formula.
			LOOK.z = (gui.pixelInset.y + guiCenter.y - joystickArea.y/2)/200;
		}
	}
}
