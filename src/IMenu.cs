/*
 * Base class for the menu screens. On Start it finds the MenuState on the root object. Each OnGUI
 * first runs any pending MenuGlobal navigation, then applies the root's skin, creates the title,
 * label and button styles once, and refreshes unit and the font sizes. Subclasses call base.OnGUI
 * before using these.
 */
using UnityEngine;

public class IMenu : MonoBehaviour
{
	protected GUIStyle titlestyle;
	protected GUIStyle labelstyle;
	protected GUIStyle buttonstyle;
	
	protected float unit;
	
	public MenuState TheMenuState;
	
	public virtual void Start()
	{
		TheMenuState = gameObject.transform.root.gameObject.GetComponent<MenuState>();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnGUI()
	{
		MenuGlobal.TheInstance.InvokeLater();
		
		if (TheMenuState.TheSkin != null)
			GUI.skin = TheMenuState.TheSkin;
		
		// buttonstyle serves as the flag for all three styles, since they are created together.
		if (buttonstyle == null)
		{
			titlestyle = new GUIStyle();
			titlestyle.richText = true;
			titlestyle.fontSize = 40;
			titlestyle.fontStyle = FontStyle.Bold;
			titlestyle.normal.textColor = new Color32(20,100,20,200);
			
			labelstyle = new GUIStyle();
			labelstyle.richText = true;
			labelstyle.fontSize = 40;		
			labelstyle.fontStyle = FontStyle.Normal;
			labelstyle.normal.textColor = Color.black;		
			
			buttonstyle = new GUIStyle("Button");
			buttonstyle.richText = true;
			buttonstyle.fontSize = 40;		
			buttonstyle.fontStyle = FontStyle.Normal;
			buttonstyle.normal.textColor = Color.white;			
		}
		
		// Set only here, so unit stays zero until the first OnGUI has run.
		unit = GUIUtils2.HUnit*GUIUtils2.R;
		titlestyle.fontSize = GUIUtils2.GetFontSize(GUIUtils2.HUnit);
		labelstyle.fontSize = GUIUtils2.GetFontSize(GUIUtils2.HUnit);		
		buttonstyle.fontSize = GUIUtils2.GetFontSize(GUIUtils2.HUnit);
		
	}
	
	/// <summary>
	/// MenuGlobal.GoTo calls this with false on the screen being left and with true on the screen
	/// being entered.
	/// </summary>
	public virtual void WasEnabled(bool enb)
	{
	}
}
