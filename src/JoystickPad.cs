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
    private JoystickPad[] otherJoysticks;

    public virtual void Awake()
    {
        gui = (GUITexture)GetComponent("GUITexture");
        object obj = null;
        // The list includes this object's own GUITexture as well as its children's.
        obj = GetComponentsInChildren(typeof(GUITexture));

        {
            IEnumerator enumerator;

            
            // An editor x above 240 sends every texture to the right screen edge; otherwise they
            // go to x = 0. All get y = 0. The pad is then centered on each one in turn, so the
            // last texture enumerated decides where the pad rests.
            if(gui.pixelInset.x > 240)
            {
                 enumerator = ((IEnumerable)obj).GetEnumerator();
                while(enumerator.MoveNext())
                {
                    object has4xScreen2;
                    if(!((has4xScreen2 = enumerator.Current) is GUITexture))
                        has4xScreen2 = Boo.Lang.Runtime.RuntimeServices.Coerce(has4xScreen2, typeof(GUITexture));
                    
                    var guit = (GUITexture)has4xScreen2;
                    var f = Screen.width - guit.pixelInset.width;
                    var rect = guit.pixelInset;
                    rect.x = f;
                    guit.pixelInset = rect;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                    var f1 = 0;
                    var rect2 = guit.pixelInset;
                    rect2.y = f1;
                    guit.pixelInset = rect2;
                    UnityRuntimeServices.Update(enumerator, guit);
                    
                    var f2 = guit.pixelInset.x + guit.pixelInset.width / 2 - gui.pixelInset.width / 2;
                    var rect3 = gui.pixelInset;
                    rect3.x = f2;
                    gui.pixelInset = rect3;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                    var f3 = guit.pixelInset.y + guit.pixelInset.height / 2 - gui.pixelInset.height / 2;
                    var rect4 = gui.pixelInset;
                    rect4.y = f3;
                    gui.pixelInset = rect4;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                    // TXT holds the pad's half width as text.
                    TXT = (gui.pixelInset.width / 2).ToString();
                }
            }
            else
            {
                enumerator = ((IEnumerable)obj).GetEnumerator();
                while(enumerator.MoveNext())
                {
                    object has2xScreen2;
                    if(!((has2xScreen2 = enumerator.Current) is GUITexture))
                        has2xScreen2 = Boo.Lang.Runtime.RuntimeServices.Coerce(has2xScreen2, typeof(GUITexture));
                    
                    var guit = (GUITexture)has2xScreen2;
                    var f4 = 0;
                    var rect5 = guit.pixelInset;
                    rect5.x = f4;
                    guit.pixelInset = rect5;
                    UnityRuntimeServices.Update(enumerator, guit);
                    
                    var f5 = 0;
                    var rect6 = guit.pixelInset;
                    rect6.y = f5;
                    guit.pixelInset = rect6;
                    UnityRuntimeServices.Update(enumerator, guit);
                    
                    var f6 = guit.pixelInset.x + guit.pixelInset.width / 2 - gui.pixelInset.width / 2;
                    var rect7 = gui.pixelInset;
                    rect7.x = f6;
                    gui.pixelInset = rect7;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                    var f7 = guit.pixelInset.y + guit.pixelInset.height / 2 - gui.pixelInset.height / 2;
                    var rect8 = gui.pixelInset;
                    rect8.y = f7;
                    gui.pixelInset = rect8;
                    
                    UnityRuntimeServices.Update(enumerator, guit);
                }
            }
        }
        
        // startingPosition is the resting corner, used for drawing and GetAxis.
        // startingScreenCenter is the resting center that touch offsets are measured from.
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
                    // Claiming a touch tells the other pads, so two pads never follow the same
                    // finger.
                    for(int j=0; j<otherJoysticks.Length; j++) if(otherJoysticks[j] != this) otherJoysticks[j].TouchTaken(touchIndex);
                    break;
                }
            }
        }
        
        var vector21 = new Vector2();
        
        if((touchIndex != -1) && (touchIndex < Input.touchCount))
        {
            touch = Input.GetTouch(touchIndex);
            // On the Began frame only, the pad is shifted once by the touch's offset from its
            // resting center, cut to radius. A stationary finger leaves the pad where it is.
            if(touch.phase == TouchPhase.Began) vector21 = Vector2.ClampMagnitude(touch.position - startingScreenCenter, radius);
            if(touch.phase == TouchPhase.Moved)
            {
                var vector24 = touch.position - startingScreenCenter;
                // An offset longer than radius is cut to radius along the same angle. For example,
                // radius 50 and offset (60, 80), length 100, become (30, 40).
                if(vector24.magnitude > radius)
                {
                    var f = Mathf.Atan2(vector24.y, vector24.x);
                    vector24.x = Mathf.Cos(f) * radius;
                    vector24.y = Mathf.Sin(f) * radius;
                }
                
                var f1 = vector24.x + startingPosition.x;
                var rect3 = gui.pixelInset;
                rect3.x = f1;
                gui.pixelInset = rect3;
                
                var f2 = vector24.y + startingPosition.y;
                var rect4 = gui.pixelInset;
                rect4.y = f2;
                gui.pixelInset = rect4;
            }
            else if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
            {
                // Releasing the finger snaps the pad back to rest, and GetAxis then returns zero.
                touchIndex = -1;
                var f3 = startingPosition.x;
                var rect5 = gui.pixelInset;
                rect5.x = f3;
                gui.pixelInset = rect5;
                
                var f4 = startingPosition.y;
                var rect6 = gui.pixelInset;
                rect6.y = f4;
                gui.pixelInset = rect6;
            }
        }
        else
        {
            touchIndex = -1;
            var f5 = startingPosition.x;
            var rect7 = gui.pixelInset;
            rect7.x = f5;
            gui.pixelInset = rect7;
            
            var f6 = startingPosition.y;
            var rect8 = gui.pixelInset;
            rect8.y = f6;
            gui.pixelInset = rect8;
        }
        var f7 = gui.pixelInset.x + vector21.x;
        var rect9 = gui.pixelInset;
        rect9.x = f7;
        gui.pixelInset = rect9;
        
        var f8 = gui.pixelInset.y + vector21.y;
        var rect10 = gui.pixelInset;
        rect10.y = f8;
        gui.pixelInset = rect10;
    }

    /// <summary>
    /// The output is the offset from rest divided by radius, so a clamped drag gives components in
    /// [-1, 1]. For example, (30, 40) with radius 50 gives (0.6, 0.8). Offsets shorter than
    /// deadZoneRadius return zero.
    /// </summary>
    public virtual Vector3 GetAxis()
    {
        var vector3 = new Vector3(gui.pixelInset.x, gui.pixelInset.y, 0) - (Vector3)startingPosition;
        return vector3.magnitude >= deadZoneRadius ? vector3 / radius : Vector3.zero;
    }

    public virtual bool ContainsPosition(Vector2 touchPosition) => gui.HitTest(touchPosition);

    /// <summary>
    /// Another pad took this touch index, so this pad drops it and recenters.
    /// </summary>
    public virtual void TouchTaken(int takenTouchIndex)
    {
        if(touchIndex == takenTouchIndex)
        {
            touchIndex = -1;
            
            var f = startingPosition.x;
            var rect = gui.pixelInset;
            rect.x = f;
            gui.pixelInset = rect;
            
            var f1 = startingPosition.y;
            var rect2 = gui.pixelInset;
            rect2.y = f1;
            gui.pixelInset = rect2;
        }
    }
}
