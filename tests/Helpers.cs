using UnityEngine;
using Xunit;

/// <summary>What the tests share: steps, touches, a camera and buttons in front of it.</summary>
public static class Helpers
{
    /// <summary>Equal to two decimals, as the values print.</summary>
    public static void Is(object expected, object actual) =>
        Assert.Equal(expected.ToString().Replace("-0.00", "0.00"), actual.ToString().Replace("-0.00", "0.00"));
    public static Touch At(float x, float y, TouchPhase phase = TouchPhase.Moved) => new Touch(x, y, phase);
    public static void Steps(int n, float dt = 0.02f) { for (int i = 0; i < n; i++) Engine.Step(dt); }
    public static int Count(string name) => System.Linq.Enumerable.Count(Object.FindObjectsOfType(typeof(Transform)), t => t.name == name);
    public static Vector2 Offset(GameObject go) => go.renderer.materials[0].GetTextureOffset("_MainTex");

    /// <summary>A main camera named "Camera" at the origin looking along z, with a GUILayer and an Animation.</summary>
    public static GameObject MainCamera()
    {
        var cam = Level.Make("Camera", Vector3.zero);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<GUILayer>();
        cam.AddComponent<Animation>();
        return cam;
    }

    /// <summary>Unit boxes 5 units in front of the main camera, seven a row from the top left.</summary>
    public static void Buttons(params string[] names)
    {
        for (int i = 0; i < names.Length; i++)
            Level.Box(names[i], new Vector3(-3.6f + 1.2f * (i % 7), 2 - 1.2f * (i / 7), 5), Vector3.one);
    }

    /// <summary>One frame with a touch on the screen point where the named object's centre shows.</summary>
    public static void Tap(string name, TouchPhase phase = TouchPhase.Began)
    {
        var p = GameObject.Find(name).transform.position;
        float h = 0.57735f * p.z, aspect = (float)Screen.width / Screen.height;
        Level.Touch(At((p.x / (h * aspect) + 1) / 2 * Screen.width, (p.y / h + 1) / 2 * Screen.height, phase));
    }
}
