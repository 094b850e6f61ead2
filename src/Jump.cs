/*
 * Places its GUITexture 56 pixels from the right edge at height guiY. Each frame it then sets the
 * static JUMP to "Jump" while a touch lies in the screen's right half above guiY - 30, and to
 * "Stay" otherwise.
 */
using UnityEngine;

[System.Serializable]
public class Jump : MonoBehaviour {
	
	public static string TXT = "stay";
	public static string JUMP = "stay";
	
	public int guiY = 0;
	
	private GUITexture gui;
	private Vector2 touchPos = new Vector2();
	private Touch touch;
	private int screenHW;
	private bool  didIShoot;
	private bool  fingerTouching;
	private int seconds;
	private GameObject  gunObject;
	
	public virtual void  Start (){
		gui=(GUITexture)GetComponent(typeof(GUITexture));
		Rect inset = gui.pixelInset;
		// Inset x counts from the left, so subtracting the width keeps the right edge 56 pixels
		// inside the screen; for example, width 64 on a 960-pixel screen gives 840.
		inset.x = Screen.width - 56 - gui.pixelInset.width;
		gui.pixelInset = inset;
		inset = gui.pixelInset;
		inset.y = guiY;
		gui.pixelInset = inset;
		screenHW = Screen.width/2;
	}
	
	public virtual void  Update (){	
		if(Input.touchCount > 0) {
			
			// The loop stops at the first touch in the zone; without one, the last touch is kept.
			for (int i = 0; i < Input.touchCount; i++)
			{
				touch = Input.GetTouch(i);
				touchPos = touch.position;
				if(touchPos.y > guiY - 30 && touchPos.x > screenHW) break;
			}
			if(touchPos.y > guiY - 30 && touchPos.x > screenHW)
			{ 
				fingerTouching = true;
			}
			else
			{
				fingerTouching = false;
			}
				
		}else{
			fingerTouching = false;
		}
		
		if(fingerTouching)JUMP = "Jump";
		else JUMP = "Stay";
	}
}
