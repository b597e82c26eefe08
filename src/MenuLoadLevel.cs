/*
 * A loading screen shown before battle. If Transfer3 holds a list of resource names, those are
 * played in the SlideShow object first. Otherwise, or once AfterSlideShow fires, state becomes 2.
 * It then copies the settings and transfer values into GameGlobal and loads testscene. The value 0
 * means not started, 1 means the slideshow is running and 2 means ready to load.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuLoadLevel : IMenu
{
	private GUIStyle style;
	
	private int counter;
	
	private int state;

	
	public override void Start()
	{
		base.Start();
		
		style = new GUIStyle();
		style.alignment = TextAnchor.MiddleCenter;
		
		state = 0;
	}
	
	public override void Update()
	{
		base.Update();
		
		if (MenuGlobal.TheInstance.Transfer3 != null)		
		{
			// Checking state 0 means the slideshow is set up once per visit, not on every frame.
			if (state == 0) 
			{
				state = 1;			

				List<string> loads = MenuGlobal.TheInstance.Transfer3 as List<string>;
				
				GameObject obj = GameObject.Find("SlideShow");
				SlideShower ss = obj.GetComponent<SlideShower>();
				
				ss.textures.Clear();
				ss.textures.AddRange(loads);
				
				ss.AfterSlideShow = AfterSlideShow;
				
				ss.ReStart();
				ss.enabled = true;
			}			
		}
		else
		{	
			state = 2;
		}
		if (state != 2)
			return;		
		
		// counter counts the frames spent in state 2; the load happens on the second of them,
		// after OnGUI has had a frame to show the label.
		counter++;
		
		if (counter == 2)
		{
			
			GameGlobal.TheInstance.SoundVolume = MenuGlobal.TheInstance.TheGameSettings.SoundVolume;
			GameGlobal.TheInstance.GraphicsQuality = MenuGlobal.TheInstance.TheGameSettings.GraphicsQuality;
			GameGlobal.TheInstance.GameplayDifficulty = MenuGlobal.TheInstance.TheGameSettings.GameplayDifficulty;

			GameGlobal.TheInstance.ScreenPlayName = MenuGlobal.TheInstance.Transfer1;
			GameGlobal.TheInstance.ScreenPlayTag = MenuGlobal.TheInstance.Transfer2;
			GameGlobal.TheInstance.SrcSkin = MenuGlobal.TheInstance.SrcSkin;

			GameGlobal.TheInstance.Clear();				
		
			Application.LoadLevel("testscene");
		}
	}
	
	public override void WasEnabled(bool enb)
	{
		// Reset on each entry, so a repeat visit replays the slideshow and counts again from zero.
		counter = 0;
		state = 0;		
	}
	
	public void AfterSlideShow()
	{		
		state = 2;
		
		GameObject obj = GameObject.Find("SlideShow");
		SlideShower ss = obj.GetComponent<SlideShower>();
		ss.enabled = false;
	}
	
	public override void OnGUI()
	{
		// Until state 2, nothing runs here, including the base skin setup and pending navigation.
		if (state != 2)
			return;		

		base.OnGUI();
		
		GUILayout.BeginArea(new Rect(1*unit,1*unit,Screen.width-2*unit, Screen.height - 2*unit));		
		
		GUILayout.Label("... transporting to battle ...",style);

		GUILayout.EndArea();
	}
}
