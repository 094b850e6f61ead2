/*
 * A virtual thumbstick. Awake moves every GUITexture found on this object or its children to a
 * bottom corner, picking the side by the knob's inset x, centres the knob on them, and records its
 * resting position. Update claims the first touch that hits the knob and tells every other
 * JoystickPad through TouchTaken, so that they release the same index. While the touch moves, the
 * knob follows it within radius and snaps back on release. GetAxis turns the knob's offset from
 * rest into a vector scaled by radius.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class JoystickPad : MonoBehaviour
{
    public float radius;
    public float deadZoneRadius;
    [NonSerialized]
    public static string TXT;
    private GUITexture gui;
    private Vector2 startingPosition;
    private Vector2 startingScreenCenter;
    private int touchIndex = -1;
    /// <summary>
    /// Found in Awake; it includes this pad too.
    /// </summary>
    private JoystickPad[] otherJoysticks;

    public virtual void Awake()
    {
        gui = (GUITexture)GetComponent("GUITexture");
        IEnumerable components = GetComponentsInChildren(typeof(GUITexture));

        {
            IEnumerator enumerator;

            
            // A knob inset x above 240 marks a right-side pad, whose textures go flush to the
            // right edge; any other pad's textures go to x 0.
            if(gui.pixelInset.x > 240)
            {
                enumerator = components.GetEnumerator();
                while(enumerator.MoveNext())
                {
                    object current;
                    if(!((current = enumerator.Current) is GUITexture))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(GUITexture));
                    
                    var guit = (GUITexture)current;
                    var rect = guit.pixelInset;
                    rect.x = Screen.width - guit.pixelInset.width;
                    guit.pixelInset = rect;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                    rect = guit.pixelInset;
                    rect.y = 0;
                    guit.pixelInset = rect;
                    UnityRuntimeServices.Update(enumerator, guit);
                    
                    rect = gui.pixelInset;
                    // Centres the knob on this texture: a base at x 400 with width 128 and a knob
                    // of width 64 give 400 + 64 - 32 = 432. When several textures are enumerated,
                    // the last one decides.
                    rect.x = guit.pixelInset.x + guit.pixelInset.width / 2 - gui.pixelInset.width / 2;
                    gui.pixelInset = rect;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                    rect = gui.pixelInset;
                    rect.y = guit.pixelInset.y + guit.pixelInset.height / 2 - gui.pixelInset.height / 2;
                    gui.pixelInset = rect;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                    TXT = (gui.pixelInset.width / 2).ToString();
                }
            }
            else
            {
                enumerator = components.GetEnumerator();
                while(enumerator.MoveNext())
                {
                    object current;
                    if(!((current = enumerator.Current) is GUITexture))
                        current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(GUITexture));
                    
                    var guit = (GUITexture)current;
                    var rect = guit.pixelInset;
                    rect.x = 0;
                    guit.pixelInset = rect;
                    UnityRuntimeServices.Update(enumerator, guit);
                    
                    rect = guit.pixelInset;
                    rect.y = 0;
                    guit.pixelInset = rect;
                    UnityRuntimeServices.Update(enumerator, guit);
                    
                    rect = gui.pixelInset;
                    rect.x = guit.pixelInset.x + guit.pixelInset.width / 2 - gui.pixelInset.width / 2;
                    gui.pixelInset = rect;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                    rect = gui.pixelInset;
                    rect.y = guit.pixelInset.y + guit.pixelInset.height / 2 - gui.pixelInset.height / 2;
                    gui.pixelInset = rect;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                }
            }
        }
        
        // startingPosition is the knob's resting lower-left corner; startingScreenCenter is its
        // resting centre, from which touch offsets are measured.
        startingPosition = new Vector2(gui.pixelInset.x, gui.pixelInset.y);
        startingScreenCenter = new Vector2(gui.pixelInset.x + gui.pixelInset.width * 0.5f, gui.pixelInset.y + gui.pixelInset.height * 0.5f);
        otherJoysticks = (JoystickPad[])FindObjectsOfType(typeof(JoystickPad));
    }

    public virtual void Update()
    {
        var touch = new Touch();
        if(touchIndex == -1)
        {
            int i = 0;
            for(; i<Input.touchCount; i++)
            {
                touch = Input.GetTouch(i);
                if(gui.HitTest(touch.position))
                {
                    touchIndex = i;
                    // Skipping this pad, each other pad that holds the same index resets, so only
                    // one pad follows a touch.
                    for(int j=0; j<otherJoysticks.Length; j++) if(otherJoysticks[j] != this) otherJoysticks[j].TouchTaken(touchIndex);
                    break;
                }
            }
        }
        
        // Stays zero unless the touch is in its Began frame; it is added after the phase handling
        // below.
        var displacement = new Vector2();
        Rect rect;
        
        if((touchIndex != -1) && (touchIndex < Input.touchCount))
        {
            touch = Input.GetTouch(touchIndex);
            // On the Began frame only, the pad is shifted once by the touch's offset from its
            // resting center, cut to radius. A stationary finger leaves the pad where it is.
            if(touch.phase == TouchPhase.Began) displacement = Vector2.ClampMagnitude(touch.position - startingScreenCenter, radius);
            if(touch.phase == TouchPhase.Moved)
            {
                var moved = touch.position - startingScreenCenter;
                // Clamps by angle: with radius 50 and an offset of (60, 80), magnitude 100, the
                // result is (30, 40).
                if(moved.magnitude > radius)
                {
                    var angle = Mathf.Atan2(moved.y, moved.x);
                    moved.x = Mathf.Cos(angle) * radius;
                    moved.y = Mathf.Sin(angle) * radius;
                }
                
                rect = gui.pixelInset;
                // The knob's corner moves by the same offset as the touch, so its centre tracks
                // the finger.
                rect.x = moved.x + startingPosition.x;
                gui.pixelInset = rect;
                
                rect = gui.pixelInset;
                rect.y = moved.y + startingPosition.y;
                gui.pixelInset = rect;
            }
            else if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
            {
                // On release or cancel, the index is freed and the knob returns to rest.
                touchIndex = -1;
                rect = gui.pixelInset;
                rect.x = startingPosition.x;
                gui.pixelInset = rect;
                
                rect = gui.pixelInset;
                rect.y = startingPosition.y;
                gui.pixelInset = rect;
            }
        }
        else
        {
            // With no claimed touch, or an index past the current count, the knob is held at rest
            // every frame.
            touchIndex = -1;
            rect = gui.pixelInset;
            rect.x = startingPosition.x;
            gui.pixelInset = rect;
            
            rect = gui.pixelInset;
            rect.y = startingPosition.y;
            gui.pixelInset = rect;
        }
        // Applies the Began shift on top of the position left by the branches above.
        rect = gui.pixelInset;
        rect.x = gui.pixelInset.x + displacement.x;
        gui.pixelInset = rect;
        
        rect = gui.pixelInset;
        rect.y = gui.pixelInset.y + displacement.y;
        gui.pixelInset = rect;
    }

    public virtual Vector3 GetAxis()
    {
        var offset = new Vector3(gui.pixelInset.x, gui.pixelInset.y, 0) - (Vector3)startingPosition;
        // With radius 50, an offset of (30, 40) returns (0.6, 0.8); any offset shorter than
        // deadZoneRadius returns zero.
        return offset.magnitude >= deadZoneRadius ? offset / radius : Vector3.zero;
    }

    public virtual bool ContainsPosition(Vector2 touchPosition) => gui.HitTest(touchPosition);

    public virtual void TouchTaken(int takenTouchIndex)
    {
        // Called by another pad that claimed takenTouchIndex; if this pad held the same index, it
        // lets go and returns to rest.
        if(touchIndex == takenTouchIndex)
        {
            touchIndex = -1;
            
            var rect = gui.pixelInset;
            rect.x = startingPosition.x;
            gui.pixelInset = rect;
            
            rect = gui.pixelInset;
            rect.y = startingPosition.y;
            gui.pixelInset = rect;
        }
    }
}
