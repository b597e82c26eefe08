/*
 * Runs the enemy AI in the battle scenes and checks what it decides: the target and level of its
 * current command, its attack state, whether a weapon's fireopen is set, and armor shields. Most
 * tests start a scenario through the shared test base, place units by hand and run frames between
 * checks. Two tests build the command chain and the navigation classes directly and step them
 * themselves.
 */
using UnityEngine;
using Xunit;

// The enemy units that the battle scenes bring.
public class AITests : GameTest
{
	GameObject mech;

	/// <summary>
	/// Moves the Turret, when the scenario has one, to a fixed point before any frame runs; tests
	/// that call StartBattle directly keep it where the scene puts it.
	/// </summary>
	void Battle(string scenario)
	{
		StartBattle(scenario);
		mech = Find("/Mechat");
		if (Enemy("Turret") != null) Enemy("Turret").transform.position = new Vector3(1500, 0, 1000);
	}

	[Fact]
	public void TheTankApproachesTheMechTurnsToItAndFires()
	{
		Battle("S1");
		GameActor tank = Enemy("Tank");
		tank.transform.position = new Vector3(1500, 0.5f, 1800);
		ArmyCarAI2 ai = tank.GetComponent<ArmyCarAI2>();
		Frames(30);
		Assert.Same(mech, ai.CurrentCommand.TheGameObject);
		Assert.Equal(ArmyCarAIState.Approach, ai.CurrentAttackState);
		RaycastHit ground;
		// Destination holds x and z, so the ray starts 1000 above it and looks 2000 down; the
		// first collider hit must belong to the terrain's root.
		Assert.True(Physics.Raycast(new Ray(new Vector3(ai.Destination.x, 1000, ai.Destination.y), new Vector3(0, -1, 0)), out ground, 2000));
		Assert.Equal("Terrain", ground.collider.transform.root.tag);
		Frames(900);
		Assert.Equal(ArmyCarAIState.InPosition, ai.CurrentAttackState);
		Assert.True(Vector3.Distance(tank.transform.position, mech.transform.position) < 150f);
		Assert.True(Utils.GetAngleOnPlain(tank.transform, mech.transform) < 0.1f);
		Armor armor = mech.GetComponent<Armor>();
		Assert.True(armor.CurrentShield < armor.MaxShield);
	}

	[Fact]
	public void TheBallTankClosesInAndFiresBallsThatSpareItself()
	{
		Battle("S2");
		Hit(Enemy("Tank").gameObject, 100000f, mech);
		Frames(260);
		Enemy("Turret").transform.position = new Vector3(1500, 0, 1000);
		GameActor balls = Enemy("BallTank");
		Armor armor = mech.GetComponent<Armor>();
		Frames(800);
		Assert.True(Vector3.Distance(balls.transform.position, mech.transform.position) < 60f);
		Assert.True(armor.CurrentShield < armor.MaxShield);
		Assert.True(balls.Alive);
	}

	[Fact]
	public void AHitFromAnotherTeamMakesTheAttackerTheTargetAndOneFromItsOwnTeamDoesNot()
	{
		Battle("S1");
		ArmyCarAI2 ai = Enemy("Tank").GetComponent<ArmyCarAI2>();
		// The Turret is on the Tank's team, so its hit must leave the command at level 1, while
		// the mech's hit raises it to 3 and makes the mech the target.
		Hit(ai.gameObject, 1f, Enemy("Turret").gameObject);
		Assert.Equal(1, ai.CurrentCommand.Level);
		Hit(ai.gameObject, 1f, mech);
		Assert.Equal(3, ai.CurrentCommand.Level);
		Assert.Same(mech, ai.CurrentCommand.TheGameObject);
	}

	[Fact]
	public void BelowHalfItsFrontArmorTheTankFleesAndComesBackOnceItGrew()
	{
		Battle("S1");
		ArmyCarAI2 ai = Enemy("Tank").GetComponent<ArmyCarAI2>();
		Armor front = Enemy("Tank").GetComponent<Armor>();
		front.CurrentShield = 100f;
		Frames(20);
		Assert.Equal(MCommandType.Flee, ai.CT);
		Frames(250);
		// No frame runs between raising the shield and this check, so Flee must still hold until
		// the AI looks again.
		front.CurrentShield = 400f;
		Assert.Equal(MCommandType.Flee, ai.CT);
		Frames(270);
		Assert.Equal(MCommandType.Attack, ai.CT);
	}

