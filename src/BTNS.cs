/*
 * Drives a touch menu: each frame the first touch is raycast into the scene, and the name of the
 * collider it hits picks an action. The action is a camera animation, quitting, opening a URL, or
 * shifting the texture offset of the help or settings screen. The control type saved in
 * PlayerPrefs under "controlType" sets the horizontal offset of both textures, in Start and again
 * whenever a control button is tapped. screen01 and the help page counter are shared by the arrow
 * and control handlers, so a control change also returns the help view to page 1.
 */
using UnityEngine;

[System.Serializable]
public class BTNS : MonoBehaviour {

public GameObject helpScreen ;
public GameObject settingsScreen ;

 
 /// <summary>
 /// Time of the last URL open, shared by the feedback and buy buttons, so a tap on either one
 /// blocks both for 3 seconds. Since it starts at 0, such taps are also ignored during the first 3
 /// seconds of play.
 /// </summary>
 private float shotTime ;
 
 
 /// <summary>
 /// Texture offsets of the three help pages, each a further 0.351 down. Only screen01 changes its x
 /// with the control type, so pages 2 and 3 show the same area for both types.
 /// </summary>
 private Vector2 screen01 = new Vector2(0,0);
 private Vector2 screen02 = new Vector2(0,-0.351f);
 private Vector2 screen03 = new Vector2(0,-0.702f);
 
 /// <summary>
 /// Current help page, kept from 1 to 3 so it matches the offset on screen.
 /// </summary>
 private int helpScreenPage = 1;
 
 private float rightTime ;
 private float leftTime ;
 
  
 // Use this for initialization
 void Start () {
     
    	 
    	 // GetInt returns 0 when the key was never saved, so a first run starts on control type 0.
    	 if(PlayerPrefs.GetInt("controlType") == 0)
    	 	{
    	 		 screen01 = new Vector2(0,0);
    	 		 helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen01));
    	 		 settingsScreen.renderer.materials[0].SetTextureOffset("_MainTex", new Vector2(0.5f,-0.702f));
    	 	
    	 	}else{
    	 		 screen01 = new Vector2(0.5f,0);
    	 		 helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen01));
    	 		 settingsScreen.renderer.materials[0].SetTextureOffset("_MainTex", new Vector2(0.5f,-0.351f));
    	 	
    	 	}
    	 	
		    
}

// Update is called once per frame

void Update(){

	if (Input.touchCount > 0){
		 	RaycastHit hit ;
		  	Touch touch = Input.GetTouch(0);
		  	Ray ray = Camera.main.ScreenPointToRay(touch.position);
		  	
		  	GameObject cameraObject = GameObject.Find("Camera");
		  	
			// Only the first touch is tested, on every frame it lasts, against colliders within
			// 100 units.
			if (Physics.Raycast(ray, out hit, 100)) {
			    if (hit.collider.name == "BTN_Play"){
			       cameraObject.gameObject.animation.Play ("Camera_Play");
			       }
		 	    
		 	   
		 	   
		 	    // Exit quits at once; every other name except Play, which is checked above, is
		 	    // handled in the else branch.
		 	    if (hit.collider.name == "BTN_Exit")
		 	       Application.Quit();
		 	    else{
		 	    
				    if (hit.collider.name == "BTN_lvlBack"){
			       		 cameraObject.gameObject.animation.Play ("Camera_LevelBack");
			             
			       }
			       
			       
				    if (hit.collider.name == "BTN_SettingsBack"){
			       		 cameraObject.gameObject.animation.Play ("Camera_Settings_Down");
			             
			       }
			       
				    if (hit.collider.name == "BTN_Settings"){
			       		 cameraObject.gameObject.animation.Play ("Camera_Settings_Up");
			             
			       }
			       
				    if (hit.collider.name == "BTN_HelpBack"){
			       		 cameraObject.gameObject.animation.Play ("Camera_Help_Down");
			             
			       }
			       
				    if (hit.collider.name == "BTN_Help"){
			       		 cameraObject.gameObject.animation.Play ("Camera_Help_Up");
			             
			       }
			       
			       
				    if (hit.collider.name == "BTN_Feedback"){
				       		 if((Time.time - shotTime)>3 )
							     { 
							     shotTime = Time.time; 
							     Application.OpenURL ("https://docs.google.com/spreadsheet/viewform?formkey=YOUR_FORM_KEY");
							     }
				       }
				       
				       
				       
				    if (hit.collider.name == "BTN_Buy"){   
				       		 if((Time.time - shotTime)>3 )
							     { 
							     shotTime = Time.time;
				       		 	Application.OpenURL ("market://details?id=com.torraRel.psx");
				       		     
				       		     }
				       }
				       
				   
				   
				   if (hit.collider.name == "BTN_ArrowRight"){   
				       		  
				       		   // Only the first frame of a touch turns the page, so holding a
				       		   // finger on the arrow moves one page rather than one per frame.
				       		   // Right cycles 1, 2, 3, then back to 1.
				       		   if(touch.phase == TouchPhase.Began)
				       		   {
							        if(helpScreenPage == 1)
							        {
						 	  			helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen02));
						 	  			helpScreenPage = 2;
						 	  		}else if(helpScreenPage == 2){
						 	  		
										helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen03));
										helpScreenPage = 3;
						 	  		}else if(helpScreenPage == 3){
						 	  			helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen01));
						 	  			helpScreenPage = 1;
						 	  		}
						 	  		
						 	  		
						 	   } 
				       }
				       
				   if (hit.collider.name == "BTN_ArrowLeft"){   
				       		  if(touch.phase == TouchPhase.Began)
				       		  {
						 	  		// Left runs the cycle backwards: 1 goes to 3, 3 to 2, and 2 to
						 	  		// 1.
						 	  		if(helpScreenPage == 1)
						 	  		{
						 	  			helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen03));
						 	  			helpScreenPage = 3;
						 	  		}else if(helpScreenPage == 2){
						 	  		
						 				helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen01));
						 				helpScreenPage = 1;
						 	  		}else if(helpScreenPage == 3){
						 	  			helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen02));
						 	  			helpScreenPage = 2;
						 	  		}
						 
						 	  }
				       }
				       
				     
				     if (hit.collider.name == "BTN_ContTmb"){   
				       		  if(touch.phase == TouchPhase.Began)
				       		  {
				       		  			settingsScreen.renderer.materials[0].SetTextureOffset("_MainTex", new Vector2(0.5f,-0.702f));
				       		  			print("tmb");
								 	  	PlayerPrefs.SetInt ("controlType", 0);
								 	  	// Resetting screen01 also resets the help view to page 1's
								 	  	// image, and the page counter with it.
								 	  	screen01 = new Vector2(0,0);
								 	  	helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen01));
								 	  	helpScreenPage = 1;
								 	
						 	  }
				       }
				     if (hit.collider.name == "BTN_ContSim"){   
				       		  if(touch.phase == TouchPhase.Began)
				       		  {
				       		  			settingsScreen.renderer.materials[0].SetTextureOffset("_MainTex", new Vector2(0.5f,-0.351f));
				       		  			print("sim");
								 	  	PlayerPrefs.SetInt ("controlType", 1);
								 	  	screen01 = new Vector2(0.5f,0);
								 	  	helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", (screen01));
								 	  	helpScreenPage = 1;
						 	  }
				       }
				   
		 	    
		 	    }
		 	    	
		}
			
		  
	}
  
  }

}
