/*
 * Plays whole battles through the GameTest helpers. Each test loads a scenario with StartBattle,
 * then acts through hits, messages or direct game calls. It runs a counted number of frames and
 * checks the living actors, the scene name, the drawn GUI entries and the saved settings. Frame
 * counts sit just before and just after an expected change.
 */
using UnityEngine;
using Xunit;

// A battle on the "testscene" scene that the start builds.
public class BattleTests : GameTest
{
	/// <summary>
	/// Enemy is asked again after every hit, because it returns only a living actor with that ID;
	/// the loop ends once none is left. The mech is the originator, as for its own bullet.
	/// </summary>
	static void KillAll(string prefab)
	{
		for (GameActor enemy = Enemy(prefab); enemy != null; enemy = Enemy(prefab))
			Hit(enemy.gameObject, 100000f, Find("/Mechat"));
	}

	[Fact]
	public void WavesComeFromThePlaceholdersAndTheBattleIsWonAfterTheLast()
	{
		// Set before StartBattle so that the loaded battle reads it; the tank's AIQuality is
		// expected to match it.
		GameGlobal.TheInstance.GameplayDifficulty = 0.5f;
		StartBattle("S1");
		GameActor tank = Enemy("Tank");
		Assert.Equal(new Vector3(1500, 0.5f, 1600), tank.transform.position);
		Assert.Equal("2", tank.Team);
		Assert.NotNull(Enemy("Turret"));
		Assert.Equal(0.5f, tank.GetComponent<ArmyCarAI2>().AIQuality);
		Assert.Equal(7500f, Find("/Mechat").GetComponent<Armor>().MaxShield);
		Assert.Null(Enemy("Fencer"));
		KillAll("Tank");
		// One frame after the last tank dies, the next wave's Fencer must already exist.
		Frames(1);
		Assert.NotNull(Enemy("Fencer"));
		KillAll("Fencer");
		// The battle scene must remain 400 frames after the last kill, and the menu must be loaded
		// 100 frames later with a result of 1.
		Frames(400);
		Assert.Equal("testscene", EngineHost.SceneName);
		Frames(100);
		Assert.Equal("smenu", EngineHost.SceneName);
		Assert.Equal(1, GameGlobal.TheInstance.Result);
	}

	[Fact]
	public void AWaveWithALivingEnemyStaysAndAWaveWithOnlyTheSayerEndsWithIt()
	{
		StartBattle("S2");
		KillAll("Tank");
		Frames(1);
		Assert.Null(Enemy("BallTank"));
		// In S2 the BallTank wave is absent one frame after the tanks die and present 260 frames
		// later.
		Frames(260);
		Assert.NotNull(Enemy("BallTank"));
		KillAll("BallTank");
		Frames(300);
		Assert.Equal("testscene", EngineHost.SceneName);
	}

	[Fact]
	public void AWinShowsTheEndSlideThenTheResultAndOpensTheNextBattle()
	{
		StartBattle("S1");
		Find("/GameManager").GetComponent<GameManager>().ExitGame(1);
		Frames(25);
		// Shows matches whole drawn entries, so the result label has to stay hidden until next is
		// clicked on the end slide.
		Assert.True(Shows("texture: mission 1 end"));
		Assert.False(Shows("label: Battle finished"));
		Click("next");
		Frames(20);
		Assert.True(Shows("label: Battle finished"));
		Assert.True(Shows("label: You have won"));
		Assert.Equal(1, GameSettings.Load().LevelFinished);
		Click("Back");
		Click("Start");
		// The entry has no "(disabled)" marker, so Battle 2 is now open.
		Assert.True(Shows("button: Battle 2"));
	}

	[Fact]
	public void ThePlayersDeathLosesTheBattleAndSavesNothing()
	{
		StartBattle("S1");
		Hit(Find("/Mechat"), 1000000f, null);
		Frames(140);
		Assert.Equal("testscene", EngineHost.SceneName);
		Frames(20);
		Assert.True(Shows("label: You have lost"));
		Assert.False(Shows("texture: mission 1 end"));
		Assert.Equal(0, GameSettings.Load().LevelFinished);
	}

	[Fact]
	public void AnotherResultShowsNoVerdict()
	{
		StartBattle("S1");
		Find("/GameManager").GetComponent<GameManager>().ExitGame(2);
		Frames(3);
		Assert.True(Shows("label: Battle finished"));
		Assert.True(Shows("label: "));
		Assert.Equal(0, MenuGlobal.TheInstance.TheGameSettings.LevelFinished);
	}

	[Fact]
	public void LevelFinishedStopsAtThree()
	{
		// With 3 already saved, a win must leave the saved count at 3 and not raise it to 4.
		MenuGlobal.TheInstance.TheGameSettings.LevelFinished = 3;
		GameGlobal.TheInstance.Result = 1;
		MenuGlobal.TheInstance.ReturnFromGame();
		Assert.Equal(3, GameSettings.Load().LevelFinished);
	}

	[Fact]
	public void EscapeTogglesTheInGameMenuAndExitLoses()
	{
		StartBattle("S1");
		Assert.Null(Find("/InGameMenu"));
		Key(KeyCode.Escape);
		Assert.NotNull(Find("/InGameMenu"));
		Assert.Null(Find("/ubOpt"));
		Key(KeyCode.Escape);
		Assert.Null(Find("/InGameMenu"));
		Assert.NotNull(Find("/ubOpt"));
		Find("/GameManager").SendMessage("OnExit", null);
		Frames(3);
		Assert.Equal("smenu", EngineHost.SceneName);
		Assert.True(Shows("label: You have lost"));
	}

	[Fact]
	public void ALouderLineReplacesTheCurrentOneWhichHidesAfterTempo()
	{
		StartBattle("S1");
		Frames(1);
		Assert.True(Shows("label: Tanks ahead. Destroy them all."));
		// Loudness 1 leaves the current line up, while loudness 5 replaces it; the replacement is
		// gone 201 frames later.
		SayerManager manager = Find("/SayYouSayMe").GetComponent<SayerManager>();
		manager.Say(new SayData { Text = "quiet", Loudness = 1 });
		Frames(1);
		Assert.True(Shows("label: Tanks ahead. Destroy them all."));
		manager.Say(new SayData { Text = "loud", Loudness = 5 });
		Frames(1);
		Assert.True(Shows("label: loud"));
		Frames(201);
		Assert.False(Shows("label: loud"));
	}

	[Fact]
	public void TheSayersActorDiesAfterFiveSeconds()
	{
		StartBattle("S1");
		GameActor sayer = null;
		// The sayer is taken to be the actor marked virtual. Its death must fall between frame 245
		// and frame 255.
		foreach (GameActor actor in GameGlobal.TheInstance.Actors) if (actor.IsVirtual) sayer = actor;
		Assert.True(sayer.Alive);
		Frames(245);
		Assert.True(sayer.Alive);
		Frames(10);
		Assert.False(sayer.Alive);
	}
}
