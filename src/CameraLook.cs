/*
 * Each frame, pitches this object by the negated z of MyJoystick.LOOK, keeps the pitch within 60
 * degrees either side of level, forces roll to zero, and stores the pitch as text in TXT.
 */
using UnityEngine;

[System.Serializable]
public class CameraLook : MonoBehaviour {
	
	public static string TXT;
	
	private Transform thisTransform;
	
	private float lookRot;
	
	public virtual void  Start (){
		thisTransform=(Transform)GetComponent(typeof(Transform));
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		lookRot = -MyJoystick.LOOK.z;
		thisTransform.Rotate(lookRot, 0, 0, Space.Self);
	
		// Euler x reads back as 0 to 360, so 75 becomes 60 and 250 becomes 300, which is -60.
		if(transform.eulerAngles.x < 180)
			if(transform.eulerAngles.x > 60)
			{
				int angleX = 60;
				Vector3 targetAngle = transform.eulerAngles;
				targetAngle.x = angleX;
				transform.eulerAngles = targetAngle;
			}
			
		if(transform.eulerAngles.x > 180)
			if(transform.eulerAngles.x < 300)
			{
				int angleX = 300;
				Vector3 targetAngle = transform.eulerAngles;
				targetAngle.x = angleX;
				transform.eulerAngles = targetAngle;
			}
		
		// Roll is reset every frame, so only the pitch set above can change.
		int angleZ = 0;
		Vector3 targetAngle2= transform.eulerAngles;
		targetAngle2.z = angleZ;
		transform.eulerAngles = targetAngle2;
		
		Vector3 cameraRotation=transform.eulerAngles;
		
		TXT=""+cameraRotation.x;
	}
}
