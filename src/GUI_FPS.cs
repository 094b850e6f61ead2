using UnityEngine;

[System.Serializable]
public class GUI_FPS : MonoBehaviour {

	// target crosshair texture
	public GUITexture crosshairGUITexture;
	// target crosshair texture color
	public Color crosshairColor = new Color(1, 1, 1, 0.5f);
	// crosshair to screen pixel ratio. (e.g. with @ 1/24, crosshair pixel width and height will be 1/24th of the screen width and height)
	public float crosshairToScreenRatio = 0.041666f;
	
	public virtual void  Awake (){
		// arrange the width, height and position of the crosshair GUITexture
		// aspect stays, and it covers small area so it's fine for our purpose
		
		if(crosshairGUITexture)
		{
			crosshairGUITexture.color = crosshairColor;
			
			float ch_width = Screen.width * crosshairToScreenRatio;
			float ch_height = Screen.height * crosshairToScreenRatio;
			// e.g. 1024x768 at 1/24 gives 42.7 and 32, so a 32 pixel square.
			float ch_square = ch_width <= ch_height ? ch_width : ch_height; // get the smallest one from crosshair width or height, to fit aspect ratio and cover small area on screen
			
			// reposition and resize crosshair in scene view
			crosshairGUITexture.pixelInset = new Rect(ch_square * -0.5f + Screen.width / 2, ch_square * -0.5f + Screen.height / 2, ch_square, ch_square);
		}
	}
}
