/*
 * Converts between logical GUI units, pixels and centimetres using the screen size and DPI. Ratio
 * caches pixels per logical unit, together with the screen size, in static fields that
 * LogicalToPhysicalRect and Draw then reuse. The other helpers read Screen directly.
 */
using UnityEngine;
public class GUIUtils
{
	public static float ratioc;
	public static int sw;
	public static int sh;
	public static Rect LogicalToPhysicalRect(Rect input)
	{
		float ratio = GUIUtils.Ratio();
		input.x *= ratio;
		input.y *= ratio;
		input.width *= ratio;
		input.height *= ratio;
		if (input.x < 0f)
		{
			// A negative coordinate is measured from the far edge: with ratio 1.08 on a 1920-wide
			// screen, x = -100 becomes -108 + 1920 = 1812.
			input.x += GUIUtils.sw;
		}
		if (input.y < 0f)
		{
			input.y += GUIUtils.sh;
		}
		return input;
	}
	public static float Ratio()
	{
		// Once a non-zero ratio is stored it is returned for the rest of the run, so later
		// resolution changes are not picked up.
		if (GUIUtils.ratioc != 0f)
		{
			return GUIUtils.ratioc;
		}
		GUIUtils.sw = Screen.width;
		GUIUtils.sh = Screen.height;
		float ratio = Mathf.Min(GUIUtils.sw, GUIUtils.sh);
		ratio /= 1000f;
		GUIUtils.ratioc = ratio;
		return ratio;
	}
	public static float LUnitsW()
	{
		if (Screen.width < Screen.height)
		{
			return 1000f;
		}
		return 1000f * ((float)Screen.width / Screen.height);
	}
	public static int CMToPixels
	{
		get
		{
			// Screen.dpi is 0 when unknown; 96 is used then, giving (int)(96 / 2.54) = 37 pixels
			// per centimetre.
			float dpi = Screen.dpi;
			if (dpi == 0f)
			{
				dpi = 96f;
			}
			return (int)(dpi / 2.54f);
		}
	}
	public static float WidthInCMs
	{
		get
		{
			return (float)Screen.width / GUIUtils.CMToPixels;
		}
	}
	public static float HeightInCMs
	{
		get
		{
			return (float)Screen.height / GUIUtils.CMToPixels;
		}
	}
	public static float CMToPixelH(float requiredcms)
	{
		int cmToPixels = GUIUtils.CMToPixels;
		float heightInCMs = (float)Screen.height / cmToPixels;
		// When the screen is taller than requiredcms, the real pixel size of a centimetre is
		// returned; otherwise it is shrunk by the available height in centimetres over
		// requiredcms, so that requiredcms fill the screen's height.
		if (heightInCMs > requiredcms)
		{
			return cmToPixels;
		}
		return cmToPixels * heightInCMs / requiredcms;
	}
	public static int LimitOnWidth(float pos)
	{
		if (pos < 0f)
		{
			pos = 0f;
		}
		if (pos > Screen.width)
		{
			pos = Screen.width;
		}
		return (int)pos;
	}
	public static int LimitOnHeight(float pos)
	{
		if (pos < 0f)
		{
			pos = 0f;
		}
		if (pos > Screen.height)
		{
			pos = Screen.height;
		}
		return (int)pos;
	}
	public static Rect CheckRect(Rect input)
	{
		// Positions and far edges are clamped into the screen; width and height are measured
		// between them.
		return new Rect(GUIUtils.LimitOnWidth(input.x), GUIUtils.LimitOnHeight(input.y), GUIUtils.LimitOnWidth(input.x + input.width) - GUIUtils.LimitOnWidth(input.x), GUIUtils.LimitOnHeight(input.y + input.height) - GUIUtils.LimitOnHeight(input.y));
	}
}
