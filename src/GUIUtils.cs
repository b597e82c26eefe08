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
		float num = GUIUtils.Ratio();
		input.x *= num;
		input.y *= num;
		input.width *= num;
		input.height *= num;
		if (input.x < 0f)
		{
			// A negative coordinate is measured from the far edge: with ratio 1.08 on a 1920-wide
			// screen, x = -100 becomes -108 + 1920 = 1812.
			input.x += (float)GUIUtils.sw;
		}
		if (input.y < 0f)
		{
			input.y += (float)GUIUtils.sh;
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
		float num = Mathf.Min((float)GUIUtils.sw, (float)GUIUtils.sh);
		num /= 1000f;
		GUIUtils.ratioc = num;
		return num;
	}
	public static float LUnitsW()
	{
		if (Screen.width < Screen.height)
		{
			return 1000f;
		}
		return 1000f * ((float)Screen.width / (float)Screen.height);
	}
	public static int CMToPixels
	{
		get
		{
			// Screen.dpi is 0 when unknown; 96 is used then, giving (int)(96 / 2.54) = 37 pixels
			// per centimetre.
			float num = Screen.dpi;
			if (num == 0f)
			{
				num = 96f;
			}
			num /= 2.54f;
			return (int)num;
		}
	}
	public static float WidthInCMs
	{
		get
		{
			return (float)Screen.width / (float)GUIUtils.CMToPixels;
		}
	}
	public static float HeightInCMs
	{
		get
		{
			return (float)Screen.height / (float)GUIUtils.CMToPixels;
		}
	}
	public static float CMToPixelH(float requiredcms)
	{
		int cMToPixels = GUIUtils.CMToPixels;
		float num = (float)Screen.height;
		float num2 = num / (float)cMToPixels;
		// When the screen is taller than requiredcms, the real pixel size of a centimetre is
		// returned; otherwise it is shrunk by the available height in centimetres over
		// requiredcms, so that requiredcms fill the screen's height.
		if (num2 > requiredcms)
		{
			return (float)cMToPixels;
		}
		return (float)cMToPixels * num2 / requiredcms;
	}
	public static int LimitOnWidth(float pos)
	{
		if (pos < 0f)
		{
			pos = 0f;
		}
		if (pos > (float)Screen.width)
		{
			pos = (float)Screen.width;
		}
		return (int)pos;
	}
	public static int LimitOnHeight(float pos)
	{
		if (pos < 0f)
		{
			pos = 0f;
		}
		if (pos > (float)Screen.height)
		{
			pos = (float)Screen.height;
		}
		return (int)pos;
	}
	public static Rect CheckRect(Rect input)
	{
		// Positions and far edges are clamped into the screen; width and height are measured
		// between them.
		Rect result = new Rect((float)GUIUtils.LimitOnWidth(input.x), (float)GUIUtils.LimitOnHeight(input.y), (float)GUIUtils.LimitOnWidth(input.x + input.width) - (float)GUIUtils.LimitOnWidth(input.x), (float)GUIUtils.LimitOnHeight(input.y + input.height) - (float)GUIUtils.LimitOnHeight(input.y));
		return result;
	}
}
