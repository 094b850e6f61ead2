using UnityEngine;

[System.Serializable]
public class LevelLoader : MonoBehaviour {

	public string currentLevel;
	public string levelToLoad;

	public virtual void  OnTriggerEnter ( Collider  collision  ){
		if(collision.gameObject.tag == "Player")
		{
			// Reset before the level changes so the next level starts without a battery.
			BatteryStatus.BATPICKED = 0; // reset BATTERY status
			if (TrophyStatus.TRPICKED == 2) // check if TROPHY was taken
			{
				// The key must match GetLevelStatus, so currentLevel needs two digits such as
				// "01". 2 means the trophy was taken.
				PlayerPrefs.SetInt("level" + currentLevel, 2); // save current level status to integer
			}	
			else
			{
				PlayerPrefs.SetInt("level" + currentLevel, 1); // or save current level status to integer
			}
			
			print("level" + currentLevel);
			Application.LoadLevel (levelToLoad); // load next level
		}
	}
	
}
