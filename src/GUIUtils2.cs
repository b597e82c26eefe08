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
		int num = Screen.height;
		int num2 = Screen.width;
		float num3 = (float)Screen.width / (float)Screen.height;

		// Screens taller than 720 pixels are switched to a 720-high fullscreen mode with the same
		// aspect, and the new size is used at once: 1920x1080 gives 1280x720, so H = 562 and R =
		// 1.28.
		if (Screen.height > 720f)
		{
			num2 = (int)(num3 * 720.0f);
			num = 720;
			Screen.SetResolution(num2, 720, true);
		}
		
		GUIUtils2.W = 1000;
		GUIUtils2.H = (int)((float)GUIUtils2.W * (float)num / (float)(num2));
		GUIUtils2.R = (float)num2 / 1000f;
		float num4 = Screen.dpi;
		if (num4 == 0f)
		{
			num4 = 96f;
		}
		num4 /= 2.54f;
		// CM is a centimetre in units: 96 dpi gives 37.8 pixels, which divided by R = 1.28 is
		// about 29.5 units.
		num4 /= GUIUtils2.R;
		GUIUtils2.CM = num4;
		GUIUtils2.HUnit = 0.1f * (float)GUIUtils2.H;
	}
	
	public static void InitOld()
	{
		
		GUIUtils2.W = 1000;
		GUIUtils2.H = (int)((float)GUIUtils2.W * (float)Screen.height / (float)Screen.width);
		GUIUtils2.R = (float)Screen.width / 1000f;
		float num = Screen.dpi;
		if (num == 0f)
		{
			num = 96f;
		}
		num /= 2.54f;
		num /= GUIUtils2.R;
		GUIUtils2.CM = num;
		GUIUtils2.HUnit = 0.1f * (float)GUIUtils2.H;
	}
	public static int GetFontSize(float lineheight)
	{
		float num = 0.5f;
		return (int)(num * GUIUtils2.R * lineheight);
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
		float num = wishedw * GUIUtils2.CM;
		// Each side shrinks by the share that still fits, and the smaller factor scales CM. A 40
		// by 10 cm block at CM 29.5 needs 1180 of 1000 units in width, so about 25 units per
		// centimetre is returned.
		float num2 = (num <= (float)GUIUtils2.W) ? 1f : ((float)GUIUtils2.W / num);
		float num3 = wishedh * GUIUtils2.CM;
		float num4 = (num3 <= (float)GUIUtils2.H) ? 1f : ((float)GUIUtils2.H / num3);
		return Mathf.Min(num2, num4) * GUIUtils2.CM;
	}
}
