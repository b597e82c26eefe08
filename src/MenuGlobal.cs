/*
 * A process-wide singleton that tracks the path of the active menu GameObject and carries data
 * between scenes. The constructor loads the settings or falls back to defaults, then saves and
 * applies them. GoTo disables the IMenu at the current path and enables the one at the new path.
 */
using UnityEngine;

public class MenuGlobal
{
	public static MenuGlobal TheInstance = new MenuGlobal();

	public string Path;
	
	public GameSettings TheGameSettings;
	
	public string ToGo;
	
	public string Transfer1;
	public string Transfer2;
	public object Transfer3;
	
	public GUISkin SrcSkin;
	
	public MenuGlobal()
	{
		TheGameSettings = GameSettings.Load();
		if (TheGameSettings == null)
			TheGameSettings = new GameSettings();
		
		Path = "/MainMenu";
		
		TheGameSettings.Save();
		TheGameSettings.Apply();
	}

	public void ReturnFromGame()
	{
		TheGameSettings.Apply();
		if (GameGlobal.TheInstance.Result == 1)
		{
			TheGameSettings.LevelFinished++;
			// A win raises the count by one, capped at 3; a win at 3 stays at 3.
			if (TheGameSettings.LevelFinished > 3)
				TheGameSettings.LevelFinished = 3;
			
			TheGameSettings.Save();
		}
		
		Path = "/MainMenu";
		
		Application.LoadLevel("smenu");		
		
		// Navigation is deferred: a later menu OnGUI picks up ToGo through InvokeLater, once the
		// menu scene's objects can be found.
		ToGo = "/MainMenu/ChooseLevel/ExitFromPlay";
	}
	
	public void InvokeLater()
	{
		if (ToGo != null)
			GoTo(ToGo);
		ToGo = null;
	}
	
	public void GoTo(string path)
	{
		GameObject.Find(Path).GetComponent<IMenu>().enabled = false;
		GameObject.Find(Path).GetComponent<IMenu>().WasEnabled(false);
		Path = path;
		
		GameObject.Find(Path).GetComponent<IMenu>().enabled = true;
		GameObject.Find(Path).GetComponent<IMenu>().WasEnabled(true);
	}
}
