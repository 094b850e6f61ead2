/*
 * A touch button drawn as a GUITexture. Awake pins it at inset height 200 against the left or
 * right screen edge. Update claims the first touch that hits it, shows the down texture and
 * invokes the named method on target when that touch begins, and then restores the up texture once
 * the touch ends.
 */
using System;
using UnityEngine;

[Serializable]
public class Button : MonoBehaviour
{
    private GUITexture gui;
    private int touchIndex = -1;
    private bool touchBegan;
    public MonoBehaviour target;
    public string message;
    public Texture2D buttonUpTexture;
    public Texture2D buttonDownTexture;

    public virtual void Awake()
    {
        gui = (GUITexture)GetComponent("GUITexture");
        
        var rect = gui.pixelInset;
        rect.y = 200;
        gui.pixelInset = rect;
        
        // An inset x above 200 marks a right-side button, which is set flush against the right
        // edge; any other button goes to x 0.
        if(gui.pixelInset.x > 200)
        {
            rect = gui.pixelInset;
            rect.x = Screen.width - gui.pixelInset.width;
            gui.pixelInset = rect;
        }
        else
        {
            rect = gui.pixelInset;
            rect.x = 0;
            gui.pixelInset = rect;
        }
        
        gui.texture = buttonUpTexture;
    }

    public virtual void Update()
    {
        var touch = new Touch();
        // no button is pressed.
        if(touchIndex == -1)
        {
            // let's find the touch that pressed us.
            for(int i=0; i<Input.touchCount; i++)
            {
                touch = Input.GetTouch(i);
                if(gui.HitTest(touch.position))
                {
                    // we have found our touch index.
                    touchIndex = i;
                    break;
                }
            }
        }
        // if a button is down
        if((touchIndex != -1) && (touchIndex < Input.touchCount))
        {
            // The index was checked against touchCount just before this, since fewer touches may
            // exist now than when it was claimed.
            touch = Input.GetTouch(touchIndex);
            if(touch.phase == TouchPhase.Began)
            {
                touchBegan = true;
                gui.texture = buttonDownTexture;
                // Only the Began phase fires, so a held touch calls message once, with no delay.
                target.Invoke(message, 0);
            }
            else if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
            {
                touchIndex = -1;
                touchBegan = false;
                gui.texture = buttonUpTexture;
            }
        }
        // no button is pressed.
        else
        {
            // With no claimed touch, or an index past the current count, the button falls back to
            // its up state.
            touchIndex = -1;
            touchBegan = false;
            gui.texture = buttonUpTexture;
        }
    }

    public virtual bool ContainsPosition(Vector2 touchPosition) => gui.HitTest(touchPosition);
}
