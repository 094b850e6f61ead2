using UnityEngine;

[System.Serializable]
public class TouchShoot : MonoBehaviour {

	public Transform bulletPrefab;
	
	public static int bulletNumber;
	
	public AudioClip shot;
	
	/// <summary>
	/// Called from outside this class. Needs an object named "Gun" and an AudioSource; the pitch is
	/// not varied here.
	/// </summary>
	public virtual void  Shoot (){
			Transform bulletInstantiation = (Transform)Instantiate(bulletPrefab, GameObject.Find ("Gun").transform.position, Quaternion.identity); // instantiate the bullet
			bulletNumber ++;
			bulletInstantiation.name = "Blt" + bulletNumber;
			bulletInstantiation.rigidbody.AddForce(transform.forward * 1000); // push the bullet forward
			audio.clip = shot; // play the gunshot sound (if attached)
			audio.Play ();			
	}
}
