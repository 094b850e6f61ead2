/*
 * Start sets the logo 10 pixels in from the right screen edge, at inset y -80.
 */
using System;
using UnityEngine;

[Serializable]
public class GUIlocation : MonoBehaviour
{
    public GUITexture logo;

    public virtual void Start()
    {
        var rect = logo.pixelInset;
        rect.x = Screen.width - logo.pixelInset.width - 10;
        logo.pixelInset = rect;
        
        rect = logo.pixelInset;
        rect.y = -80;
        logo.pixelInset = rect;
    }
}
