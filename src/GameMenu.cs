/*
 * Shows or hides an in-game pause menu: Escape toggles it, and the OnX and OnResume handlers open
 * or close it. Showing it activates InGameMenu and hides ubOpt; closing it does the reverse. The
 * on flag tracks which of the two is shown. Start must run first, because it looks up the manager
 * and both objects by name and hides the menu. OnGUIX draws an immediate-mode version of the same
 * menu, driven by the same flag.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour 
{	
	/// <summary>
	/// True while the menu is shown; Update reads it to decide whether Escape opens or closes the
	/// menu.
	/// </summary>
	private bool on;
	
	private GameManager TheManager;
	
	protected GUIStyle buttonstyle;
	public Texture2D CloseButtonTexture;
	public GameObject InGameMenu;
	public GameObject ubOpt;
	
	private bool skinset;
	
	private float unit;
	
	public void Start()
	{
		TheManager = GameObject.Find("/GameManager").GetComponent<GameManager>();
		InGameMenu = GameObject.Find("InGameMenu");
		InGameMenu.SetActive(false);		
		ubOpt = GameObject.Find("ubOpt");
	}
	
	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			if (on)
				ExitMenu();
			else
				GoToMenu();
	}
	
	public void OnX()
	{
		GoToMenu();
	}
	
	public void OnExit()
	{
		// Exit code 0 is passed to the GameManager, as the OnGUIX exit button also does.
		TheManager.ExitGame(0);
	}
	
	public void OnResume()
	{
		ExitMenu();
	}
	
	public void GoToMenu()
	{
		on = true;
		InGameMenu.SetActive(true);		
		ubOpt.SetActive(false);
	}
	
	public void ExitMenu()
	{
		on = false;
		InGameMenu.SetActive(false);		
		ubOpt.SetActive(true);
	}
	
	void OnGUIX()
	{
		// The styles and unit are built only on the first call; unit is GUIUtils2.HUnit times
		// GUIUtils2.R and sizes every button below.
		if (!skinset)
		{
			GUIUtils2.Init();
			
			GUI.skin = GameGlobal.TheInstance.SrcSkin;
			
			buttonstyle = new GUIStyle("Button");
			buttonstyle.richText = true;
			buttonstyle.fontSize = 40;
			buttonstyle.fontStyle = FontStyle.Normal;
			buttonstyle.normal.textColor = Color.white;
			unit = GUIUtils2.HUnit*GUIUtils2.R;
			buttonstyle.fontSize = GUIUtils2.GetFontSize(GUIUtils2.HUnit);
		}		
		skinset = true;
		
		if (on)
		{
			GUILayout.BeginArea(new Rect(250, 0.5f*unit, 500*GUIUtils2.R, Screen.height-unit));		
			
			GUILayout.Space(3*unit);
			
			if (GUILayout.Button(new GUIContent("Exit game"), buttonstyle, GUILayout.Height(1*unit)))
			{
				TheManager.ExitGame(0);
			}		
			
			if (GUILayout.Button(new GUIContent("Back to game"), buttonstyle, GUILayout.Height(1*unit)))
			{
				on = false;
			}		
			
			GUILayout.EndArea();		
		}
		else
		{
			// While the menu is closed, a one-unit square button with the close texture sits in
			// the top-right corner.
			if (GUI.Button(new Rect(Screen.width-1*unit,0*unit,1*unit,1*unit), CloseButtonTexture, buttonstyle))
			{
				on = true;
			}
		}
	}
}
