/*
 * An options screen with three sliders bound directly to the shared GameSettings. Each slider
 * ranges from 0 to 1 and sets volume, difficulty or graphics. Edits change the settings in memory
 * at once. Only Back applies them and saves them; Escape returns to /MainMenu without that step.
 */
using UnityEngine;

public class OptionsMenu : IMenu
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
		
		// These change the shared skin's slider styles, so the one-unit size carries over to any
		// later screen that uses the same skin.
		GUI.skin.horizontalSlider.fixedHeight = 1*unit;		
		GUI.skin.horizontalSliderThumb.fixedHeight = 1*unit;
		GUI.skin.horizontalSliderThumb.fixedWidth = 1*unit;
		
		// The area is half a unit in from the top-left and 500 scaled pixels wide.
		GUILayout.BeginArea(new Rect(0.5f*unit,0.5f*unit, 500*GUIUtils2.R, Screen.height - unit));
		
		GUILayout.Label("Options",titlestyle,GUILayout.Height(1*unit));
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Sound volume",labelstyle,GUILayout.Height(1*unit),GUILayout.MinWidth(200*GUIUtils2.R),GUILayout.ExpandWidth(false));
		// The slider returns the possibly dragged value each frame, and that value is written
		// straight back into the settings.
		MenuGlobal.TheInstance.TheGameSettings.SoundVolume = GUILayout.HorizontalSlider(MenuGlobal.TheInstance.TheGameSettings.SoundVolume,0,1,GUILayout.Height(1*unit));
		
		GUILayout.EndHorizontal();

		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Difficulty",labelstyle,GUILayout.Height(1*unit),GUILayout.MinWidth(200*GUIUtils2.R),GUILayout.ExpandWidth(false));
		MenuGlobal.TheInstance.TheGameSettings.GameplayDifficulty = GUILayout.HorizontalSlider(MenuGlobal.TheInstance.TheGameSettings.GameplayDifficulty,0,1,GUILayout.Height(1*unit));
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Graphics",labelstyle,GUILayout.Height(1*unit),GUILayout.MinWidth(200*GUIUtils2.R),GUILayout.ExpandWidth(false));
		MenuGlobal.TheInstance.TheGameSettings.GraphicsQuality = GUILayout.HorizontalSlider(MenuGlobal.TheInstance.TheGameSettings.GraphicsQuality,0,1,GUILayout.Height(1*unit));
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space(1*unit);
		
		// Apply runs before GoTo so the new volume is live at once; Save then stores all three
		// values as PlayerPrefs XML.
		if (GUILayout.Button(new GUIContent("Back"), buttonstyle, GUILayout.Height(1*unit)))
		{
			MenuGlobal.TheInstance.TheGameSettings.Apply();
			MenuGlobal.TheInstance.GoTo("/MainMenu");
			MenuGlobal.TheInstance.TheGameSettings.Save();			
		}				
		
		GUILayout.EndArea();
	}
}
