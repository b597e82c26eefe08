/*
 * Shows a scrolling credits screen with a Back button. Both Back and Escape return to /MainMenu
 * through MenuGlobal. It relies on IMenu.OnGUI running first, because that sets unit and
 * buttonstyle, which are used here.
 */
using UnityEngine;

public class HelpMenu : IMenu
{	
	private GUIStyle style;
	private GUIStyle sstyle;
	private Vector2 scrollpos;
	
	public override void Start()
	{
		base.Start();
		
		style = new GUIStyle();
		style.richText = true;
		style.wordWrap = true;       
		style.normal.textColor = new Color32(0,0,0,255);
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
		
		// The text size is half a layout unit and is recomputed every frame from the unit that the
		// base class has just refreshed.
		style.fontSize = GUIUtils2.GetFontSize(0.5f*unit);
		
		// The area is inset 20 scaled pixels from the top-left, is 900 scaled pixels wide and
		// spans the screen height minus both insets.
		GUILayout.BeginArea(new Rect(20*GUIUtils2.R,20*GUIUtils2.R, 900*GUIUtils2.R, Screen.height - 40*GUIUtils2.R));
		
		// The returned offset is stored in scrollpos; without that, the view would jump back to
		// the top on every frame.
		scrollpos = GUILayout.BeginScrollView(scrollpos);
		GUILayout.Label(
		"<b>Mechat</b> \n"+
		"Credits:\n" +
		"  <b>Programing and some 3D models</b> by Alex Sample \n  alex.sample@mail.example," +
		"                                \n  <b>Sounds by</b> Nora Vale,Theo Marsh,Ada Finch,\n  Glow Tides,Quickstep,Vesper,Tone Rover\n"+
		"  <b>Avatars by</b> FrostyOwl\n"+
		"  <b>Engine</b> Unity3D\n" +
		"  <b>Font</b> Polentical neon by Rowan Q. Sample,\n" +
		"  <b>Fire texture</b> by http://fireartist.example/\n" +
		"  <b>Story cards</b> by cardpainter,\n" +		
		"  <b>Some icons</b> by oxygen team\n" +		
		"                             ",style);		
		GUILayout.EndScrollView();
		
		if (GUILayout.Button(new GUIContent("Back"), buttonstyle, GUILayout.Height(1*unit),GUILayout.Width(10*unit)))
		{
			MenuGlobal.TheInstance.GoTo("/MainMenu");
		}				
		
		GUILayout.EndArea();
	}
}
