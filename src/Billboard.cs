using UnityEngine;

// using fixed update, so ui won't shake
public class Billboard : MonoBehaviour {
	
	/// <summary>
	/// turns an ui element to look directly at camera on the y axis
	/// </summary>

	public void FixedUpdate ()
	{
		Vector3 look = Camera.main.transform.position - transform.position;
		// With all three components zeroed this is a plain LookAt on the camera, so it also
		// pitches.
		look.y = look.x = look.z = 0;
		transform.LookAt(Camera.main.transform.position- look);
	}

}
