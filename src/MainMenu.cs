/*
 * Main menu screen: Start records whether a ToGo target was pending, Update quits on Escape, and
 * OnGUI draws a title and four buttons that either call MenuGlobal.TheInstance.GoTo with a menu
 * path or quit. OnGUI2 draws the same buttons, sized from GUIUtils.CMToPixelH(5) clamped to the
 * screen.
 */
using UnityEngine;

public class MainMenu : IMenu
{

    /// <summary>
    /// True when MenuGlobal.TheInstance.ToGo was non-null at Start time.
    /// </summary>
    bool wasredirect;

    public MainMenu()
    {
    }


    public override void Start()
    {
        base.Start();
        // Runs before any OnGUI pass, which reads GUIUtils2.R for the area width.
        GUIUtils2.Init();
        wasredirect = MenuGlobal.TheInstance.ToGo != null;
    }

    public override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public override void OnGUI()
    {
        base.OnGUI();
        // Half-unit margin top and left; the height minus one unit leaves the same margin at the
        // bottom, e.g. unit 80 on a 720 px screen gives y 40 to 680.
        GUILayout.BeginArea(new Rect(0.5f * unit, 0.5f * unit, 500 * GUIUtils2.R, Screen.height - unit));
        GUILayout.Label("Mechat (LITE)", titlestyle);
        // GUILayout.Button returns true only on the GUI event of the click, so each GoTo fires
        // once per click.
        if (GUILayout.Button(new GUIContent("Start"), buttonstyle, GUILayout.Height(unit * 1.0f)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu/ChooseLevel");
        }
        if (GUILayout.Button(new GUIContent("Options"), buttonstyle, GUILayout.Height(unit * 1.0f)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu/Options");
        }
        if (GUILayout.Button(new GUIContent("Help & credits"), buttonstyle, GUILayout.Height(unit * 1.0f)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu/Help");
        }
        if (GUILayout.Button(new GUIContent("Exit"), buttonstyle, GUILayout.Height(unit * 1.0f)))
        {
            Application.Quit();
        }
        GUILayout.EndArea();
    }

    void OnGUI2()
    {
        base.OnGUI();

        int gcd = (int)GUIUtils.CMToPixelH(5);

        int regionw = GUIUtils.LimitOnWidth(7 * gcd);
        int regionh = GUIUtils.LimitOnHeight(7 * gcd);

        // With gcd 100 and no clamping, the area starts at (20, 20) and is 600 by 660, leaving 20
        // px below.
        GUILayout.BeginArea(new Rect(0.2f * gcd, 0.2f * gcd, regionw - 1 * gcd, regionh - 0.4f * gcd));

        GUILayout.Label("Mechat (LITE)", titlestyle);
        if (GUILayout.Button(new GUIContent("Start"), GUILayout.Height(1 * gcd)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu/ChooseLevel");
        }
        if (GUILayout.Button(new GUIContent("Options"), GUILayout.Height(1 * gcd)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu/Options");
        }
        if (GUILayout.Button(new GUIContent("Help & credits"), GUILayout.Height(1 * gcd)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu/Help");
        }
        if (GUILayout.Button(new GUIContent("Exit"), GUILayout.Height(1 * gcd)))
        {
            Application.Quit();
        }
        GUILayout.EndArea();
    }
}
