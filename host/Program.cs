/*
 * The start: plays the engine's part of loading the scenes and running frames, and reads typed
 * commands, one a line; after each it prints the screen of the last frame.
 */
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The flag is read while the battle scene is built, so it has to be set before any level
		// loads; any argument equal to "keyboard" turns it on.
		Scenes.Keyboard = Array.IndexOf(args, "keyboard") >= 0;
		Scenes.Register();
		EngineHost.LoadLevel("smenu");
		// One frame runs before the first print so that the menu has drawn something for
		// PrintScreen to list.
		EngineHost.RunFrame();
		PrintScreen();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// The line splits into at most two parts, the command word and the rest: "send /Mechat
			// Fire on" gives "send" and "/Mechat Fire on".
			string[] words = line.Trim().Split(new char[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
			try
			{
				switch (words[0])
				{
					// A blank line is skipped without printing the screen again.
					case "": continue;
					case "quit": return;
					case "run": Frames(int.Parse(rest)); break;
					case "click": GUI.QueueClick(rest); Frames(1); break;
					case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Frames(1); break;
					case "button":
						// The state is the last word, so a button name may hold spaces: "button
						// Fire 1 on" sets "Fire 1" to true. With no space, cut is -1 and Substring
						// throws an ArgumentException, which the catch below reports.
						int cut = rest.LastIndexOf(' ');
						Input.SetButton(rest.Substring(0, cut), rest.Substring(cut + 1) == "on");
						break;
					case "axis":
						string[] axis = rest.Split(' ');
						Input.SetAxis(axis[0], Number(axis[1]));
						break;
					case "slider":
						string[] slider = rest.Split(' ');
						GUI.QueueSlider(int.Parse(slider[0]), Number(slider[1]));
						Frames(1);
						break;
					case "send":
						// A limit of three parts keeps any spaces inside the argument; without an
						// argument the message gets null.
						string[] send = rest.Split(new char[] { ' ' }, 3);
						GameObject target = GameObject.Find(send[0]);
						if (target == null) { Console.WriteLine("no object " + send[0]); continue; }
						target.SendMessage(send[1], send.Length > 2 ? send[2] : null);
						break;
					case "joystick":
						string[] stick = rest.Split(' ');
						GameObject hud = GameObject.Find("/HUD4Mechat");
						if (hud == null) { Console.WriteLine("no object /HUD4Mechat"); continue; }
						hud.GetComponent<EasyJoystick>().JoystickAxis = new Vector2(Number(stick[0]), Number(stick[1]));
						break;
					case "tilt": Input.acceleration.x = Number(rest); break;
					case "look": Look(); continue;
					default: Console.WriteLine("commands: run N, click TEXT, key NAME, button NAME on|off, axis NAME VALUE, slider N VALUE, send PATH METHOD [ARG], joystick X Y, tilt X, look, quit"); continue;
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				// The bad line is reported, and the screen is not printed again.
				Console.WriteLine("cannot read: " + line + " (" + e.Message + ")");
				continue;
			}
			PrintScreen();
		}
	}

	static float Number(string text)
	{
		// The invariant culture reads "0.5" the same whatever the machine's locale is.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Frames(int count)
	{
		// The loop stops early once a frame requests quitting; a count of zero or less runs
		// nothing.
		for (int i = 0; i < count && !EngineHost.QuitRequested; i++) EngineHost.RunFrame();
	}

	static void PrintScreen()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "== {0}, {1:0.00} s ==", EngineHost.SceneName, Time.time));
		foreach (string item in GUI.Drawn) Console.WriteLine(item);
		foreach (GL.Quad quad in GL.quads)
		{
			Vector3 first = quad.vertices[0];
			Vector3 size = quad.vertices[2] - first;
			Color32 c = quad.color;
			// An untextured quad shows its RGBA colour in hex, so opaque red prints "colour
			// #FF0000FF".
			string name = quad.texture != null ? quad.texture.name : string.Format("colour #{0:X2}{1:X2}{2:X2}{3:X2}", c.r, c.g, c.b, c.a);
			Console.WriteLine("quad: " + name + " at (" + Whole(first.x) + ", " + Whole(first.y) + ") size (" + Whole(size.x) + ", " + Whole(size.y) + ")");
		}
	}

	static string Whole(float value)
	{
		// Math.Round rounds halves to even, so 2.5 prints "2" and 3.5 prints "4"; NaN is handled
		// first because casting it to int gives no meaningful number.
		return float.IsNaN(value) ? "NaN" : ((int)Math.Round(value)).ToString(CultureInfo.InvariantCulture);
	}

	static void Look()
	{
		foreach (GameObject go in EngineHost.Roots)
		{
			// Only root objects are listed, and inactive ones are left out.
			if (!go.activeSelf) continue;
			string text = go.name + " " + go.transform.position;
			GameActor actor = go.GetComponent<GameActor>();
			if (actor != null) text += " team " + actor.Team + (actor.Alive ? " alive" : " dead");
			Console.WriteLine(text);
		}
	}
}
