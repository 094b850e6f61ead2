/*
 * Checks the per-frame visual components: billboards, distance scaling, level-of-detail switching,
 * ground shadows and ground-coloured emission. Each test resets the engine and builds a few
 * objects, plus a camera or player where one is needed. It steps one or more times, then reads
 * transforms, renderer flags or material colours.
 */
using UnityEngine;
using Xunit;
using static Helpers;
using static Level;

/// <summary>The visual helpers.</summary>
public class VisualTests
{
    public VisualTests() => Engine.Reset();

    [Fact]
    public void BillboardsFaceTheCamera()
    {
        // Billboard points its forward straight at the camera at 10,5,0. BillboardY turns toward
        // it only horizontally and keeps world up.
        MainCamera().transform.position = new Vector3(10, 5, 0);
        var full = Make("Full", Vector3.zero);
        full.AddComponent<Billboard>();
        var upright = Make("Upright", Vector3.zero);
        upright.AddComponent<BillboardY>();
        Steps(1);
        Is(new Vector3(10, 5, 0).normalized, full.transform.forward);
        Is(Vector3.right, upright.transform.forward);
        Is(Vector3.up, upright.transform.up);
    }

    [Fact]
    public void DistanceScaleShrinksWithinFiveUnits()
    {
        MainCamera();
        // The object at z 2.5 comes out at exactly half its scale, while the one at z 8 is
        // untouched.
        var near = Make("Near", new Vector3(0, 0, 2.5f));
        near.transform.localScale = new Vector3(2, 4, 6);
        near.AddComponent<DistanceScale>();
        var far = Make("Far", new Vector3(0, 0, 8));
        far.transform.localScale = new Vector3(2, 4, 6);
        far.AddComponent<DistanceScale>();
        Steps(1);
        Is(new Vector3(1, 2, 3), near.transform.localScale);
        Is(new Vector3(2, 4, 6), far.transform.localScale);
    }

    [Fact]
    public void LodShowsTheLevelForThePlayersDistance()
    {
        var player = Make("Player", new Vector3(0, 0, 5));
        player.tag = "Player";
        var lod = Make("Tree", Vector3.zero).AddComponent<Lod>();
        lod.lod1 = Make("Lod1", Vector3.zero);
        lod.lod2 = Make("Lod2", Vector3.zero);
        lod.spreadOverSeconds = 1;
        lod.maxDistance = 30;
        lod.cullMesh = true;
        var shown = new[] { lod.gameObject, lod.lod1, lod.lod2 };
        Steps(1);
        Assert.True(lod.renderer.enabled);
        Assert.False(lod.lod1.renderer.enabled || lod.lod2.renderer.enabled);
        // At 15 only lod1 renders, at 25 only lod2, and at 5 the base mesh. At 35, past
        // maxDistance 30 with cullMesh on, none renders; 60 steps follow each move before
        // checking.
        foreach (var (distance, level) in new[] { (15f, 1), (25f, 2), (5f, 0), (35f, -1) })
        {
            player.transform.position = new Vector3(0, 0, distance);
            Steps(60);
            for (int i = 0; i < 3; i++) Assert.Equal(i == level, shown[i].renderer.enabled);
        }
    }

    [Fact]
    public void ShadowFollowsItsObjectJustAboveTheGround()
    {
        // The ground's top is at y 0, so the shadow sits 0.005 above it under the ball. A platform
        // 2 tall centred at y 1 tops out at 2, giving 2.005.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20)).gameObject.layer = 10;
        var ball = Make("Ball", new Vector3(1, 3, 2));
        var shadow = Make("Shadow", new Vector3(7, 7, 7)).AddComponent<ShadowLink>();
        shadow.shadowingObject = ball.transform;
        Steps(1);
        Is(new Vector3(1, 0.005f, 2), shadow.transform.position);
        ball.transform.position = new Vector3(4, 5, -1);
        Steps(1);
        Is(new Vector3(4, 0.005f, -1), shadow.transform.position);
        Box("Platform", new Vector3(4, 1, -1), new Vector3(2, 2, 2));
        ball.transform.position = new Vector3(4, 3, -1);
        Steps(1);
        Is(new Vector3(4, 2.005f, -1), shadow.transform.position);
    }

    [Fact]
    public void ColourChangersTakeTheGroundColourBelow()
    {
        // The 2 by 2 map holds black, red, green and blue. Once ends at their mean, 0.25 per
        // channel, and keeps it after the move. Every reads pure red at 1,-1 and 0.5 red at 0,-1,
        // so it samples again each frame.
        var ground = Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(4, 1, 4)).gameObject;
        ground.layer = 8;
        var map = new Texture2D(2, 2);
        map.SetPixels(new[] { new Color(0, 0, 0), new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1) });
        ground.AddComponent<MeshRenderer>().material.SetTexture("_MainTex", map);
        // The test expects these colours even though the Glass box lies between the objects and
        // the ground.
        Box("Glass", new Vector3(0, 0.5f, 0), new Vector3(4, 0.1f, 4));
        var once = Make("Once", new Vector3(0, 1, 0));
        once.AddComponent<MeshRenderer>();
        once.AddComponent<ColorChangerOnceGI>();
        var every = Make("Every", new Vector3(1, 1, -1));
        every.AddComponent<MeshRenderer>();
        every.AddComponent<ColorChangerObjectsGI_everyFrame>();
        Steps(1);
        Is(new Color(0.25f, 0.25f, 0.25f, 1), once.renderer.material.GetColor("_Emission"));
        Is(new Color(1, 0, 0), every.renderer.material.GetColor("_Emission"));
        once.transform.position = every.transform.position = new Vector3(0, 1, -1);
        Steps(1);
        Is(new Color(0.25f, 0.25f, 0.25f, 1), once.renderer.material.GetColor("_Emission"));
        Is(new Color(0.5f, 0, 0), every.renderer.material.GetColor("_Emission"));
    }
}
