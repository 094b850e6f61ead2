/*
 * Each physics step, yaws this object about world up by MyJoystick.LOOK.x degrees.
 */
using UnityEngine;

[System.Serializable]
public class PlayerLook : MonoBehaviour {
	
	private Transform thisTransform;
	
	public virtual void  Start (){
		thisTransform=(Transform)GetComponent(typeof(Transform));
	}
	
	public virtual void  FixedUpdate (){
		thisTransform.Rotate(0, MyJoystick.LOOK.x, 0, Space.World);
	}
}
