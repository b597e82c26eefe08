/*
 * End-of-battle screen. After a win it first plays the battle's closing slide on the SlideShow
 * object and then shows the result; after any other outcome it shows the result at once. The state
 * field drives this: 0 means nothing has been done since the menu was enabled, 1 means a slide
 * show is running, and 2 means the result and Back button are drawn. WasEnabled resets the state,
 * and AfterSlideShow is the callback that ends the slide show.
 */
using UnityEngine;

public class ExitFromPlayMenu : IMenu
{
    GUIStyle notifystyle;

    int state = 0;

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

        // Result 1 counts as a win. Any other value skips the slide show and sets state 2 on every
        // frame.
        if (GameGlobal.TheInstance.Result == 1)
        {
            if (state == 0)
            {
                // State moves to 1 first, so the slide show is set up only once per enable. Only
                // the Transfer2 values S1, S2 and S3 start a slide show; for any other value the
                // state stays 1 and nothing is drawn.
                state = 1;
                GameObject slideshow = GameObject.Find("SlideShow");
                SlideShower ss = slideshow.GetComponent<SlideShower>();
                if (MenuGlobal.TheInstance.Transfer2 == "S1")
                {
                    // The list is cleared so that only this battle's end slide plays, and the
                    // callback is set before ReStart.
                    ss.textures.Clear();
                    ss.textures.Add("mission 1 end");
                    ss.AfterSlideShow = AfterSlideShow;
                    ss.ReStart();
                    ss.enabled = true;
                }
                if (MenuGlobal.TheInstance.Transfer2 == "S2")
                {
                    ss.textures.Clear();
                    ss.textures.Add("mission 2 end");
                    ss.AfterSlideShow = AfterSlideShow;
                    ss.ReStart();
                    ss.enabled = true;
                }
                if (MenuGlobal.TheInstance.Transfer2 == "S3")
                {
                    ss.textures.Clear();
                    ss.textures.Add("mission 3 end");
                    ss.AfterSlideShow = AfterSlideShow;
                    ss.ReStart();
                    ss.enabled = true;
                }
            }
        }
        else
        {
            state = 2;
        }
    }
    
    public override void WasEnabled(bool enb)
    {
        state = 0;
    }

    public void AfterSlideShow()
    {
        // Runs when the slide show finishes: the result becomes visible and the slide show
        // component is switched off.
        state = 2;
        GameObject slideshow = GameObject.Find("SlideShow");
        SlideShower ss = slideshow.GetComponent<SlideShower>();
        ss.enabled = false;
    }

    public override void OnGUI()
    {
        base.OnGUI();
        if (state != 2)
        {
            return;
        }

        // The style is built on the first frame that draws. Its font size of 40 is replaced by the
        // GUIUtils2 size set a few lines below.
        if (notifystyle == null)
        {
            notifystyle = new GUIStyle();
            notifystyle.richText = true;
            notifystyle.fontSize = 40;
            notifystyle.fontStyle = FontStyle.Bold;
            notifystyle.normal.textColor = Color.gray;
            notifystyle.alignment = TextAnchor.MiddleCenter;
            notifystyle.fontSize = GUIUtils2.GetFontSize(2 * GUIUtils2.HUnit);
        }

        GUILayout.BeginArea(new Rect(150, 0.5f * unit, 700 * GUIUtils2.R, Screen.height - unit));

        string res = string.Empty;
        // Result 0 reads as lost and 1 as won; any other value leaves the second label empty.
        if (GameGlobal.TheInstance.Result == 0)
        {
            res = "You have lost";
        }
        if (GameGlobal.TheInstance.Result == 1)
        {
            res = "You have won";
        }

        GUILayout.Label("Battle finished", notifystyle);
        GUILayout.Label(res, notifystyle);

        if (GUILayout.Button(new GUIContent("Back"), buttonstyle, GUILayout.Height(1 * unit)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu");
        }

        GUILayout.EndArea();
    }

    void OnGUI2()
    {
        base.OnGUI();
        string res = string.Empty;
        if (GameGlobal.TheInstance.Result == 0)
        {
            res = "You have lost";
        }
        if (GameGlobal.TheInstance.Result == 1)
        {
            res = "You have won";
        }


        // Sizes are whole centimetres converted to pixels.
        int UNIT = GUIUtils.CMToPixels;

        
        int w = GUIUtils.LimitOnWidth(10 * UNIT);
        int h = GUIUtils.LimitOnWidth(5 * UNIT);

        GUILayout.BeginArea(new Rect(1 * UNIT, 1 * UNIT, w - 1 * UNIT, h - 1 * UNIT));
        GUILayout.Label("Battle finished");
        GUILayout.Label(res);
        if (GUILayout.Button(new GUIContent("Back"), GUILayout.Height(1 * UNIT), GUILayout.Width(5 * UNIT)))
        {
            MenuGlobal.TheInstance.GoTo("/MainMenu");
        }
        GUILayout.EndArea();
    }
}
