using UnityEngine;

[System.Serializable]
public class KeyShoot : MonoBehaviour {

	public Transform bulletPrefab;
	
	public static int bulletNumber;
	
	public AudioClip shot;
	
	public virtual void  Awake (){
		// destroy this object if we're running on an Android device (touch shooting is used there instead)
		if(Application.platform == RuntimePlatform.Android)
			Destroy(this);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	// Fires only in the Windows editor. Every shot needs an object named "Gun" in the scene, and
	// this object needs a rigidbody-backed bullet prefab and an AudioSource.
	if(Application.platform == RuntimePlatform.WindowsEditor && Input.GetButtonDown ("Fire1")) { 
			Transform bulletInstantiation = (Transform)Instantiate(bulletPrefab, GameObject.Find ("Gun").transform.position, Quaternion.identity); // instantiate the bullet
			bulletNumber ++;
			// Names run Blt1, Blt2 and so on. The static counter survives scene loads and is
			// separate from TouchShoot's counter.
			bulletInstantiation.name = "Blt" + bulletNumber;
			bulletInstantiation.rigidbody.AddForce(transform.forward * 1000); // push the bullet forward
			audio.clip = shot; // play the gunshot sound (if attached)
			// Random pitch between 1 and 1.05 varies repeated shots.
			audio.pitch = Random.Range(1f, 1.05f);
			audio.Play ();
		}
	}
}
