using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the host does, on fresh engine and game state and its own
// PlayerPrefs file.
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Input.Reset();
		Time.time = 0f;
		EngineHost.QuitRequested = false;
		AudioListener.volume = 1f;
		Screen.SetResolution(1280, 720, false);
		Screen.dpi = 0f;
		GUIUtils.ratioc = 0f;
		GUIUtils2.inited = false;
		MenuGlobal.TheInstance = new MenuGlobal();
		GameGlobal.TheInstance = new GameGlobal();
		Scenes.Keyboard = false;
		Scenes.Register();
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) EngineHost.RunFrame();
	}

	protected static void Click(string text)
	{
		GUI.QueueClick(text);
		EngineHost.RunFrame();
	}

	protected static void Key(KeyCode key)
	{
		Input.PressKey(key);
		EngineHost.RunFrame();
	}

	protected static bool Shows(string item)
	{
		return GUI.Drawn.Contains(item);
	}

	protected static void StartMenu()
	{
		EngineHost.LoadLevel("smenu");
		EngineHost.RunFrame();
	}

	// Loads the battle as MenuLoadLevel does, with the scenario of that battle.
	protected static void StartBattle(string scenario)
	{
		StartMenu();
		GameGlobal.TheInstance.ScreenPlayName = "ScreenPlayTest";
		GameGlobal.TheInstance.ScreenPlayTag = scenario;
		MenuGlobal.TheInstance.Transfer2 = scenario;
		GameGlobal.TheInstance.SrcSkin = MenuGlobal.TheInstance.SrcSkin;
		EngineHost.LoadLevel("testscene");
		EngineHost.RunFrame();
	}

	protected static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	protected static GameActor Enemy(string prefab)
	{
		foreach (GameActor actor in GameGlobal.TheInstance.Actors)
			if (actor.ID == prefab && actor.Alive) return actor;
		return null;
	}

	// A hit through the game's own path, as a bullet of the originator would make it.
	protected static void Hit(GameObject what, float energy, GameObject originator)
	{
		Utils.SomethingWasHit(what, new Vector3(0, 0, energy), originator);
	}
}
