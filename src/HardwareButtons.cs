/*
 * Slides this object down one unit when Menu is held and back up on Escape; the static isMenu
 * pairs the moves so each runs once.
 */
using UnityEngine;

[System.Serializable]
public class HardwareButtons : MonoBehaviour {
 
    public  static bool isMenu;
 
    public virtual void  Awake (){	
    }
 
    // Update is called once per frame
    public virtual void Update (){
			
        // Off Android, the keys are checked only in frames where E goes down.
        if(Application.platform == RuntimePlatform.Android || Input.GetKeyDown(KeyCode.E)){
 
            // Menu button
            if (Input.GetKey(KeyCode.Menu) && ! isMenu){
				this.transform.localPosition = this.transform.localPosition + new Vector3(0, -1, 0);
                isMenu = true;
            }
 
            // Back button
            if (Input.GetKey(KeyCode.Escape) && isMenu){
				this.transform.localPosition = this.transform.localPosition + new Vector3(0, 1, 0);
                isMenu = false;
            }
        }
    }

}
