/*
 * While On is set, draws a dialogue panel with a portrait and a line of text; SayerManager fills
 * in avatar and text and switches On. Start builds the text style and the screen rectangles, all
 * scaled by GUIUtils2.R and placed within a 500-unit-wide column centred on the screen.
 */
using UnityEngine;

public class Sayer : MonoBehaviour {
	public bool On;

	Material material;
	
	public Texture2D avatar;

	public string text;

	public Rect rect = new Rect(0, -100, 100, 100);

	GUIStyle style;

	Rect position;
	Rect positionavatar;
	Rect positionlabel;

	Vector2 scrollpos;

	Color background = new Color32(50, 50, 50, 128);
	Color white = new Color(255, 255, 255, 255);
	
	// Use this for initialization
	void Start () {
		GUIUtils2.Init();

		// The hide flags keep this material hidden and out of saved scenes.
		material = new Material (Shader.Find("Custom/TransDir"));
		material.hideFlags = HideFlags.HideAndDontSave;
		material.shader.hideFlags = HideFlags.HideAndDontSave;
		style = new GUIStyle();
		style.richText = true;
		style.wordWrap = true;
		style.normal.textColor = new Color32(255, 255, 255, 255);
		style.font = GameGlobal.TheInstance.SrcSkin.font;
		style.fontSize = GUIUtils2.GetFontSize( GUIUtils2.HUnit );
		// The rectangles are computed only once, so a later change in screen size does not move
		// them.
		position = new Rect();
		// (Screen.width - 500·R)/2 is the left margin of the centred column. The panel starts 100
		// units into it, the avatar 105 units and the label 200 units.
		position.x = 100 * GUIUtils2.R + (Screen.width - 500 *GUIUtils2.R) * 0.5f;
		position.y = 20 * GUIUtils2.R;
		position.width = 500 * GUIUtils2.R;
		position.height = ( GUIUtils2.H - 40) * GUIUtils2.R;
		positionavatar.x = (105 ) * GUIUtils2.R + (Screen.width - 500 *GUIUtils2.R) * 0.5f ;
		positionavatar.y = Screen.height - (115) * GUIUtils2.R;
		positionavatar.width = 90 * GUIUtils2.R;
		positionavatar.height = 90 * GUIUtils2.R;
		positionlabel = new Rect();
		positionlabel.x = (200) * GUIUtils2.R + (Screen.width - 500 *GUIUtils2.R) * 0.5f;
		positionlabel.y = 20 * GUIUtils2.R;
		positionlabel.width = (605-210) * GUIUtils2.R;
		positionlabel.height = ( GUIUtils2.H - 40) * GUIUtils2.R;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI2() {
		if(!On) {
			return;
		}
		GL.PushMatrix();
		GL.LoadPixelMatrix();
		float w = GUIUtils.LUnitsW();

		Rect recBg = new Rect(500, -300, w - 600, 280);
		Draw.LRectange(recBg, background);

		Rect recAv = new Rect(510, -290, 260, 260);
		Draw.LRectangeWithTexture(recAv, avatar, white);

		Rect recTx = new Rect(780, -290, w - 920, 260);

		GL.PopMatrix();

		// The text rectangle is converted from logical to screen units, and its top is set to 30
		// ratio-scaled pixels.
		Rect recLabel = GUIUtils.LogicalToPhysicalRect(recTx);
		recLabel.y = GUIUtils.Ratio() * 30;
		GUI.Label(recLabel, text, style);
	}

	public void OnGUI () {

		if(!On) {
			return;
		}
		// The pixel matrix for the Draw calls is pushed and later popped, so the GUI.Label drawn
		// afterwards uses normal GUI coordinates.
		GL.PushMatrix();
		GL.LoadPixelMatrix();

		
		Draw.RectangeDirect(position.x, position.y, position.width, position.height, background);
		Draw.RectangeWithTextureDirect(positionavatar.x, positionavatar.y, positionavatar.width, positionavatar.height, avatar, white);

		GL.PopMatrix();
		
		
		GUI.Label(positionlabel, text, style );
	}
}
