/*
 * Runs an in-game menu panel: PopMenu slides the object down one unit and sets the static
 * HardwareButtons.isMenu flag, and a tap on MenuBG slides it back up and clears the flag. MenuMenu
 * loads the Title scene and MenuExit quits.
 */
using UnityEngine;

[System.Serializable]
public class MenuButtons : MonoBehaviour {

 private int screenLeft ;

 private GUILayer guiLayer;
 // Use this for initialization
 void  Start (){
 
		 	
	screenLeft = (int)(Screen.width * 0.25f);
	guiLayer =  (GUILayer)Camera.main.GetComponent(typeof(GUILayer));
		 
 }

// Update is called once per frame
void  Update(){
		
	if (Input.touchCount > 0){
		 		
	    RaycastHit hit ;
		  Touch touch = Input.GetTouch(0);
		  Ray ray = Camera.main.ScreenPointToRay(touch.position);

			if (Physics.Raycast(ray, out hit, 10)) {
			    
			    if (hit.collider.name == "MenuMenu"){
		 	  		Application.LoadLevel("Title");
					HardwareButtons.isMenu = false;
		 			}
		 			
		 	    // The flag check keeps a repeated tap from moving the panel up more than once.
		 	    if (hit.collider.name == "MenuBG" && HardwareButtons.isMenu){
						transform.localPosition += new Vector3(0, 1, 0);
						HardwareButtons.isMenu = false;
					}
		 	    if (hit.collider.name == "MenuExit")
		 	       Application.Quit();

		}

	}	
  
 
 }
 
 public void PopMenu(){
	if(!HardwareButtons.isMenu ){

	   transform.localPosition += new Vector3(0, -1, 0);
	   HardwareButtons.isMenu = true;
	   
	}
  
 }
 
    
}