	[Fact]
	public void ADeadTargetIsDropped()
	{
		Battle("S1");
		ArmyCarAI2 ai = Enemy("Tank").GetComponent<ArmyCarAI2>();
		Frames(20);
		Assert.Same(mech, ai.CurrentCommand.TheGameObject);
		// No frame runs after the lethal hit, so the target must be cleared during the Hit call
		// itself.
		Hit(mech, 1000000f, null);
		Assert.Null(ai.CurrentCommand.TheGameObject);
	}

	[Fact]
	public void AUnitOfItsOwnTeamInFrontStopsTheTank()
	{
		Battle("S1");
		GameActor tank = Enemy("Tank");
		tank.transform.position = new Vector3(1500, 0.5f, 1800);
		Frames(400);
		Assert.True(tank.rigidbody.velocity.magnitude > 10f);
		// Puts the Turret, of the Tank's team, 15 units straight ahead of the moving Tank; after
		// 30 frames to react it must move less than 1 unit in the next 20.
		Enemy("Turret").transform.position = tank.transform.position + tank.transform.forward * 15f;
		Frames(30);
		Vector3 stopped = tank.transform.position;
		Frames(20);
		Assert.True(Vector3.Distance(stopped, tank.transform.position) < 1f);
	}

	[Fact]
	public void TheShooterHoldsFireWhileSomethingElseIsInTheWay()
	{
		Battle("S1");
		GameActor tank = Enemy("Tank");
		tank.transform.position = new Vector3(1500, 0.5f, 1560);
		tank.transform.rotation = Quaternion.Euler(0, 180, 0);
		WeaponGun gun = tank.GetComponentInChildren<WeaponGun>();
		Frames(60);
		Assert.True(gun.fireopen);
		// The Tank faces 180 degrees, so forward is -z and the barrel at z 1530 stands 30 units
		// straight ahead of the Tank at z 1560.
		Find("/Barrel").transform.position = new Vector3(1500, 2, 1530);
		Frames(2);
		Assert.False(gun.fireopen);
	}

