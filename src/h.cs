using UnityEngine;

public class h : MonoBehaviour {
	public static string TXT="shoot";
	public int guiY;
	
	private GUITexture gui;
	public Transform bulletPrefab;
	private Vector2 touchPos;
	private Touch touch;
	private int screenHW; //Half the screen width
	
	public AudioClip shot;
	private bool didIShoot;
	private bool fingerTouching;
	private int seconds;
	
	private GameObject gunObject;
	
	public virtual void Start () 
	{	
	    gui = (GUITexture)GetComponent(typeof(GUITexture));	
		
		Rect inset = gui.pixelInset;
		inset.x = 56;
		inset.y = guiY;
		gui.pixelInset = inset;
		screenHW = Screen.width/2;
		
		// Looked up by name once, and Shoot spawns bullets at it.
		gunObject = GameObject.Find("Gun");
	}
	
		
		public virtual void Update()
		{	//if screen is being touched
			if(Input.touchCount>0)
			{
				// The loop stops at the first touch in the shoot area; without one, the last touch
				// is kept.
				for (int i = 0; i < Input.touchCount; i++)
				{	touch = Input.GetTouch(i);
					touchPos = touch.position;
					if(touchPos.y > (guiY - 30) && touchPos.x < screenHW) break;
				}
			//if finger is in shoot button area 
			if(touchPos.y > (guiY - 30) && touchPos.x < screenHW) 
				{
					fingerTouching = true;
				}
			else//if finger on screen but not in shoot button area 
				{
					fingerTouching = false;
					didIShoot = false;
					}
			}
			else
			{
			    fingerTouching = false;//if finger is not touching the screen reset every thing
				didIShoot = false;
			}
			
			// didIShoot limits each press to one bullet. It resets only when the touch leaves the
			// zone or lifts.
			if(fingerTouching && !didIShoot)
			{
				Shoot();//if finger is touching shoot a bullet
			  didIShoot = true;
			}
		
		}
	
	public virtual void Shoot()
	{
		Transform shootBullet = (Transform)Instantiate(bulletPrefab,gunObject.transform.position,  Quaternion.identity);
		shootBullet.rigidbody.AddForce(gunObject.transform.forward * 500);
	}
		
}
