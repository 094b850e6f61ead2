/*
 * Drives the title screen, level select, level icons, trophy saving and HUD layout through taps
 * and steps on a freshly reset engine. Picture makes a renderer 20 units ahead, and the tests read
 * its texture offset with Offset to tell which page or icon state is shown. Saved progress goes
 * through PlayerPrefs keys such as controlType and level01 to level16.
 */
using UnityEngine;
using Xunit;
using static Helpers;
using static Level;

/// <summary>Menus, level progress and the HUD.</summary>
public class MenusTests
{
    public MenusTests() => Engine.Reset();

    static GameObject Picture(string name)
    {
        var go = Make(name, new Vector3(0, 0, 20));
        go.AddComponent<MeshRenderer>();
        return go;
    }

    [Fact]
    public void TitleScreenPagesHelpSavesControlTypePlaysCameraOpensAddressesAndQuits()
    {
        // controlType starts at 1 so the ContTmb tap can be seen setting it to 0.
        PlayerPrefs.SetInt("controlType", 1);
        var cam = MainCamera();
        Buttons("BTN_Play", "BTN_Settings", "BTN_ArrowRight", "BTN_ArrowLeft", "BTN_ContTmb", "BTN_Feedback", "BTN_Exit");
        var btns = cam.AddComponent<BTNS>();
        btns.helpScreen = Picture("Help");
        btns.settingsScreen = Picture("Settings");
        // A single 3.1-second step lets the screens settle before their offsets are checked.
        Engine.Step(3.1f);
        Is(new Vector2(0.5f, 0), Offset(btns.helpScreen));
        Is(new Vector2(0.5f, -0.351f), Offset(btns.settingsScreen));

        // Began then Stationary on the right arrow turns one page, to -0.351. Two separate
        // left-arrow taps then end at -0.702.
        Tap("BTN_ArrowRight");
        Tap("BTN_ArrowRight", TouchPhase.Stationary);
        Is(new Vector2(0, -0.351f), Offset(btns.helpScreen));
        Tap("BTN_ArrowLeft");
        Tap("BTN_ArrowLeft");
        Is(new Vector2(0, -0.702f), Offset(btns.helpScreen));

        // ContTmb saves 0, slides the settings screen to 0.5,-0.702 and returns help to 0,0.
        Tap("BTN_ContTmb");
        Assert.Equal(0, PlayerPrefs.GetInt("controlType", -1));
        Is(new Vector2(0.5f, -0.702f), Offset(btns.settingsScreen));
        Is(new Vector2(0, 0), Offset(btns.helpScreen));

        Tap("BTN_Settings");
        Assert.True(cam.animation.IsPlaying("Camera_Settings_Up"));
        Tap("BTN_Play");
        Assert.True(cam.animation.IsPlaying("Camera_Play"));

        // Feedback opens one URL within 100 steps and a second one within 60 more.
        Tap("BTN_Feedback");
        Steps(100);
        Assert.Single(Application.openedURLs);
        Steps(60);
        Assert.Equal(2, Application.openedURLs.Count);

        Assert.False(Application.quit);
        Tap("BTN_Exit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void LevelSelectLoadsOpenLevelsAndBonusLevelsByCubesAndPagesHelp()
    {
        // Levels 1 to 3 are saved at 2 and level 4 at 1. Taps on levels 6 and 14 load nothing,
        // while 01, 04, 05 and 13 load R01, R05, R03 and R04.
        for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt("level0" + i, 2);
        PlayerPrefs.SetInt("level04", 1);
        MainCamera();
        Buttons("BTN_lvl01", "BTN_lvl04", "BTN_lvl05", "BTN_lvl06", "BTN_lvl13", "BTN_lvl14", "BTN_ArrowRight");
        var chooser = Make("Chooser", Vector3.zero).AddComponent<LevelChooser>();
        chooser.helpScreen = Picture("Help");
        Steps(1);

        Tap("BTN_lvl06");
        Tap("BTN_lvl14");
        Assert.Null(Application.loadedLevelName);
        Tap("BTN_lvl01");
        Assert.Equal("R01", Application.loadedLevelName);
        Tap("BTN_lvl04");
        Assert.Equal("R05", Application.loadedLevelName);
        Tap("BTN_lvl05");
        Assert.Equal("R03", Application.loadedLevelName);
        Tap("BTN_lvl13");
        Assert.Equal("R04", Application.loadedLevelName);

        // After a one-second step the arrow pages help to -0.351. Fourteen 0.02 steps later
        // nothing has moved, and a tap after two more steps pages on to -0.702.
        Engine.Step(1);
        Tap("BTN_ArrowRight");
        Is(new Vector2(0, -0.351f), Offset(chooser.helpScreen));
        Steps(14, 0.02f);
        Is(new Vector2(0, -0.351f), Offset(chooser.helpScreen));
        Steps(2, 0.02f);
        Tap("BTN_ArrowRight");
        Is(new Vector2(0, -0.702f), Offset(chooser.helpScreen));
    }

    [Fact]
    public void LevelIconsShowOpenLockedAndCubeBySavedProgress()
    {
        // Reflection fills level01Icon to level16Icon by formatting i with two digits; index 0 of
        // icons stays unused.
        for (int i = 1; i <= 3; i++) PlayerPrefs.SetInt("level0" + i, 2);
        PlayerPrefs.SetInt("level04", 1);
        var status = Make("Status", Vector3.zero).AddComponent<GetLevelStatus>();
        var icons = new GameObject[17];
        for (int i = 1; i <= 16; i++)
        {
            icons[i] = Picture("Icon" + i);
            typeof(GetLevelStatus).GetField($"level{i:00}Icon").SetValue(status, icons[i]);
        }
        Steps(1);
        Vector2 cube = new Vector2(0, 0.5f), open = new Vector2(0.5f, 0), locked = Vector2.zero;
        // With that progress, levels 1 to 3 show the cube offset 0,0.5. Levels 4, 5 and 13 show
        // open at 0.5,0, and the rest stay locked at zero.
        var expected = new[] { cube, cube, cube, open, open, locked, locked, locked, locked, locked, locked, locked, open, locked, locked, locked };
        for (int i = 1; i <= 16; i++) Is(expected[i - 1], Offset(icons[i]));
    }

    [Fact]
    public void TrophyIsPickedShownAndSavedAtTheExit()
    {
        TrophyStatus.TRPICKED = 0;
        var level = Build();
        Screen.dpi = 327;
        var trophy = Make("Trophy", new Vector3(0, 1, 3));
        trophy.AddComponent<AudioSource>();
        trophy.AddComponent<TrophyPick>().pick = new AudioClip();
        var hud = Gui("TrophyHUD");
        var status = hud.gameObject.AddComponent<TrophyStatus>();
        status.T01 = new Texture2D(1, 1);
        Steps(1);
        // The 96-pixel trophy HUD sits 15 in from the top-right corner of 800 by 480.
        Is(new Rect(800 - 96 - 15, 480 - 96 - 15, 96, 96), hud.pixelInset);

        // The trigger sets TRPICKED to 1 and plays the pick sound. The next step destroys the
        // trophy, raises TRPICKED to 2 and shows T01, and the exit then saves 2 for level01.
        trophy.SendMessage("OnTriggerEnter", level.playerCollider);
        Assert.Equal(1, TrophyStatus.TRPICKED);
        Assert.True(GameObject.Find("One shot audio").audio.isPlaying);
        Steps(1);
        Assert.False(trophy);
        Assert.Equal(2, TrophyStatus.TRPICKED);
        Assert.Same(status.T01, hud.texture);
        level.exit.SendMessage("OnTriggerEnter", level.playerCollider);
        Assert.Equal(2, PlayerPrefs.GetInt("level01"));

        // A rebuilt level with currentLevel 03 and no trophy picked saves 1 under level03.
        Engine.Reset();
        level = Build();
        level.exit.GetComponent<LevelLoader>().currentLevel = "03";
        Gui("TrophyHUD").gameObject.AddComponent<TrophyStatus>();
        Steps(1);
        level.exit.SendMessage("OnTriggerEnter", level.playerCollider);
        Assert.Equal(1, PlayerPrefs.GetInt("level03"));
    }

    [Fact]
    public void CrosshairAndLogoAreLaidOutForTheScreen()
    {
        Screen.width = 1024; Screen.height = 768;
        var hud = Make("HUD", Vector3.zero);
        var fps = hud.AddComponent<GUI_FPS>();
        fps.crosshairGUITexture = Gui("Crosshair");
        fps.crosshairColor = new Color(1, 0, 0, 0.5f);
        var location = hud.AddComponent<GUIlocation>();
        location.logo = Gui("Logo");
        location.logo.pixelInset = new Rect(0, 0, 128, 64);
        Steps(1);
        // On 1024 by 768, the 32-pixel crosshair is centred and tinted crosshairColor. The logo
        // sits 10 in from the right edge at y -80.
        Is(new Rect(512 - 16, 384 - 16, 32, 32), fps.crosshairGUITexture.pixelInset);
        Is(fps.crosshairColor, fps.crosshairGUITexture.color);
        Is(new Rect(1024 - 128 - 10, -80, 128, 64), location.logo.pixelInset);
    }
}
