/*
 * Plays textures loaded from Resources by name. Each one fades in, then waits for the next button,
 * then fades out; AfterSlideShow is called after the last one. Callers fill textures and then call
 * ReStart, which loads them and fits the first to the screen. state is -1 before ReStart, then 0
 * started, 1 fading in, 2 waiting, 3 fading out and 4 finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideShower : MonoBehaviour 
{	
	public delegate void DAfterSlideShow();
	
	public List<string> textures;
	private List<Texture2D> gtextures = new List<Texture2D>();
	
	private int index;
	private int state = -1;
	
	private Rect position;
	
	private Rect next;
	
	public DAfterSlideShow AfterSlideShow;
	
	public Texture2D fade;
	public Texture2D next_button;
	
	private float time;
	
	public void ReStart()
	{
		gtextures.Clear();
		foreach(string s in textures)
			gtextures.Add(Resources.Load<Texture2D>(s));
		
		index = 0;
		
		{
		// Only the first texture's size sets position, and every later slide is drawn into that
		// same rectangle.
		Texture2D tex = gtextures[0];
		
		var H = tex.height; 				
		var W = tex.width;
			
		var height = Screen.height;
		var width = Screen.width;
		
		var r = (1.0f*width)/height;
		var div = (1.0f*W)/H;
		
		float dw;
		float dh;
		
		// dh ends up as the drawn width and dw as the drawn height. Example: a 1000x1000 image on
		// a 1600x900 screen gives div 1, which is at most r 1.78, so the image is drawn 900x900 at
		// x 350, y 0.
		if (div <= r)
		{
			dw = height;
			dh = height * div;
		}
		else
		{
			dh = width;
			dw = width / div;	
		}
		
		var x = width/2 - dh/2;
		var y = height/2 - dw/2;	
		
		position = new Rect(x,y,dh,dw);
		}
		
		// The next button is a square, one tenth of the screen width on each side, in the
		// bottom-right corner.
		var min = Screen.width*0.1f; 
		next = new Rect(Screen.width - min,Screen.height - min,min,min);	

			
		state = 0;
	}
	
	private void Update()
	{
		if (index >= gtextures.Count || state == 4)
			return;
		
		if (state == 0)
		{
			state = 1;
			time = 0;
		}
		
		if (state == 1 && time > 0.333f)
		{
			state = 2;
			time = 0;
		}
		
		if (state == 3 && time > 0.333f)
		{
			GoNext();
			
			if (index == gtextures.Count)
				state = 4;
			else				
				state = 1;
			time = 0;
		}
		
		// Each step is capped at 0.1 s, so one long frame can't skip most of a 0.333 s fade.
		time += Mathf.Min(Time.deltaTime, 0.1f);
	}
	
	private void OnGUI()
	{
		if (gtextures.Count == 0)
			return;
	
		// The screen is cleared to black on every GUI pass, which fills the margins around the
		// fitted image.
		GL.Clear(true,true,Color.black,0f);
		
		if (state >= 0 && state < 4 && index < gtextures.Count)
		{
			GUI.DrawTexture(position,gtextures[index]);
		}
		
		if (state == 2)
		{			
			if (GUI.Button(next, next_button))
			{
				state = 3;
				time = 0;
			}
		}
		if (state == 1 || state == 3)
		{
			// Overlay alpha: in state 1 it falls from 1 to 0 over a third of a second (1 -
			// time*3), revealing the slide; in state 3 it rises from 0 to 1.
			float a = Mathf.Clamp01(state == 3 ? time*3 : 1-time*3);
			var color = GUI.color;
			GUI.color = new Color(color.r, color.g, color.b, a);
			GUI.depth = -1000;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),fade);
		}
	}
	
	private void GoNext()
	{
		index++;
		if (index == gtextures.Count)
			AfterSlideShow();
	}
}
