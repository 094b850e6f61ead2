/*
 * Exercises the world scripts (lifts, pushers, floaters, spawner and destroyer, ball, bullets,
 * collision sound, animation triggers, floor buttons and touch) against a stepped engine. xUnit
 * builds a new WorldTests for every test, so the constructor resets the engine and the static
 * bridge status and makes three rigid boxes: a Player-tagged one with an AudioSource, a
 * Dynamic-tagged one and an untagged crate. Tests deliver contacts with SendMessage, advance time
 * with Engine.Step or Steps, and then read velocities, scales, texture offsets, audio and
 * animation state.
 */
using UnityEngine;
using Xunit;
using static Helpers;
using static Level;

/// <summary>The world mechanics.</summary>
public class WorldTests
{
    readonly GameObject player, dynamic, crate;

    public WorldTests()
    {
        Engine.Reset();
        // bridgeStatus is static, so it would otherwise carry over between tests. "out" matches
        // the bridgeString that FloorButton gives button3Dmodified, so the out button works unless
        // a test changes this value first.
        R11_Bridge.bridgeStatus = "out";
        player = Body("_Player", "Player", Vector3.zero);
        // The floor-button test expects the action sound on this player source, not on the
        // button's own AudioSource.
        player.AddComponent<AudioSource>();
        dynamic = Body("Dynamic", "Dynamic", new Vector3(5, 0, 0));
        crate = Body("Crate", "Untagged", new Vector3(-5, 0, 0));
    }

    /// <summary>
    /// The Rigidbody lets the scripts apply forces to the box and lets tests read its velocity
    /// afterwards.
    /// </summary>
    static GameObject Body(string name, string tag, Vector3 position)
    {
        var go = Box(name, position, Vector3.one).gameObject;
        go.tag = tag;
        go.AddComponent<Rigidbody>();
        return go;
    }

    /// <summary>Sends the contact, steps one second and returns the velocity that it gave, then stops the body.</summary>
    static Vector3 Pushed(GameObject by, string message, GameObject body)
    {
        by.SendMessage(message, message.StartsWith("OnCollision") ? new Collision { collider = body.collider, relativeVelocity = Vector3.up } : body.collider);
        // Collision messages get a Collision that carries the body's collider and an upward
        // relativeVelocity. Trigger messages get the bare collider.
        return Pushed(body);
    }

    /// <summary>
    /// Callers can also use this overload alone to measure forces that a body's own components
    /// apply without any contact.
    /// </summary>
    static Vector3 Pushed(GameObject body)
    {
        Engine.Step(1);
        var v = body.rigidbody.velocity;
        // Zeroing the velocity after reading it keeps one push out of the next check. For example,
        // the player leaves Elevator at (0,150,0) but is at rest again before ElevatorZ pushes it.
        body.rigidbody.velocity = Vector3.zero;
        return v;
    }

    /// <summary>
    /// Returns the GameObject, not the component, so callers that must set fields use GetComponent.
    /// </summary>
    static GameObject With<T>(string name, Vector3 position = default) where T : Component
    {
        var go = Make(name, position);
        go.AddComponent<T>();
        return go;
    }

    [Fact]
    public void LiftsAndPushersGiveTheirForces()
    {
        var elevator = With<Elevator>("Elevator");
        var elevatorZ = With<ElevatorZ>("ElevatorZ");
        var custom = With<ElevatorCustom>("ElevatorCustom");
        // These two fields show up as the x of the enter velocity (10,150,0) and the z of the stay
        // velocity (0,100,20).
        custom.GetComponent<ElevatorCustom>().xStart = 10;
        custom.GetComponent<ElevatorCustom>().zContinue = 20;
        var push = With<Push>("Push");
        var spring = With<JumpSpring>("JumpSpring");
        var sphereJump = With<SphereJump>("SphereJump");
        // Enter gives 150 up and stay gives 100 up. ElevatorZ adds 15 on z only on stay, Push
        // gives 200 on x for both enter and stay, JumpSpring throws even the untagged crate, and
        // SphereJump reacts to a collision rather than a trigger.
        Is(new Vector3(0, 150, 0), Pushed(elevator, "OnTriggerEnter", player));
        Is(new Vector3(0, 100, 0), Pushed(elevator, "OnTriggerStay", dynamic));
        Is(new Vector3(0, 150, 0), Pushed(elevatorZ, "OnTriggerEnter", dynamic));
        Is(new Vector3(0, 100, 15), Pushed(elevatorZ, "OnTriggerStay", player));
        Is(new Vector3(10, 150, 0), Pushed(custom, "OnTriggerEnter", player));
        Is(new Vector3(0, 100, 20), Pushed(custom, "OnTriggerStay", dynamic));
        Is(new Vector3(200, 0, 0), Pushed(push, "OnTriggerEnter", dynamic));
        Is(new Vector3(200, 0, 0), Pushed(push, "OnTriggerStay", dynamic));
        Is(new Vector3(3000, 500, 500), Pushed(spring, "OnTriggerEnter", crate));
        Is(new Vector3(0, 5000, 0), Pushed(sphereJump, "OnCollisionEnter", player));
    }

