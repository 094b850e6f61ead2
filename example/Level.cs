/*
 * Builds one playable level from code and gives the example and the tests handles on its parts.
 * Build has to run before anything else: it resets the static engine state, then creates the
 * ground, a player carrying the camera and gun, a bullet prefab for TouchShoot, the menu, a
 * TouchJoy wired to seven GUITextures and those scripts, three battery pickups with a HUD, a door
 * and an exit trigger. The added scripts get Awake and Start only at the first Engine.Step, not
 * during Build, and Touch then drives each later frame.
 */
using UnityEngine;

/// <summary>
/// The engine's part: a level built in code as a loaded scene would hold it, with blank textures
/// and clips in place of the art. The example plays it and the tests reuse it.
/// </summary>
public class Level
{
    public GameObject player, camera, gun, menu, bullet, hud, door, exit;
    public GameObject[] batteries = new GameObject[3];
    public TouchJoy touchJoy;
    public CapsuleCollider playerCollider;

    public static GameObject Make(string name, Vector3 position, GameObject parent = null)
    {
        // The parent goes first because its setter keeps the world position; localPosition then
        // counts from the parent, so the camera, (0, 0.4, 0) under the player at (0, 0.5, 0), ends
        // at world y 0.9.
        var go = new GameObject(name);
        if (parent) go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        return go;
    }

    public static GUITexture Gui(string name) => Make(name, Vector3.zero).AddComponent<GUITexture>();

    public static BoxCollider Box(string name, Vector3 position, Vector3 size, bool trigger = false)
    {
        var box = Make(name, position).AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>Empties the scene and builds the level: Android, 800x480.</summary>
    public static Level Build()
    {
        Engine.Reset();
        Screen.width = 800; Screen.height = 480;
        Application.platform = RuntimePlatform.Android;
        var l = new Level();
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(50, 1, 50));

        l.player = Make("_Player", new Vector3(0, 0.5f, 0));
        l.player.tag = "Player";
        l.player.AddComponent<Rigidbody>();
        l.playerCollider = l.player.AddComponent<CapsuleCollider>();
        l.playerCollider.height = 1;
        l.player.AddComponent<AudioSource>();
        l.camera = Make("Camera", new Vector3(0, 0.4f, 0), l.player);
        l.camera.tag = "MainCamera";
        l.camera.AddComponent<Camera>();
        l.camera.AddComponent<GUILayer>();
        l.gun = Make("Gun", new Vector3(0.3f, 0.2f, 0.5f), l.player);

        // Prefab takes the bullet out of the scene, so its own KillBullet never runs; only the
        // clones that Instantiate puts back into the scene do.
        l.bullet = Engine.Prefab(Make("Bullet", Vector3.zero));
        l.bullet.AddComponent<Rigidbody>();
        l.bullet.AddComponent<KillBullet>();
        var shoot = l.player.AddComponent<TouchShoot>();
        shoot.bulletPrefab = l.bullet.transform;
        shoot.shot = new AudioClip { name = "shot" };

        l.menu = Make("Menu", new Vector3(0, 1, 2), l.camera);
        var menuButtons = l.menu.AddComponent<MenuButtons>();

        l.touchJoy = l.player.AddComponent<TouchJoy>();
        l.touchJoy.JoyLeft = Gui("JoyLeft");
        l.touchJoy.JoyBgLeft = Gui("JoyBgLeft");
        l.touchJoy.JoyRight = Gui("JoyRight");
        l.touchJoy.JoyBgRight = Gui("JoyBgRight");
        l.touchJoy.shootButton = Gui("ButtonShoot");
        l.touchJoy.jumpButton = Gui("ButtonJump");
        l.touchJoy.menuButton = Gui("ButtonMenu");
        l.touchJoy.touchShoot = shoot;
        l.touchJoy.menuButtons = menuButtons;
        l.touchJoy.cam = l.camera;

        for (int i = 0; i < 3; i++)
        {
            // Batteries stand at x -3, 0 and 3 (from 3 * i - 3) on the line z 5, named Battery1 to
            // Battery3, and each trigger child sits at its parent's origin.
            l.batteries[i] = Make("Battery" + (i + 1), new Vector3(3 * i - 3, 0.5f, 5));
            var pick = Make("BatteryPick", Vector3.zero, l.batteries[i]);
            pick.AddComponent<BoxCollider>().isTrigger = true;
            pick.AddComponent<AudioSource>();
            pick.AddComponent<BatteryPick>().pick = new AudioClip { name = "pick" };
        }
        var status = Gui("BatteryHUD").gameObject.AddComponent<BatteryStatus>();
        status.B01 = new Texture2D(1, 1) { name = "B01" };
        status.B02 = new Texture2D(1, 1) { name = "B02" };
        status.B03 = new Texture2D(1, 1) { name = "B03" };
        l.hud = status.gameObject;
        l.door = Make("DoorExit", new Vector3(0, 1, 10));
        l.door.AddComponent<Animation>();

        l.exit = Box("Exit", new Vector3(0, 1, 12), Vector3.one, true).gameObject;
        var loader = l.exit.AddComponent<LevelLoader>();
        loader.currentLevel = "01";
        loader.levelToLoad = "C02";
        return l;
    }

    /// <summary>One frame with these touches (none lifts every finger).</summary>
    public static void Touch(params Touch[] touches)
    {
        // Touches stay set after the step, because EndFrame clears only key and button edges, so a
        // bare Engine.Step repeats the last touches.
        Input.SetTouches(touches);
        Engine.Step(0.02f);
    }
}
