/*
 * Sets up a second unit system in which the screen width is always 1000 units, caching the derived
 * height, pixels per unit and units per centimetre in static fields. Init must run before the
 * other members, whose results are built from those fields.
 */
using UnityEngine;
public class GUIUtils2
{
	public static int W;
	public static int H;
	public static float R;
	public static float CM;
	public static float HUnit;
	public static bool inited;
	public static void Init()
	{
		if (GUIUtils2.inited)
		{
			return;
		}
		GUIUtils2.inited = true;
		int height = Screen.height;
		int width = Screen.width;
		float aspect = (float)Screen.width / Screen.height;

		// Screens taller than 720 pixels are switched to a 720-high fullscreen mode with the same
		// aspect, and the new size is used at once: 1920x1080 gives 1280x720, so H = 562 and R =
		// 1.28.
		if (Screen.height > 720f)
		{
			width = (int)(aspect * 720.0f);
			height = 720;
			Screen.SetResolution(width, 720, true);
		}
		
		GUIUtils2.W = 1000;
		GUIUtils2.H = (int)((float)GUIUtils2.W * height / width);
		GUIUtils2.R = width / 1000f;
		float dpi = Screen.dpi;
		if (dpi == 0f)
		{
			dpi = 96f;
		}
		// CM is a centimetre in units: 96 dpi gives 37.8 pixels, which divided by R = 1.28 is
		// about 29.5 units.
		GUIUtils2.CM = dpi / 2.54f / GUIUtils2.R;
		GUIUtils2.HUnit = 0.1f * GUIUtils2.H;
	}
	
	public static void InitOld()
	{
		
		GUIUtils2.W = 1000;
		GUIUtils2.H = (int)((float)GUIUtils2.W * Screen.height / Screen.width);
		GUIUtils2.R = Screen.width / 1000f;
		float dpi = Screen.dpi;
		if (dpi == 0f)
		{
			dpi = 96f;
		}
		GUIUtils2.CM = dpi / 2.54f / GUIUtils2.R;
		GUIUtils2.HUnit = 0.1f * GUIUtils2.H;
	}
	public static int GetFontSize(float lineheight)
	{
		return (int)(0.5f * GUIUtils2.R * lineheight);
	}
	public static float GetBlockSize(float wished, float max)
	{
		if (wished < max)
		{
			return 1f;
		}
		return wished / max;
	}
	public static float GetBlockSize2(float wishedw, float wishedh)
	{
		float wishedwunits = wishedw * GUIUtils2.CM;
		// Each side shrinks by the share that still fits, and the smaller factor scales CM. A 40
		// by 10 cm block at CM 29.5 needs 1180 of 1000 units in width, so about 25 units per
		// centimetre is returned.
		float widthfactor = (wishedwunits <= GUIUtils2.W) ? 1f : (GUIUtils2.W / wishedwunits);
		float wishedhunits = wishedh * GUIUtils2.CM;
		float heightfactor = (wishedhunits <= GUIUtils2.H) ? 1f : (GUIUtils2.H / wishedhunits);
		return Mathf.Min(widthfactor, heightfactor) * GUIUtils2.CM;
	}
}
