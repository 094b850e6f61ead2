using UnityEngine;

/// <summary>	
/// turns the object to face the camera, keeping the camera's height
/// </summary>

public class BillboardY : MonoBehaviour {

	public void Update () {
		Vector3 look = Camera.main.transform.position - transform.position;
		// The target is the camera moved to this object's height, so it turns only around the
		// vertical axis.
		look.x =look.z = 0;
		transform.LookAt(Camera.main.transform.position-look);
		
	}
}
