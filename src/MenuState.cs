/*
 * Hands its inspector skin to MenuGlobal, which MenuLoadLevel later passes to GameGlobal.
 */
using UnityEngine;

public class MenuState : MonoBehaviour 
{	
	public GUISkin TheSkin;
	
	private void Start()
	{
		MenuGlobal.TheInstance.SrcSkin = TheSkin;
	}
	private void Update()
	{
		
	}
}
