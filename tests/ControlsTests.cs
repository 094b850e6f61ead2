/*
 * Exercises the touch, joystick, button, keyboard-and-mouse and pause-menu controls against the
 * test engine, one scene per test. The constructor clears the engine and every static field the
 * controls publish or count, then lays a 50 by 50 ground box, so no test sees another test's
 * movement, look, jump, menu or bullet state. Stick builds a 128-pixel GUI texture carrying one
 * control, and Prefab builds a bullet template whose KillBullet lets Bullets count shots.
 * EditorPlayer builds a keyboard-and-mouse player with input already held and one step already
 * run. Each test feeds touches through Level.Touch, advances with Steps and checks published
 * statics, rigidbody velocities, transforms or textures.
 */
using UnityEngine;
using Xunit;
using static Helpers;
using static Level;

/// <summary>The player controls.</summary>
public class ControlsTests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, but static fields outlive it. Every published
    /// static is therefore reset here; leaving one set would carry a previous test's movement,
    /// look, jump, menu or bullet count into this one.
    /// </summary>
    public ControlsTests()
    {
        Engine.Reset();
        MyJoystick.MOVEMENT = MyJoystick.LOOK = MoveJoystick.MOVEMENT = LookJoystick.LOOK = Vector3.zero;
        Jump.JUMP = "Stay";
        HardwareButtons.isMenu = false;
        KeyShoot.bulletNumber = ButtonShoot.bulletNumber = TouchShoot.bulletNumber = 0;
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(50, 1, 50));
    }


    /// <summary>
    /// Adds a GUI texture with a 128 by 128 inset whose left edge is x, then attaches the control T
    /// to it. The tests aim their touch coordinates at these insets.
    /// </summary>
    static T Stick<T>(string name, float x = 0) where T : Component
    {
        var gui = Gui(name);
        gui.pixelInset = new Rect(x, 0, 128, 128);
        return gui.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Bullets counts KillBullet components, and the tests expect zero before any shot, so only
    /// fired copies of this template add to the count.
    /// </summary>
    static GameObject Prefab()
    {
        var bullet = Engine.Prefab(Make("Bullet", Vector3.zero));
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<KillBullet>();
        return bullet;
    }

    static int Bullets() => Object.FindObjectsOfType(typeof(KillBullet)).Length;

    [Fact]
    public void MyJoystickSchemeMovesTurnsPitchesAndJumps()
    {
        var player = Make("Player", new Vector3(0, 1, 0));
        player.AddComponent<RigidbodyFPSControllerTouch>();
        player.AddComponent<PlayerLook>();
        var cam = Make("Camera", new Vector3(0, 0.5f, 0), player);
        cam.AddComponent<CameraLook>();
        var left = Stick<MyJoystick>("Left");
        var right = Stick<MyJoystick>("Right");
        left.joystickArea = right.joystickArea = new Vector2(200, 200);
        right.isRight = true;
        Stick<Jump>("Jump").guiY = 300;
        // One step before any touch lets every control run its first frame.
        Steps(1);

        // A 60-pixel upward drag from the 100,100 start yields 0.3 forward, which is 60 over the
        // 200-pixel joystickArea.
        Level.Touch(At(100, 100, TouchPhase.Began));
        Level.Touch(At(100, 160));
        Assert.Equal(0.3f, MyJoystick.MOVEMENT.z, 4);
        // A further frame of the same held touch brings the rigidbody to forward speed 3.
        Level.Touch(At(100, 160));
        Assert.Equal(3, player.rigidbody.velocity.z, 3);

        // A touch starting at x 700 lands on the right stick, set with isRight. Forty frames held
        // 100 pixels right and 100 up keep LOOK at 2,0,2. The player turns to between 60 and 100
        // degrees of yaw, and the camera ends at pitch 300 while sharing the player's yaw.
        Level.Touch(At(700, 100, TouchPhase.Began));
        for (int i = 0; i < 40; i++) Level.Touch(At(800, 200));
        Is(new Vector3(2, 0, 2), MyJoystick.LOOK);
        Assert.InRange(player.transform.eulerAngles.y, 60, 100);
        Is(new Vector3(300, player.transform.eulerAngles.y, 0), cam.transform.eulerAngles);

        // A new touch at 700,400 hits the Jump control placed at guiY 300. JUMP switches to Jump,
        // and the right stick's LOOK drops back to zero.
        Level.Touch(At(700, 400, TouchPhase.Began));
        Assert.Equal("Jump", Jump.JUMP);
        Is(Vector3.zero, MyJoystick.LOOK);
        // OnCollisionStay grounds the player before the held touch launches it. The expected
        // vertical speed is the square root of 40 minus 10 times 0.02.
        player.SendMessage("OnCollisionStay");
        Level.Touch(At(700, 400, TouchPhase.Stationary));
        Assert.Equal(Mathf.Sqrt(40) - 10 * 0.02f, player.rigidbody.velocity.y, 3);

        // An empty touch list releases every finger, and after 100 steps MOVEMENT must be back at
        // zero.
        Level.Touch();
        Steps(100);
        Assert.Equal(0, MyJoystick.MOVEMENT.z, 4);
    }

    [Fact]
    public void MoveAndLookJoysticksPublishOffsetsAndRestAtZero()
    {
        var move = Stick<MoveJoystick>("Move");
        var look = Stick<LookJoystick>("Look");
        Steps(1);
        // Both thumbs land in the same frame, each on its own stick, and both drag 60 right and 40
        // up. Each stick publishes 0.2,0,0.2.
        Level.Touch(At(100, 100, TouchPhase.Began), At(700, 100, TouchPhase.Began));
        Level.Touch(At(160, 140), At(760, 140));
        Is(new Vector3(0.2f, 0, 0.2f), MoveJoystick.MOVEMENT);
        Is(new Vector3(0.2f, 0, 0.2f), LookJoystick.LOOK);

        // One frame after release, the move knob still sits two thirds of the way along the drag
        // from its 36,36 rest: 40 of 60 and 26.6667 of 40. After 200 steps the look knob is back
        // at 636,36 and both offsets are zero.
        Level.Touch();
        Is(new Rect(36 + 40, 36 + 26.6667f, 128, 128), move.GetComponent<GUITexture>().pixelInset);
        Steps(200);
        Is(new Rect(636, 36, 128, 128), look.GetComponent<GUITexture>().pixelInset);
        Is(Vector3.zero, MoveJoystick.MOVEMENT);
        Is(Vector3.zero, LookJoystick.LOOK);
    }

    [Fact]
    public void EachThumbKeepsItsOwnStickWhateverOrderTheyLandAndLift()
    {
        Stick<MoveJoystick>("Move");
        Stick<LookJoystick>("Look");
        // The move thumb lands first, and the look thumb lands a frame later as the second touch.
        // The look stick reports zero until its own thumb moves.
        Level.Touch(At(100, 100, TouchPhase.Began));
        Level.Touch(At(100, 100), At(700, 100, TouchPhase.Began));
        Is(Vector3.zero, LookJoystick.LOOK);
        Level.Touch(At(100, 100), At(760, 140));
        // Lifting the look thumb while the move thumb keeps moving must not change which touch
        // drives the move stick. One frame later LOOK has decayed to 0.2 divided by 2.25 rather
        // than snapping to zero, and 100 steps bring it to zero.
        Level.Touch(At(130, 100), At(760, 140, TouchPhase.Ended));
        Level.Touch(At(160, 140));
        Is(new Vector3(0.2f, 0, 0.2f), MoveJoystick.MOVEMENT);
        Is(new Vector3(0.2f / 2.25f, 0, 0.2f / 2.25f), LookJoystick.LOOK);
        Steps(100);
        Is(Vector3.zero, LookJoystick.LOOK);
        // The move thumb lifts in the same frame that a new finger lands on the look side.
        Level.Touch(At(160, 140, TouchPhase.Ended), At(700, 100, TouchPhase.Began));
        Level.Touch(At(700, 100));
        Steps(100);
        Is(Vector3.zero, MoveJoystick.MOVEMENT);
        Is(Vector3.zero, LookJoystick.LOOK);

        // Canceled touches must release both sticks just as Ended ones do. Later touches at 400
        // and 450, outside both sticks, must capture neither.
        Level.Touch(At(100, 100, TouchPhase.Began), At(700, 100, TouchPhase.Began));
        Level.Touch(At(160, 140, TouchPhase.Canceled), At(760, 140, TouchPhase.Canceled));
        Level.Touch(At(400, 300), At(450, 300));
        Steps(100);
        Is(Vector3.zero, MoveJoystick.MOVEMENT);
        Is(Vector3.zero, LookJoystick.LOOK);
    }

    [Fact]
    public void JumpAndShootZonesSeeTheirFingerWhateverItsIndex()
    {
        Stick<Jump>("Jump").guiY = 300;
        var h = Stick<h>("H");
        h.guiY = 200; h.bulletPrefab = Prefab().transform;
        Make("Gun", Vector3.zero);
        Steps(1);
        // The jump finger is listed first here and second in the next frame. The 100,100 touch
        // adds no bullet. In the next frame a finger at 100,300 adds one, and the 700,100 touch
        // misses the jump zone, so JUMP returns to Stay.
        Level.Touch(At(700, 400, TouchPhase.Began), At(100, 100, TouchPhase.Began));
        Assert.Equal("Jump", Jump.JUMP);
        Assert.Equal(0, Bullets());
        Level.Touch(At(100, 300, TouchPhase.Began), At(700, 100, TouchPhase.Began));
        Assert.Equal("Stay", Jump.JUMP);
        Assert.Equal(1, Bullets());
    }

    [Fact]
    public void JoysticksDrivePlayerAndCameraAndTheButtonJumps()
    {
        // Player_FPS and Camera_FPS act here because the platform is set to the phone player.
        // PlayerAndCameraFpsRemoveThemselvesOnAndroid leaves the platform unset.
        Application.platform = RuntimePlatform.IPhonePlayer;
        var player = Make("Player", Vector3.zero);
        player.AddComponent<Rigidbody>();
        var fps = player.AddComponent<Player_FPS>();
        var cam = Make("Camera", new Vector3(0, 1, 0), player).AddComponent<Camera_FPS>();
        var move = Stick<Joystick>("Move");
        var turn = Stick<Joystick>("Turn", 300);
        var pad = Stick<JoystickPad>("Pad");
        move.radius = turn.radius = pad.radius = 100;
        move.deadZoneRadius = turn.deadZoneRadius = pad.deadZoneRadius = 5;
        fps.movementJoystick = cam.movementJoystick = move;
        fps.rotationJoystick = cam.cameraJoystick = turn;
        fps.groundSpeed = 100; fps.sideStepFactor = 0.5f; fps.jumpSpeed = 500; fps.touchHorizontalRotationSpeed = 100;
        cam.rotationLimit = new Vector2(30, -30);
        cam.touchRotationSpeed = 1000;
        cam.headBobEnabled = true; cam.headBobDistance = new Vector2(0.1f, 0.1f); cam.headBobSpeed = 10;
        var button = Stick<Button>("JumpButton", 300);
        button.target = fps; button.message = "Jump";
        button.buttonUpTexture = new Texture2D(1, 1); button.buttonDownTexture = new Texture2D(1, 1);
        Steps(1);
        // A contact with an upward normal grounds the player for the jump that follows.
        player.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { normal = Vector3.up } } });
        // The move stick keeps its 0,0 inset, while the button ends at 672,200.
        Is(new Rect(0, 0, 128, 128), move.GetComponent<GUITexture>().pixelInset);
        Is(new Rect(672, 200, 128, 128), button.GetComponent<GUITexture>().pixelInset);

        Level.Touch(At(64, 64, TouchPhase.Began), At(736, 64, TouchPhase.Began));
        // A 3 by 2 offset lies inside the 5-pixel deadZoneRadius, so move reads zero. Pad shares
        // move's position, sees the same finger and also reads zero.
        Level.Touch(At(67, 66), At(736 + 30, 64 + 40));
        Is(Vector3.zero, move.GetAxis());
        Is(Vector3.zero, pad.GetAxis());
        // Move drags 30,40, which is length 50 against the 100 radius, giving 0.3,0.4. Turn drags
        // 300,400, length 500, and is clamped to the unit direction 0.6,0.8.
        Level.Touch(At(94, 104), At(736 + 300, 64 + 400));
        Is(new Vector3(0.6f, 0.8f, 0), turn.GetAxis());
        Is(new Vector3(0.3f, 0.4f, 0), move.GetAxis());
        Is(new Vector3(0.3f, 0.4f, 0), pad.GetAxis());
        Steps(5);
        Assert.True(player.rigidbody.velocity.z > 0 && player.rigidbody.velocity.x > 0);
        Assert.InRange(player.transform.eulerAngles.y, 3, 10);
        // Pitch stops at 30, the rotationLimit, and head bob has moved the camera off 0,1,0.
        Assert.Equal(30, cam.transform.localEulerAngles.x, 3);
        Assert.NotEqual(new Vector3(0, 1, 0), cam.transform.localPosition);

        float vy = player.rigidbody.velocity.y;
        // The touch at 736,232 lies inside the button's 672 to 800 by 200 to 328 box. Pressing
        // shows buttonDownTexture. The next step adds jumpSpeed 500 times 0.02 to vertical speed,
        // and Ended restores buttonUpTexture.
        Level.Touch(At(736, 232, TouchPhase.Began));
        Assert.Same(button.buttonDownTexture, button.GetComponent<GUITexture>().texture);
        Steps(1);
        Assert.Equal(vy + 500 * 0.02f, player.rigidbody.velocity.y, 3);
        Level.Touch(At(736, 232, TouchPhase.Ended));
        Assert.Same(button.buttonUpTexture, button.GetComponent<GUITexture>().texture);
    }

    [Fact]
    public void APadLetsGoOfATouchThatAnotherPadTakes()
    {
        var left = Stick<JoystickPad>("Left");
        var right = Stick<JoystickPad>("Right", 300);
        left.radius = right.radius = 100;
        Steps(1);
        // The right pad's touch begins alone. When a second finger begins on the left pad, the
        // right finger moves 30 pixels, giving 0.3 of its 100 radius. The left pad stays at zero
        // instead of taking that touch.
        Level.Touch(At(736, 64, TouchPhase.Began));
        Level.Touch(At(64, 64, TouchPhase.Began), At(766, 64));
        Is(Vector3.zero, left.GetAxis());
        Is(new Vector3(0.3f, 0, 0), right.GetAxis());
    }

    [Fact]
    public void PlayerAndCameraFpsRemoveThemselvesOnAndroid()
    {
        // The platform is not set, so it stays as Engine.Reset leaves it. After one step both
        // components must be gone.
        var player = Make("Player", Vector3.zero);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Player_FPS>();
        player.AddComponent<Camera_FPS>();
        Steps(1);
        Assert.Null(player.GetComponent<Player_FPS>());
        Assert.Null(player.GetComponent<Camera_FPS>());
    }

    /// <summary>
    /// Builds a grounded keyboard-and-mouse player and holds Vertical 1, Mouse X 2, Mouse Y 3,
    /// Fire1 and Jump. It runs one step before returning, so callers see that first frame's
    /// results, and the platform chosen beforehand decides whether anything happens.
    /// </summary>
    GameObject EditorPlayer()
    {
        var player = Make("Player", Vector3.zero);
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        player.AddComponent<PhysicsFPSWalker>();
        var cam = Make("Camera", Vector3.up, player).AddComponent<CameraMouseLookY>();
        player.AddComponent<KeyShoot>().bulletPrefab = Prefab().transform;
        Make("Gun", Vector3.forward);
        player.SendMessage("OnCollisionEnter");
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Mouse X", 2);
        Input.SetAxis("Mouse Y", 3);
        Input.Press("Fire1");
        Input.Press("Jump");
        Steps(1);
        return player;
    }

    [Fact]
    public void EditorKeysAndMouseWalkTurnJumpPitchAndShoot()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        var player = EditorPlayer();
        var rb = player.rigidbody;
        // After the first step there is no vertical speed, speed is 8 times 0.02, yaw is 10 and
        // camera pitch is 345. Blt1 has spawned and the shot sound is playing.
        Assert.Equal(0, rb.velocity.y);
        Assert.Equal(8 * 0.02f, rb.velocity.magnitude, 4);
        Is(new Vector3(0, 10, 0), player.transform.eulerAngles);
        Is(new Vector3(345, 10, 0), GameObject.Find("Camera").transform.eulerAngles);
        Assert.NotNull(GameObject.Find("Blt1"));
        Assert.True(player.audio.isPlaying);

        // After seven more steps, one Jump press still leaves vertical speed at zero; only the
        // next press sets it to 5. A velocity set by hand then passes through a step unchanged.
        Steps(7);
        Input.Press("Jump");
        Steps(1);
        Assert.Equal(0, rb.velocity.y);
        Input.Press("Jump");
        Steps(1);
        Assert.Equal(5, rb.velocity.y);
        rb.velocity = new Vector3(0, 0, 7);
        Steps(1);
        Is(new Vector3(0, 0, 7), rb.velocity);
    }

    [Fact]
    public void EditorControlsDoNothingOnAnotherPlatform()
    {
        // Without the editor platform nothing moves or turns, KeyShoot removes itself and no
        // bullet is made.
        var player = EditorPlayer();
        Is(Vector3.zero, player.rigidbody.velocity);
        Assert.Equal(Quaternion.identity, player.transform.rotation);
        Assert.Null(player.GetComponent<KeyShoot>());
        Assert.Equal(0, Bullets());
    }

    [Fact]
    public void TouchButtonsShootBullets()
    {
        // Screen.height turns the top-origin mouse y of 250 into 480 minus 250.
        Screen.height = 480;
        var player = Make("_Player", Vector3.zero);
        player.AddComponent<AudioSource>();
        var gun = Make("Gun", new Vector3(0, 1, 1));
        // The gun is turned 90 degrees about y, so a bullet sent along its forward flies along +x
        // at 10.
        gun.transform.Rotate(0, 90, 0);
        var bullet = Prefab().transform;
        var h = Stick<h>("H");
        h.guiY = 200; h.bulletPrefab = bullet;
        var buttonShoot = player.AddComponent<ButtonShoot>();
        buttonShoot.bulletPrefab = bullet;
        var touchShoot = player.AddComponent<TouchShoot>();
        touchShoot.bulletPrefab = bullet;
        Steps(1);

        // A Began touch at 100,300 and its Stationary frame fire one bullet between them. A touch
        // at 100,100 fires none, and a new Began at 100,300 fires the second.
        Level.Touch(At(100, 300, TouchPhase.Began));
        Level.Touch(At(100, 300, TouchPhase.Stationary));
        Assert.Equal(1, Bullets());
        Steps(1);
        Is(new Vector3(10, 0, 0), ((KillBullet)Object.FindObjectsOfType(typeof(KillBullet))[0]).rigidbody.velocity);
        Level.Touch(At(100, 100, TouchPhase.Began));
        Level.Touch(At(100, 300, TouchPhase.Began));
        Assert.Equal(2, Bullets());

        Level.Touch();
        // Pressing the mouse at 700,230 fires nothing until it is released. The shot after release
        // is named Blt1 because bulletNumber was reset.
        Input.mousePosition = new Vector3(700, 480 - 250);
        Input.Press("mouse0");
        Steps(1);
        Assert.Equal(2, Bullets());
        Input.Release("mouse0");
        Steps(1);
        Assert.NotNull(GameObject.Find("Blt1"));

        // Calling Shoot directly raises the count to 4 and plays the shot sound, and Blt1 is found
        // at the gun position 0,1,1.
        touchShoot.Shoot();
        Is(new Vector3(0, 1, 1), GameObject.Find("Blt1").transform.position);
        Assert.Equal(4, Bullets());
        Assert.True(player.audio.isPlaying);
    }

    [Fact]
    public void PauseMenuOpensClosesLoadsTitleAndQuits()
    {
        MainCamera();
        Buttons("MenuMenu", "MenuBG", "MenuExit");
        Box("Far", new Vector3(0, 0, 11), Vector3.one);
        var menu = Make("Menu", new Vector3(0, 3, 0));
        menu.AddComponent<HardwareButtons>();
        var buttons = menu.AddComponent<MenuButtons>();
        Steps(1);

        // Holding Menu for two steps opens the menu and lowers it from y 3 to 2. Escape then
        // closes it and raises it back.
        Input.Press(KeyCode.Menu);
        Steps(2);
        Assert.True(HardwareButtons.isMenu);
        Assert.Equal(2, menu.transform.localPosition.y, 4);
        Input.Release(KeyCode.Menu);
        Input.Press(KeyCode.Escape);
        Steps(1);
        Input.Release(KeyCode.Escape);
        Assert.False(HardwareButtons.isMenu);
        Assert.Equal(3, menu.transform.localPosition.y, 4);

        // Two PopMenu calls in a row leave the menu open at y 2. A Began tap on MenuBG followed by
        // a Stationary one closes it only once, back at 3.
        buttons.PopMenu();
        buttons.PopMenu();
        Assert.Equal(2, menu.transform.localPosition.y, 4);
        Tap("MenuBG");
        Tap("MenuBG", TouchPhase.Stationary);
        Assert.False(HardwareButtons.isMenu);
        Assert.Equal(3, menu.transform.localPosition.y, 4);

        // A tap on the Far box, away from every button, does nothing. MenuExit quits, and MenuMenu
        // loads Title and clears isMenu.
        Tap("Far");
        Assert.False(Application.quit);
        Tap("MenuExit");
        Assert.True(Application.quit);
        HardwareButtons.isMenu = true;
        Tap("MenuMenu");
        Assert.Equal("Title", Application.loadedLevelName);
        Assert.False(HardwareButtons.isMenu);
    }
}
