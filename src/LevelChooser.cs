/*
 * A level-select and help screen. The constructor reads one saved integer per level from
 * PlayerPrefs, which gives 0 for unset keys. Start counts levels 1–12 saved above 1 into cubeCount
 * and levels 13–15 into finalCubeCount. Update raycasts the first touch and loads a scene by the
 * name of the hit collider. Buttons 2–12 open only when the previous level's value is above 0, and
 * buttons 13–15 open by cubeCount. Arrow buttons cycle a three-page help texture.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelChooser : MonoBehaviour
{
    public GameObject helpScreen;
    private int cubeCount;
    private int finalCubeCount;
    /// <summary>
    /// Main-texture offsets for the three help pages, stepping down by 0.351 per page.
    /// </summary>
    private Vector2 screen01;
    private Vector2 screen02;
    private Vector2 screen03;
    /// <summary>
    /// The current help page, from 1 to 3, kept in step with the offset applied.
    /// </summary>
    private int helpScreenPage;
    /// <summary>
    /// The time of the last accepted right-arrow hit, used to space out page turns.
    /// </summary>
    private float rightTime;
    private float leftTime;
    private int level01;
    private int level02;
    private int level03;
    private int level04;
    private int level05;
    private int level06;
    private int level07;
    private int level08;
    private int level09;
    private int level10;
    private int level11;
    private int level12;
    private int level13;
    private int level14;
    private int level15;

    public LevelChooser()
    {
        screen01 = new Vector2(0, 0);
        screen02 = new Vector2(0, -0.351f);
        screen03 = new Vector2(0, -0.702f);
        helpScreenPage = 1;
        level01 = PlayerPrefs.GetInt("level01");
        level02 = PlayerPrefs.GetInt("level02");
        level03 = PlayerPrefs.GetInt("level03");
        level04 = PlayerPrefs.GetInt("level04");
        level05 = PlayerPrefs.GetInt("level05");
        level06 = PlayerPrefs.GetInt("level06");
        level07 = PlayerPrefs.GetInt("level07");
        level08 = PlayerPrefs.GetInt("level08");
        level09 = PlayerPrefs.GetInt("level09");
        level10 = PlayerPrefs.GetInt("level10");
        level11 = PlayerPrefs.GetInt("level11");
        level12 = PlayerPrefs.GetInt("level12");
        level13 = PlayerPrefs.GetInt("level13");
        level14 = PlayerPrefs.GetInt("level14");
        level15 = PlayerPrefs.GetInt("level15");
    }

    public virtual void Start()
    {
        // Only values above 1 count; for example, levels 1, 2 and 5 saved as 2, 3 and 1 give a
        // cubeCount of 2.
        if(level01 > 1) cubeCount++;
        if(level02 > 1) cubeCount++;
        if(level03 > 1) cubeCount++;
        if(level04 > 1) cubeCount++;
        if(level05 > 1) cubeCount++;
        if(level06 > 1) cubeCount++;
        if(level07 > 1) cubeCount++;
        if(level08 > 1) cubeCount++;
        if(level09 > 1) cubeCount++;
        if(level10 > 1) cubeCount++;
        if(level11 > 1) cubeCount++;
        if(level12 > 1) cubeCount++;
        if(level13 > 1) finalCubeCount++;
        if(level14 > 1) finalCubeCount++;
        if(level15 > 1) finalCubeCount++;
    }

    public virtual void Update()
    {
        // Only touch 0 is read, and it is handled on every frame the touch lasts.
        if(Input.touchCount > 0)
        {
            var hit = new RaycastHit();
            var touch = Input.GetTouch(0);
            var ray = Camera.main.ScreenPointToRay(touch.position);
            // Only colliders within 100 units of the camera are hit.
            if(Physics.Raycast(ray, out hit, 100f))
            {
                // Level 1 is always open; the scene names don't follow button order, so each
                // mapping is set on its own line.
                if(hit.collider.name == "BTN_lvl01") Application.LoadLevel("R01");
                // A button opens once the level before it is saved with any value above 0.
                if((hit.collider.name == "BTN_lvl02") && (level01 > 0)) Application.LoadLevel("C02");
                if((hit.collider.name == "BTN_lvl03") && (level02 > 0)) Application.LoadLevel("R02");
                if((hit.collider.name == "BTN_lvl04") && (level03 > 0)) Application.LoadLevel("R05");
                if((hit.collider.name == "BTN_lvl05") && (level04 > 0)) Application.LoadLevel("R03");
                if((hit.collider.name == "BTN_lvl06") && (level05 > 0)) Application.LoadLevel("R06");
                if((hit.collider.name == "BTN_lvl07") && (level06 > 0)) Application.LoadLevel("R07");
                if((hit.collider.name == "BTN_lvl08") && (level07 > 0)) Application.LoadLevel("R08");
                if((hit.collider.name == "BTN_lvl09") && (level08 > 0)) Application.LoadLevel("R09");
                if((hit.collider.name == "BTN_lvl10") && (level09 > 0)) Application.LoadLevel("R11");
                if((hit.collider.name == "BTN_lvl11") && (level10 > 0)) Application.LoadLevel("R12");
                if((hit.collider.name == "BTN_lvl12") && (level11 > 0)) Application.LoadLevel("C03");
                // Levels 13–15 need at least 3, 6 and 9 counted levels; a cubeCount of 5 opens 13
                // but not 14.
                if((hit.collider.name == "BTN_lvl13") && (cubeCount > 2)) Application.LoadLevel("R04");
                if((hit.collider.name == "BTN_lvl14") && (cubeCount > 5)) Application.LoadLevel("R13");
                if((hit.collider.name == "BTN_lvl15") && (cubeCount > 8)) Application.LoadLevel("R14");
                // A held touch hits every frame, so a new page turn is taken only when more than
                // 0.30 s has passed since the last one; a hit at 1.0 s blocks turns until after
                // 1.3 s.
                if((hit.collider.name == "BTN_ArrowRight") && !(Time.time - rightTime <= 0.30f))
                    {
                        rightTime = Time.time;
                        // Right turns the pages 1 → 2 → 3 → 1.
                        if(helpScreenPage == 1)
                        {
                            helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", screen02);
                            helpScreenPage = 2;
                        }
                        else if(helpScreenPage == 2)
                        {
                            helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", screen03);
                            helpScreenPage = 3;
                        }
                        else if(helpScreenPage == 3)
                        {
                            helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", screen01);
                            helpScreenPage = 1;
                        }
                    }
                // Left turns the pages in reverse, 1 → 3 → 2 → 1, and keeps its own timer.
                if((hit.collider.name == "BTN_ArrowLeft") && !(Time.time - leftTime <= 0.30f))
                    {
                        leftTime = Time.time;
                        if(helpScreenPage == 1)
                        {
                            helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", screen03);
                            helpScreenPage = 3;
                        }
                        else if(helpScreenPage == 2)
                        {
                            helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", screen01);
                            helpScreenPage = 1;
                        }
                        else if(helpScreenPage == 3)
                        {
                            helpScreen.renderer.materials[0].SetTextureOffset("_MainTex", screen02);
                            helpScreenPage = 2;
                        }
                    }
            }
        }
    }
}
