/*
 * Drives the smenu menus by clicking button text and pressing keys, each action running one engine
 * frame. Tests check the drawn GUI entries, the MenuGlobal transfers, QuitRequested and the
 * settings in the per-test prefs file. The slide show and the route from Battle 1 into the loaded
 * battle are followed frame by frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The menus on the "smenu" scene that the start builds.
public class MenuTests : GameTest
{
	[Fact]
	public void MainMenuOpensEachScreenAndExitQuits()
	{
		StartMenu();
		Assert.True(Shows("label: Mechat (LITE)"));
		Assert.True(Shows("button: Help & credits"));
		Click("Start");
		Assert.True(Shows("label: Choose battle"));
		Key(KeyCode.Escape);
		Click("Options");
		Assert.True(Shows("label: Options"));
		Key(KeyCode.Escape);
		Assert.False(EngineHost.QuitRequested);
		Click("Exit");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits()
	{
		StartMenu();
		Key(KeyCode.Escape);
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void ChooseBattleFillsTheTransfersAndOpensTheLoadScreen()
	{
		StartMenu();
		Click("Start");
		Assert.True(Shows("button: Battle 1"));
		// With nothing finished only Battle 1 is open, and clicking the disabled Battle 2 must
		// leave Transfer2 unset.
		Assert.True(Shows("button (disabled): Battle 2"));
		Assert.True(Shows("button (disabled): Battle 3"));
		Click("Battle 2");
		Assert.Null(MenuGlobal.TheInstance.Transfer2);
		Click("Battle 1");
		Assert.Equal("ScreenPlayTest", MenuGlobal.TheInstance.Transfer1);
		Assert.Equal("S1", MenuGlobal.TheInstance.Transfer2);
		Assert.Equal(new List<string> { "mission 1 start" }, MenuGlobal.TheInstance.Transfer3);
		Assert.Equal("/MainMenu/ChooseLevel/LoadLevel", MenuGlobal.TheInstance.Path);
	}

	[Theory]
	[InlineData(1, "button: Battle 2", "button (disabled): Battle 3")]
	[InlineData(2, "button: Battle 2", "button: Battle 3")]
	public void LaterBattlesOpenWithLevelFinished(int finished, string second, string third)
	{
		// Set before StartMenu so the choose screen reads it: 1 opens Battle 2, and 2 also opens
		// Battle 3.
		MenuGlobal.TheInstance.TheGameSettings.LevelFinished = finished;
		StartMenu();
		Click("Start");
		Assert.True(Shows(second));
		Assert.True(Shows(third));
		Assert.True(Shows("button: Back"));
	}

	[Fact]
	public void BackAndEscapeReturnFromEachScreen()
	{
		StartMenu();
		foreach (string screen in new string[] { "Start", "Options", "Help & credits" })
		{
			Click(screen);
			Click("Back");
			Assert.True(Shows("label: Mechat (LITE)"));
			Click(screen);
			// After Escape, one more frame is needed before the title label is drawn again.
			Key(KeyCode.Escape);
			Frames(1);
			Assert.True(Shows("label: Mechat (LITE)"));
		}
		Assert.False(EngineHost.QuitRequested);
	}

	[Fact]
	public void OptionsBackAppliesTheVolumeAndANewStartReadsTheSliders()
	{
		StartMenu();
		Click("Options");
		// Sliders 0 to 2 are set to 0.2, 0.9 and 0.1, and slider 0 becomes the listener volume on
		// Back. A fresh MenuGlobal later reads the saved values back and draws them with two
		// decimals.
		GUI.QueueSlider(0, 0.2f);
		GUI.QueueSlider(1, 0.9f);
		GUI.QueueSlider(2, 0.1f);
		Frames(1);
		Click("Back");
		Assert.Equal(0.2f, AudioListener.volume);
		MenuGlobal.TheInstance = new MenuGlobal();
		StartMenu();
		Click("Options");
		Assert.Equal(new List<string> { "slider: 0.20", "slider: 0.90", "slider: 0.10" }, GUI.Drawn.FindAll(s => s.StartsWith("slider")));
	}

	[Fact]
	public void HelpShowsTheCredits()
	{
		StartMenu();
		Click("Help & credits");
		Assert.Contains(GUI.Drawn, s => s.StartsWith("label: <b>Mechat</b>") && s.Contains("Credits:"));
	}

	[Fact]
	public void SlideShowFadesInWaitsForNextAndCallsBackAfterTheLast()
	{
		StartMenu();
		SlideShower slides = Find("SlideShow").GetComponent<SlideShower>();
		int finished = 0;
		slides.textures.AddRange(new string[] { "one", "two" });
		slides.AfterSlideShow = () => finished++;
		slides.ReStart();
		slides.enabled = true;
		Frames(2);
		// For about 20 frames a slide fades in with no next button. After the last next, the
		// callback runs once within 20 frames, and a frame later no texture is drawn.
		Assert.True(Shows("texture: one") && Shows("texture: fade") && !Shows("button: next"));
		Frames(20);
		Assert.True(Shows("texture: one") && Shows("button: next") && !Shows("texture: fade"));
		Click("next");
		Frames(40);
		Assert.True(Shows("texture: two") && Shows("button: next"));
		Click("next");
		Assert.Equal(0, finished);
		Frames(20);
		Assert.Equal(1, finished);
		Frames(1);
		Assert.DoesNotContain(GUI.Drawn, s => s.StartsWith("texture"));
	}

	[Fact]
	public void LoadBattlePlaysTheStartSlideThenLoadsTheBattleWithTheSettings()
	{
		// Set in the menu settings, the difficulty must reach GameGlobal once the start slide and
		// the transport label have passed and the battle loads.
		MenuGlobal.TheInstance.TheGameSettings.GameplayDifficulty = 0.8f;
		StartMenu();
		Click("Start");
		Click("Battle 1");
		Frames(20);
		Assert.True(Shows("texture: mission 1 start"));
		Click("next");
		Frames(20);
		Assert.True(Shows("label: ... transporting to battle ..."));
		Frames(2);
		Assert.Equal("testscene", EngineHost.SceneName);
		Assert.Equal(0.8f, GameGlobal.TheInstance.GameplayDifficulty);
		Assert.Equal("S1", GameGlobal.TheInstance.ScreenPlayTag);
		Assert.Equal("ScreenPlayTest", GameGlobal.TheInstance.ScreenPlayName);
		Assert.NotNull(GameGlobal.TheInstance.SrcSkin);
	}

	[Fact]
	public void SettingsRoundTripThroughPlayerPrefs()
	{
		GameSettings settings = new GameSettings();
		settings.SoundVolume = 0.3f;
		settings.LevelFinished = 2;
		// Save and Load go through the prefs file named in the GameTest constructor, so each test
		// sees only its own saves.
		settings.Save();
		GameSettings loaded = GameSettings.Load();
		Assert.Equal(0.3f, loaded.SoundVolume);
		Assert.Equal(2, loaded.LevelFinished);
		loaded.Apply();
		Assert.Equal(0.3f, AudioListener.volume);
	}
}