    [Fact]
    public void LiftsAndPushersIgnoreTheTagsTheyDoNotCheck()
    {
        // Every lift leaves the untagged crate at rest on both enter and stay. Push ignores the
        // player and SphereJump ignores the Dynamic body.
        foreach (var lift in new[] { With<Elevator>("Elevator"), With<ElevatorZ>("ElevatorZ"), With<ElevatorCustom>("ElevatorCustom") })
        {
            Is(Vector3.zero, Pushed(lift, "OnTriggerEnter", crate));
            Is(Vector3.zero, Pushed(lift, "OnTriggerStay", crate));
        }
        Is(Vector3.zero, Pushed(With<Push>("Push"), "OnTriggerStay", player));
        Is(Vector3.zero, Pushed(With<SphereJump>("SphereJump"), "OnCollisionEnter", dynamic));
    }

    [Fact]
    public void FloatersLiftBodies()
    {
        dynamic.AddComponent<Floater>();
        crate.AddComponent<FloaterLimit>();
        var buoy = player.AddComponent<buoyancyFloater>();
        buoy.floatHeight = 2;
        buoy.bounceDamp = 0.05f;
        // The player starts at y -1, below its float height of 2, and is expected to gain 1.5 ×
        // 9.81 upward in one second from rest.
        player.transform.position = new Vector3(0, -1, 0);
        Engine.Step(1);
        Is(new Vector3(0, 50, 0), dynamic.rigidbody.velocity);
        Is(new Vector3(0, 50, 0), crate.rigidbody.velocity);
        Is(new Vector3(0, 9.81f * 1.5f, 0), player.rigidbody.velocity);
        player.rigidbody.velocity = new Vector3(0, 10, 0);
        Is(new Vector3(0, 10 + 9.81f, 0), Pushed(player));
        // Moving the buoyancy centre to (0,0,1) and tipping the body -90° about x changes the
        // expected one-second result to exactly 9.81 up.
        buoy.buoyancyCentreOffset = new Vector3(0, 0, 1);
        player.transform.Rotate(-90, 0, 0);
        Is(new Vector3(0, 9.81f, 0), Pushed(player));
    }

    [Fact]
    public void FloatersDoNotLiftAboveTheirHeight()
    {
        crate.AddComponent<FloaterLimit>();
        // Both bodies start above their float height of 2. They are stepped twice without zeroing
        // in between and must still have no velocity.
        crate.transform.position = new Vector3(0, 5, 0);
        player.AddComponent<buoyancyFloater>().floatHeight = 2;
        player.transform.position = new Vector3(0, 3, 0);
        Engine.Step(1);
        Is(Vector3.zero, Pushed(crate));
        Is(Vector3.zero, Pushed(player));
    }

    [Fact]
    public void SpawnerSpawnsSpheresAndTheDestroyerRemovesAllButThePlayer()
    {
        var sphere = Engine.Prefab(Make("Sphere", Vector3.zero));
        sphere.AddComponent<Rigidbody>();
        // The collider is what lets the destroyer below receive first.collider.
        sphere.AddComponent<BoxCollider>();
        var spawner = With<SphereSpawner>("Spawner", new Vector3(1, 2, 3)).GetComponent<SphereSpawner>();
        spawner.sphereObject = sphere.transform;
        // Expected timing per half-second call: the first sphere appears at the spawner's
        // position, then gets an x velocity within ±200 and no y. Only one sphere exists after
        // four calls, and a second appears on the fifth.
        Steps(1, 0.5f);
        var first = GameObject.Find("Sphere");
        Is(new Vector3(1, 2, 3), first.transform.position);
        Steps(1, 0.5f);
        Assert.InRange(first.rigidbody.velocity.x, -400 * 0.5f, 400 * 0.5f);
        Assert.Equal(0, first.rigidbody.velocity.y);
        Steps(2, 0.5f);
        Assert.Equal(1, Count("Sphere"));
        Steps(1, 0.5f);
        Assert.Equal(2, Count("Sphere"));

        var destroyer = With<SphereDestroyer>("Destroyer");
        destroyer.SendMessage("OnTriggerEnter", first.collider);
        destroyer.SendMessage("OnTriggerEnter", player.collider);
        // One short step lets the destroyer act. Unity's bool conversion is false for a destroyed
        // object, so the first sphere must read false and the player true.
        Engine.Step(0.02f);
        Assert.False(first);
        Assert.True(player);
    }

