/*
 * Sets the level-select icons once at start from saved progress. Each level's stored status picks
 * a texture offset on its icon's first material: 0 when never saved, 1 when finished, and 2 when
 * finished with the trophy, as LevelLoader writes it. Levels 2 to 12 open when the previous level
 * is finished. Levels 13 to 15 open by how many trophy cubes levels 1 to 12 hold, and level 16
 * opens once all of 13 to 15 have cubes.
 */
using UnityEngine;

[System.Serializable]
public class GetLevelStatus : MonoBehaviour {
	
	/// <summary>
	/// Icons in level order; each must be assigned, because Start reads every icon's renderer.
	/// </summary>
	public GameObject level01Icon;
	public GameObject level02Icon;
	public GameObject level03Icon;
	public GameObject level04Icon;
	public GameObject level05Icon;
	public GameObject level06Icon;
	public GameObject level07Icon;
	public GameObject level08Icon;
	public GameObject level09Icon;
	public GameObject level10Icon;
	public GameObject level11Icon;
	public GameObject level12Icon;
	public GameObject level13Icon;
	public GameObject level14Icon;
	public GameObject level15Icon;
	public GameObject level16Icon;
	
	/// <summary>
	/// The offset applied decides which region of the icon texture shows: iconEmpty marks an open
	/// level and iconCube a level finished with the trophy.
	/// </summary>
	private Vector2 iconLock = new Vector2(0f,0f);
	private Vector2 iconEmpty = new Vector2(.5F,0f);
	private Vector2 iconCube = new Vector2(0f,.5F);
	/// <summary>
	/// cubeCount counts trophy levels among 1 to 12 and gates 13 to 15; finalCubeCount counts them
	/// among 13 to 15 and gates 16.
	/// </summary>
	private int cubeCount;
	private int finalCubeCount;
		
	public virtual void  Start (){
	
		level01Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty); // First level is NOT locked
		
		// PlayerPrefs.GetInt returns 0 for a key never saved, so unplayed levels read as
		// unfinished. LevelLoader saves under "level" + currentLevel, so its currentLevel must be
		// zero-padded, like "01", to match these keys.
		int level01Status = PlayerPrefs.GetInt("level01");
		int level02Status = PlayerPrefs.GetInt("level02");
		int level03Status = PlayerPrefs.GetInt("level03");
		int level04Status = PlayerPrefs.GetInt("level04");
		int level05Status = PlayerPrefs.GetInt("level05");
		int level06Status = PlayerPrefs.GetInt("level06");
		int level07Status = PlayerPrefs.GetInt("level07");
		int level08Status = PlayerPrefs.GetInt("level08");
		int level09Status = PlayerPrefs.GetInt("level09");
		int level10Status = PlayerPrefs.GetInt("level10");
		int level11Status = PlayerPrefs.GetInt("level11");
		int level12Status = PlayerPrefs.GetInt("level12");
		int level13Status = PlayerPrefs.GetInt("level13");
		int level14Status = PlayerPrefs.GetInt("level14");
		int level15Status = PlayerPrefs.GetInt("level15");
		int level16Status = PlayerPrefs.GetInt("level16");
		
		// Status 1 or 2 opens the next level; level 12's status opens nothing, since levels 13 and
		// up are gated by cubes below.
		if (level01Status > 0)
			level02Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty); // if level01Icon was completed, open level02Icon...
		if (level02Status > 0)
			level03Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty); // if level02Icon was completed, open level03Icon...
		if (level03Status > 0)
			level04Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		if (level04Status > 0)
			level05Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		if (level05Status > 0)
			level06Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		if (level06Status > 0)
			level07Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		if (level07Status > 0)
			level08Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		if (level08Status > 0)
			level09Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		if (level09Status > 0)
			level10Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);		
		if (level10Status > 0)
			level11Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		if (level11Status > 0)
			level12Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
			
		// These run after the unlocks, so an icon that is both opened and trophied gets the cube
		// offset last, and the cube shows.
		if (level01Status > 1) 
		{
			level01Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube); // if level01Icon was completed and the Trophy was taken, place a cube in levelIcon.
			cubeCount ++; // counts 1 cube on the level selection image
		}
		if (level02Status > 1)
		{
			level02Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube); // if level02Icon was completed and the Trophy was taken, place a cube in levelIcon. 
			cubeCount ++;
		}
		if (level03Status > 1)
		{
			level03Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level04Status > 1)
		{
			level04Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level05Status > 1)
		{
			level05Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level06Status > 1)
		{
			level06Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level07Status > 1)
		{
			level07Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level08Status > 1)
		{
			level08Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level09Status > 1)
		{
			level09Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level10Status > 1)
		{
			level10Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level11Status > 1)
		{
			level11Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		if (level12Status > 1)
		{
			level12Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			cubeCount ++;
		}
		// Thresholds are cumulative: for example, 7 trophies among levels 1 to 12 open 13 and 14
		// but not 15.
		if (cubeCount > 2) // after 3 cubes are found unlock level13
		{
			level13Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		}
		if (cubeCount > 5) // after 6 cubes are found unlock level14
		{
			level14Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		}
		if (cubeCount > 8) // after finding 9 cubes unlock level15
		{
			level15Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		}
		// These overwrite any empty offset set above, and they count only toward level 16.
		if (level13Status > 1)
		{
			level13Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			finalCubeCount ++;
		}	
		if (level14Status > 1)
		{
			level14Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			finalCubeCount ++;
		}	
		if (level15Status > 1)
		{
			level15Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconCube);
			finalCubeCount ++;
		}
		// Levels 13, 14 and 15 must all have status 2 to open level 16.
		if (finalCubeCount > 2)
		{
			level16Icon.renderer.materials[0].SetTextureOffset("_MainTex", iconEmpty);
		}
	}
}
