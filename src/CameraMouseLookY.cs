/*
 * In the Windows editor only, mouse Y pitches this transform by five degrees per axis unit.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMouseLookY : MonoBehaviour
{
    private float rotationY;

    public virtual void Start() { }

    public virtual void Update()
    {
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            rotationY += Input.GetAxis("Mouse Y") * 5;
            // Negated so that a positive mouse Y gives a negative X angle; yaw is kept.
            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }
}
