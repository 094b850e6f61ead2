/*
 * Spawns the particle prefab at this object's position and rotation for each new touch whose
 * main-camera ray hits any collider.
 */
using UnityEngine;

public class TouchClick : MonoBehaviour
{
		public GameObject particle;
	
		// Update is called once per frame
		public virtual void  Update ()
		{
				foreach (Touch touch in Input.touches) {
			
						if (touch.phase == TouchPhase.Began) {
				
								Ray ray = Camera.main.ScreenPointToRay (touch.position);
				
								if (Physics.Raycast (ray)) {
	
										Instantiate (particle, transform.position, transform.rotation);
								}
						}
				}
		}
}
