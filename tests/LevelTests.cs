/*
 * Runs the touch controls, battery pickups, door and exit inside the full level from Level.Build.
 * Test parallelization is disabled because the engine, the level and static counters are shared,
 * and parallel tests would interfere. The constructor resets the static menu, bullet and trophy
 * counters, builds the level and sets the screen density. It then takes one 0.02-second step so
 * every component has run once before a test touches it.
 */
using UnityEngine;
using Xunit;
using static Helpers;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Touch controls, batteries and the level exit in the example's level.</summary>
public class LevelTests
{
    readonly Level level;

    public LevelTests()
    {
        HardwareButtons.isMenu = false;
        TouchShoot.bulletNumber = 0;
        TrophyStatus.TRPICKED = 0;
        level = Level.Build();
        Screen.dpi = 436;
        Engine.Step(0.02f);
    }

    [Fact]
    public void TouchJoyPlacesButtonsMovesTurnsShootsJumpsAndOpensTheMenu()
    {
        var joy = level.touchJoy;
        // The buttons are 256 pixels square. The touches below at 100,450, 600,450 and 50,300 fall
        // inside the shoot, jump and menu insets respectively.
        Assert.Equal(new Rect(504, 400, 256, 256), joy.jumpButton.pixelInset);
        Assert.Equal(new Rect(40, 400, 256, 256), joy.shootButton.pixelInset);
        Assert.Equal(new Rect(-6, 224, 256, 256), joy.menuButton.pixelInset);

        // An 80-pixel upward drag on the left stick must push the player forward with no sideways
        // speed.
        Level.Touch(At(200, 100, TouchPhase.Began));
        Level.Touch(At(200, 180));
        Level.Touch(At(200, 180));
        var v = level.player.rigidbody.velocity;
        Assert.True(v.z > 0.1f && System.Math.Abs(v.x) < 1e-4f, v.ToString());
        Level.Touch();

        // Ten frames dragging up and right on the right side turn the player between 1 and 90
        // degrees of yaw and hold camera pitch at 300.
        Level.Touch(At(600, 100, TouchPhase.Began));
        for (int i = 1; i <= 10; i++) Level.Touch(At(600 + 10 * i, 100 + 40 * i));
        Assert.InRange(level.player.transform.eulerAngles.y, 1, 90);
        Assert.Equal(300, level.camera.transform.eulerAngles.x, 2);
        Level.Touch();

        Level.Touch(At(100, 450, TouchPhase.Began));
        Assert.Equal("Blt1", GameObject.Find("Blt1").name);
        Assert.True(level.player.audio.isPlaying);

        level.player.rigidbody.velocity = Vector3.zero;
        Level.Touch(At(600, 450, TouchPhase.Began));
        Assert.Equal(4, level.player.rigidbody.velocity.y);

        float menuY = level.menu.transform.localPosition.y;
        // Opening the menu lowers it by one unit.
        Level.Touch(At(50, 300, TouchPhase.Began));
        Assert.True(HardwareButtons.isMenu);
        Assert.Equal(menuY - 1, level.menu.transform.localPosition.y, 4);
    }

    [Fact]
    public void TouchJoyKeepsAStickFingerPastAButtonAndStopsTurningWhenTheFingerIsLost()
    {
        var joy = level.touchJoy;
        // Once the button finger lands, the stick finger is listed second, yet the knob keeps
        // following it. Its 100-pixel rise leaves JoyLeft at -28 plus 100 while the button still
        // fires Blt1.
        Level.Touch(At(200, 100, TouchPhase.Began));
        Level.Touch(At(200, 180));
        Level.Touch(At(100, 450, TouchPhase.Began), At(200, 190));
        Level.Touch(At(100, 450, TouchPhase.Stationary), At(200, 200));
        Assert.NotNull(GameObject.Find("Blt1"));
        Assert.Equal(-28 + 100, joy.JoyLeft.pixelInset.y);
        Level.Touch();

        // The look finger slides far left and ends. After 50 settling steps, yaw must not change
        // over the next 50, so turning stops once the finger is gone.
        Level.Touch(At(600, 100, TouchPhase.Began));
        Level.Touch(At(610, 140));
        Level.Touch(At(380, 140));
        Level.Touch(At(380, 140, TouchPhase.Ended));
        Level.Touch();
        Steps(50);
        float yaw = level.player.transform.eulerAngles.y;
        Steps(50);
        Assert.Equal(yaw, level.player.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void TouchJoyIgnoresTouchesWhileTheMenuIsOpen()
    {
        // With isMenu set, the shoot touch and the stick drag must move nothing and fire nothing.
        HardwareButtons.isMenu = true;
        Level.Touch(At(100, 450, TouchPhase.Began));
        Level.Touch(At(200, 100, TouchPhase.Began));
        Level.Touch(At(200, 180));
        Level.Touch(At(200, 180));
        Assert.Null(GameObject.Find("Blt1"));
        Assert.Equal(Vector3.zero, level.player.rigidbody.velocity);
    }

    [Fact]
    public void LevelLoaderSavesTwoWithTheTrophyAndLoadsTheNextLevel()
    {
        // The exit saves TRPICKED 2 under level01, clears the battery count and loads C02.
        TrophyStatus.TRPICKED = 2;
        BatteryStatus.BATPICKED = 4;
        level.exit.SendMessage("OnTriggerEnter", level.playerCollider);
        Assert.Equal(2, PlayerPrefs.GetInt("level01"));
        Assert.Equal(0, BatteryStatus.BATPICKED);
        Assert.Equal("C02", Application.loadedLevelName);
    }

    [Fact]
    public void LevelLoaderIgnoresANonPlayer()
    {
        // A crate entering the exit saves nothing and loads nothing.
        level.exit.SendMessage("OnTriggerEnter", Level.Box("Crate", Vector3.zero, Vector3.one));
        Assert.Equal(-1, PlayerPrefs.GetInt("level01", -1));
        Assert.Null(Application.loadedLevelName);
    }

    [Fact]
    public void BatteriesCountPlaceTheHudAndOpenTheDoorOnce()
    {
        // The HUD sits 170 in from the right edge and 12 down from the top of an 800 by 480
        // screen.
        Assert.Equal(new Rect(800 - 256 - 170, 480 - 128 - 12, 256, 128), level.hud.GetComponent<GUITexture>().pixelInset);
        var status = level.hud.GetComponent<BatteryStatus>();
        var hud = level.hud.GetComponent<GUITexture>();
        var textures = new[] { status.B01, status.B02, status.B03 };
        // Each pickup raises BATPICKED by one and plays a one-shot sound. The battery is gone
        // after a step and the HUD shows the matching texture, B01 to B03. After all three the
        // door plays DoorOpen and the count reads 4.
        for (int i = 0; i < 3; i++)
        {
            var pick = level.batteries[i].transform.GetComponentsInChildren(typeof(BatteryPick))[0];
            pick.gameObject.SendMessage("OnTriggerEnter", level.playerCollider);
            Assert.Equal(i + 1, BatteryStatus.BATPICKED);
            Assert.True(GameObject.Find("One shot audio").audio.isPlaying);
            Engine.Step(0.02f);
            Assert.False(level.batteries[i]);
            Assert.Same(textures[i], hud.texture);
        }
        Assert.True(level.door.animation.IsPlaying("DoorOpen"));
        Assert.Equal(4, BatteryStatus.BATPICKED);
    }
}