    [Fact]
    public void BallRollsTowardThePlayer()
    {
        // The ball at the origin and the player at (3,0,4) are 5 apart. After two one-second steps
        // the ball's velocity is expected to equal that offset.
        player.transform.position = new Vector3(3, 0, 4);
        var ball = Body("Ball", "Dynamic", Vector3.zero);
        ball.AddComponent<Ball>().moveSpeed = 10;
        Steps(2, 1);
        Is(new Vector3(3, 0, 4), ball.rigidbody.velocity);
    }

    [Fact]
    public void BulletsShrinkAfterEightSecondsAndGoAtTen()
    {
        var soft = With<KillBullet>("Soft");
        var hard = With<KillBulletHard>("Hard");
        hard.GetComponent<KillBulletHard>().bSize = 2;
        // 32 quarter-second steps make 8 s, and the soft bullet is still full size. At 8.25 s it
        // is 0.75 and the hard one, with bSize 2, is 0.5. Both still exist at 10 s and are gone at
        // 10.25 s.
        Steps(32, 0.25f);
        Is(Vector3.one, soft.transform.localScale);
        Steps(1, 0.25f);
        Is(Vector3.one * 0.75f, soft.transform.localScale);
        Is(Vector3.one * 0.5f, hard.transform.localScale);
        Steps(7, 0.25f);
        Assert.True(soft && hard);
        Steps(1, 0.25f);
        Assert.False(soft || hard);
    }

