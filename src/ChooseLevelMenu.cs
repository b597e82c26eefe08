/*
 * Menu screen that lists three battles. Each later battle unlocks once the saved LevelFinished
 * count reaches the one before it. Picking a battle stores its values in MenuGlobal's Transfer
 * fields and moves to the load-level menu, while Escape and Back return to the main menu. The
 * fields unit, titlestyle and buttonstyle come from the IMenu base.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseLevelMenu : IMenu
{
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu");
        }
    }

    public override void OnGUI()
    {
        base.OnGUI();

        // The layout area is inset half a unit from the top-left corner, 500·R wide and one unit
        // shorter than the screen.
        GUILayout.BeginArea(new Rect(0.5f * unit, 0.5f *unit, 500*GUIUtils2.R, Screen.height - unit));
        GUILayout.Label("Choose battle", titlestyle);
        if (GUILayout.Button(new GUIContent("Battle 1"), buttonstyle, GUILayout.Height(1 * unit)))
        {
            MenuGlobal.TheInstance.Transfer1 = "ScreenPlayTest";
            // Transfer2 holds the battle id; ExitFromPlayMenu compares it later to choose the
            // matching end slide.
            MenuGlobal.TheInstance.Transfer2 = "S1";

            // Transfer3 gets a one-item list naming this battle's start slide.
            List<string> m = new List<string>();
            m.AddRange(new string[] { "mission 1 start" });
            MenuGlobal.TheInstance.Transfer3 = m;

            MenuGlobal.TheInstance.GoTo("/MainMenu/ChooseLevel/LoadLevel");
        }

        // GUI.enabled greys out the following button. With LevelFinished 0 only Battle 1 works,
        // with 1 Battle 2 also opens, and with 2 or more all three open.
        GUI.enabled = MenuGlobal.TheInstance.TheGameSettings.LevelFinished >= 1;
        if (GUILayout.Button(new GUIContent("Battle 2"), buttonstyle, GUILayout.Height(1 * unit)))
        {
            MenuGlobal.TheInstance.Transfer1 = "ScreenPlayTest";
            MenuGlobal.TheInstance.Transfer2 = "S2";

            List<string> m = new List<string>();
            m.AddRange(new string[] { "mission 2 start" });
            MenuGlobal.TheInstance.Transfer3 = m;

            MenuGlobal.TheInstance.GoTo("/MainMenu/ChooseLevel/LoadLevel");
        }

        GUI.enabled = MenuGlobal.TheInstance.TheGameSettings.LevelFinished >= 2;
        if (GUILayout.Button(new GUIContent("Battle 3"), buttonstyle, GUILayout.Height(1 * unit)))
        {
            MenuGlobal.TheInstance.Transfer1 = "ScreenPlayTest";
            MenuGlobal.TheInstance.Transfer2 = "S3";

            List<string> m = new List<string>();
            m.AddRange(new string[] { "mission 3 start" });
            MenuGlobal.TheInstance.Transfer3 = m;

            MenuGlobal.TheInstance.GoTo("/MainMenu/ChooseLevel/LoadLevel");
        }

        // Re-enabled here so Back can always be clicked and the rest of the frame's GUI is not
        // left disabled.
        GUI.enabled = true;

        if (GUILayout.Button(new GUIContent("Back"), buttonstyle, GUILayout.Height(1 * unit)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu");
        }

        GUILayout.EndArea();
    }

    void OnGUI2()
    {
        base.OnGUI();

        // Sizes here are based on physical size: one UNIT is 5 cm converted to pixels, and the
        // area's width and height pass through the GUIUtils limit helpers.
        int UNIT = (int)GUIUtils.CMToPixelH(5.0f);

        
        int w = GUIUtils.LimitOnWidth(6 * UNIT);
        int h = GUIUtils.LimitOnHeight(Screen.height - (1 * UNIT));

        GUILayout.BeginArea(new Rect(0.2f*UNIT, 0.2f*UNIT, w - 1f * UNIT, h - 0.4f*UNIT));
        GUILayout.Label("Choose battle");
        // Unlike OnGUI, this layout sets no Transfer3 slide list.
        if (GUILayout.Button(new GUIContent("Battle 1"), GUILayout.Height(1 * UNIT)))
        {
            MenuGlobal.TheInstance.Transfer1 = "ScreenPlayTest";
            MenuGlobal.TheInstance.Transfer2 = "S1";
            MenuGlobal.TheInstance.GoTo("/MainMenu/ChooseLevel/LoadLevel");
        }
        GUI.enabled = MenuGlobal.TheInstance.TheGameSettings.LevelFinished >= 1;
        if (GUILayout.Button(new GUIContent("Battle 2"), GUILayout.Height(1 * UNIT)))
        {
            MenuGlobal.TheInstance.Transfer1 = "ScreenPlayTest";
            MenuGlobal.TheInstance.Transfer2 = "S2";
            MenuGlobal.TheInstance.GoTo("/MainMenu/ChooseLevel/LoadLevel");
        }
        GUI.enabled = MenuGlobal.TheInstance.TheGameSettings.LevelFinished >= 2;
        if (GUILayout.Button(new GUIContent("Battle 3"), GUILayout.Height(1 * UNIT)))
        {
            MenuGlobal.TheInstance.Transfer1 = "ScreenPlayTest";
            MenuGlobal.TheInstance.Transfer2 = "S3";
            MenuGlobal.TheInstance.GoTo("/MainMenu/ChooseLevel/LoadLevel");
        }        
        GUI.enabled = true;
        if (GUILayout.Button(new GUIContent("Back"), GUILayout.Height(1 * UNIT)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu");
        }
        GUILayout.EndArea();
    }
}