	[Fact]
	public void TheFencerStopsOnlyWithinItsReachSwingsWithinTwentyFiveAndNotBeyond()
	{
		Battle("S3");
		GameActor fencer = Enemy("Fencer");
		WeaponSword sword = fencer.GetComponentInChildren<WeaponSword>();
		WeaponWrecker wrecker = fencer.GetComponentInChildren<WeaponWrecker>();
		// The three placements sit 27 from 1500 along x, then 18 and 30 along z, each turned to
		// face back along its offset toward the lower coordinate.
		fencer.transform.position = new Vector3(1527, 0.5f, 1500);
		fencer.transform.rotation = Quaternion.Euler(0, -90, 0);
		Frames(25);
		Assert.Equal(ArmyCarAIState.Approach, fencer.GetComponent<ArmyCarAI2>().CurrentAttackState);
		fencer.transform.position = new Vector3(1500, 0.5f, 1518);
		fencer.transform.rotation = Quaternion.Euler(0, 180, 0);
		Frames(120);
		Assert.Equal(ArmyCarAIState.InPosition, fencer.GetComponent<ArmyCarAI2>().CurrentAttackState);
		Assert.True(sword.fireopen && wrecker.GetComponent<AudioSource>().isPlaying);
		fencer.transform.position = new Vector3(1500, 0.5f, 1530);
		fencer.rigidbody.velocity = Vector3.zero;
		// With the AI disabled EngineHost skips its frame methods, and with velocity zero
		// Physics.Step no longer moves the Fencer, so it stays 30 out.
		fencer.GetComponent<ArmyCarAI2>().enabled = false;
		Frames(110);
		Assert.False(sword.fireopen || wrecker.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void TheTurretTurnsToTheNearestEnemyAndFiresWhenAimedInRangeAndClear()
	{
		StartBattle("S1");
		mech = Find("/Mechat");
		GameActor turret = Enemy("Turret");
		turret.transform.position = new Vector3(1600, 0, 1600);
		HidgeFixer hinge = turret.GetComponentInChildren<HidgeFixer>();
		WeaponGun gun = turret.GetComponentInChildren<WeaponGun>();
		Frames(200);
		Assert.Same(mech, turret.GetComponent<TurretAI>().CurrentCommand.TheGameObject);
		// -135 degrees is the yaw facing toward lower x and lower z from the turret at 1600, 1600;
		// the gun's world yaw reads 225 and is shifted by 360 to match.
		Assert.Equal(-135f, hinge.position, 0);
		Assert.Equal(-135f, gun.transform.eulerAngles.y - 360f, 0);
		Assert.True(gun.fireopen);
		// 1590, 1590 lies on that -135 degree line, 10 units along each axis from the turret, so
		// the barrel stands in the line of fire.
		Find("/Barrel").transform.position = new Vector3(1590, 2, 1590);
		Frames(70);
		Assert.False(gun.fireopen);
		Find("/Barrel").transform.position = new Vector3(1000, 2, 1000);
		turret.transform.position = new Vector3(1600, 0, 1700);
		Frames(70);
		Assert.False(gun.fireopen);
	}

	[Fact]
	public void TheTurretDropsATargetBeyondTwiceItsReachAndAnswersAHit()
	{
		StartBattle("S1");
		mech = Find("/Mechat");
		TurretAI ai = Enemy("Turret").GetComponent<TurretAI>();
		Hit(ai.gameObject, 1f, mech);
		Assert.Same(mech, ai.CurrentCommand.TheGameObject);
		Assert.Equal(3, ai.CurrentCommand.Level);
		mech.transform.position = new Vector3(1500, 0.5f, 1100);
		bool dropped = false;
		for (int i = 0; i < 150 && !dropped; i++)
		{
			Frames(1);
			dropped = ai.CurrentCommand.TheGameObject == null;
		}
		Assert.True(dropped);
	}

	[Fact]
	public void TheCommandChainRunsItsLastEntryReplacesByLevelAndDropsExecutedOnes()
	{
		MAI0 ai = new GameObject("ai").AddComponent<MAI0>();
		MCommand nothing = new MCommand(MCommandType.Nothing, 0);
		MCommand attack = new MCommand(MCommandType.Attack, 3);
		MCommand flee = new MCommand(MCommandType.Flee, 3);
		// Traced: Nothing at level 0 then Attack at 3 makes Attack current; Flee at the same level
		// replaces Attack, leaving two entries; with Flee marked executed, an executed Attack at
		// level 1 leaves only Nothing.
		ai.ReceiveCommand(nothing);
		ai.ReceiveCommand(attack);
		Assert.Same(attack, ai.CurrentCommand);
		ai.ReceiveCommand(flee);
		Assert.Same(flee, ai.CurrentCommand);
		Assert.Equal(2, ai.Commands.Count);
		flee.IsExecuted = true;
		ai.ReceiveCommand(new MCommand(MCommandType.Attack, 1) { IsExecuted = true });
		Assert.Same(nothing, ai.CurrentCommand);
		Assert.Equal(1, ai.Commands.Count);
	}

	[Fact]
	public void PathNavigationFollowsTheCornersAndReportsArrived()
	{
		Battle("S1");
		GameActor tank = Enemy("Tank");
		// Disabling ArmyCarAI2 makes EngineHost skip its frame methods, so only the test's own
		// navigation drives the Tank through DriveWire.
		tank.GetComponent<ArmyCarAI2>().enabled = false;
		MECarNavigationPoly navigation = new MECarNavigationPoly();
		navigation.Setup(tank.gameObject);
		navigation.RecalculateTo(new Vector2(1560, 1700));
		Assert.Equal(1, navigation.mode);
		for (int i = 0; i < 800 && !navigation.Arrived; i++)
		{
			navigation.Navigate();
			tank.GetComponent<MECarControl>().DriveWire = navigation.Controls;
			Frames(1);
		}
		Assert.True(navigation.Arrived);
		Assert.True(Vector2.Distance(Utils.To2D(tank.transform.position), new Vector2(1560, 1700)) < 10f);
	}

	[Fact]
	public void NavigationThatCannotMoveCountsItselfStuckAndBacksUp()
	{
		Battle("S1");
		GameActor tank = Enemy("Tank");
		tank.GetComponent<ArmyCarAI2>().enabled = false;
		MECarNavigationPoly2 navigation = new MECarNavigationPoly2();
		navigation.Setup(tank.gameObject);
		navigation.RecalculateTo(new Vector2(1500, 1900), true);
		for (int i = 0; i < 25; i++)
		{
			navigation.Navigate(0.1f);
			Frames(5);
		}
		Assert.Equal(1, navigation.RealStuck);
		Assert.Equal(new Vector2(0, -1), navigation.Controls);
	}
}