    [Fact]
    public void CollisionsFasterThanTheThresholdBump()
    {
        var bumper = With<AudioSource>("Bumper");
        var sound = bumper.AddComponent<Sound_Collision>();
        sound.threshold = 5;
        sound.bump = new AudioClip();
        // A relative speed of 8 is above the threshold of 5. The expected result is the bump clip
        // at volume 0.8 and a pitch between 0.8 and 1.2.
        Engine.Step(0.02f);
        bumper.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 8, 0) });
        Assert.True(bumper.audio.isPlaying);
        Assert.Same(sound.bump, bumper.audio.clip);
        Assert.Equal(0.8f, bumper.audio.volume, 4);
        Assert.InRange(bumper.audio.pitch, 0.8f, 1.2f);
    }

    [Fact]
    public void SlowCollisionsAreSilent()
    {
        var bumper = With<AudioSource>("Bumper");
        bumper.AddComponent<Sound_Collision>();
        Engine.Step(0.02f);
        // With the default threshold, a speed of 10 must not play.
        bumper.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 10, 0) });
        Assert.False(bumper.audio.isPlaying);
    }

    static PlayAnimation Trigger(GameObject door, bool once)
    {
        var trigger = With<PlayAnimation>("Trigger").GetComponent<PlayAnimation>();
        // Setting dynamicActivates to false leaves only the Player tag able to fire the trigger.
        trigger.GO = door; trigger.Anim = "Open"; trigger.Once = once; trigger.dynamicActivates = false;
        return trigger;
    }

    [Fact]
    public void PlayAnimationPlaysOnEveryEntryByThePlayer()
    {
        var door = With<Animation>("Door");
        var trigger = Trigger(door, false);
        trigger.gameObject.SendMessage("OnTriggerEnter", player.collider);
        Assert.True(door.animation.IsPlaying("Open"));
        // Switching to Idle before the second entry shows that Open restarts on every entry when
        // Once is false.
        door.animation.Play("Idle");
        trigger.gameObject.SendMessage("OnTriggerEnter", player.collider);
        Assert.True(door.animation.IsPlaying("Open"));
    }

    [Fact]
    public void PlayAnimationPlaysOnceAndOnlyForTheFlaggedTags()
    {
        var door = With<Animation>("Door");
        var trigger = Trigger(door, true);
        // The Dynamic body is ignored. The second player entry must leave Idle playing because
        // Once is set.
        trigger.gameObject.SendMessage("OnTriggerEnter", dynamic.collider);
        Assert.False(door.animation.IsPlaying("Open"));
        trigger.gameObject.SendMessage("OnTriggerEnter", player.collider);
        door.animation.Play("Idle");
        trigger.gameObject.SendMessage("OnTriggerEnter", player.collider);
        Assert.True(door.animation.IsPlaying("Idle"));
    }

    static T FloorButton<T>(GameObject bridge, string name) where T : Component
    {
        var button = With<AudioSource>(name);
        var script = button.AddComponent<T>();
        // The null-conditional skips any field that T lacks, so button3D and button3Dmodified
        // share one table. animationToPlay is the name, so tests check IsPlaying(name).
        foreach (var (field, value) in new (string, object)[] { ("affectedGameObject", bridge), ("animationToPlay", name),
            ("buttonGameObject", With<MeshRenderer>(name + "Button")), ("lineGameObject", With<MeshRenderer>(name + "Line")),
            ("offTimer", 1f), ("actionSound", new AudioClip()), ("bridgeString", "out") })
            typeof(T).GetField(field)?.SetValue(script, value);
        return script;
    }

    [Fact]
    public void FloorButtonsPlayShiftTexturesSoundAndReset()
    {
        var bridge = With<Animation>("Bridge");
        var button = FloorButton<button3D>(bridge, "Press");
        var outButton = FloorButton<button3Dmodified>(bridge, "Out");
        Engine.Step(0.02f);
        // A Dynamic body presses the plain button. The button and line textures shift to (0,0.5)
        // and the sound plays on the player.
        button.gameObject.SendMessage("OnTriggerEnter", dynamic.collider);
        Assert.True(bridge.animation.IsPlaying("Press"));
        Is(new Vector2(0, 0.5f), Offset(button.buttonGameObject));
        Is(new Vector2(0, 0.5f), Offset(button.lineGameObject));
        Assert.True(player.audio.isPlaying);
        Assert.Same(button.actionSound, player.audio.clip);
        Steps(40);
        Is(new Vector2(0, 0.5f), Offset(button.buttonGameObject));
        // After the further 20 steps, the 1 s offTimer has run and the line texture is back at
        // zero.
        Steps(20);
        Is(Vector2.zero, Offset(button.lineGameObject));

        // The status "out" matches this button's bridgeString. It plays Out, sets the status to
        // "in" and shifts its texture.
        outButton.gameObject.SendMessage("OnTriggerEnter", player.collider);
        Assert.True(bridge.animation.IsPlaying("Out"));
        Assert.Equal("in", R11_Bridge.bridgeStatus);
        Is(new Vector2(0, 0.5f), Offset(outButton.buttonGameObject));
    }

    [Fact]
    public void BridgeButtonWaitsForItsBridgeStatus()
    {
        var bridge = With<Animation>("Bridge");
        var outButton = FloorButton<button3Dmodified>(bridge, "Out");
        Engine.Step(0.02f);
        // With "in" the status no longer matches. Nothing plays, the status stays "in" and the
        // texture does not move.
        R11_Bridge.bridgeStatus = "in";
        outButton.gameObject.SendMessage("OnTriggerEnter", player.collider);
        Assert.False(bridge.animation.IsPlaying("Out"));
        Assert.Equal("in", R11_Bridge.bridgeStatus);
        Is(Vector2.zero, Offset(outButton.buttonGameObject));
    }

    [Fact]
    public void TouchOnAColliderSpawnsTheParticle()
    {
        MainCamera();
        Buttons("Target");
        var particle = Engine.Prefab(Make("Spark", Vector3.zero));
        var clicker = With<TouchClick>("Clicker", new Vector3(1, 2, 3)).GetComponent<TouchClick>();
        clicker.particle = particle;
        // A touch at this point must not spawn anything. Tapping Target with Began and then
        // Stationary must spawn exactly one Spark at the clicker's position.
        Level.Touch(At(10, 470, TouchPhase.Began));
        Assert.Null(GameObject.Find("Spark"));
        Tap("Target");
        Tap("Target", TouchPhase.Stationary);
        Is(new Vector3(1, 2, 3), GameObject.Find("Spark").transform.position);
        Assert.Equal(1, Count("Spark"));
    }
}
