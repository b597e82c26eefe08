/*
 * Tests the player's mech in an S1 battle. Battle loads the scene and stores the mech and its
 * state machine in fields, so every test calls it first. Tests then feed input through Input,
 * SendMessage or direct field changes and run frames. They read the state machine, transforms,
 * rigidbodies and Armor values. Hits go either through Hit, which is the game's own path, or
 * straight to OnHitWithEnergy with a hand-made HitEnergy.
 */
using UnityEngine;
using Xunit;

// The player's mech and the damage path, in a battle that the start builds.
public class MechTests : GameTest
{
	GameObject mech;
	MechatStateMachine state;

	/// <summary>
	/// The turret is moved to z 1000, 600 short of the tank at z 1600.
	/// </summary>
	void Battle()
	{
		StartBattle("S1");
		mech = Find("/Mechat");
		state = mech.GetComponent<MechatStateMachine>();
		Enemy("Turret").transform.position = new Vector3(1500, 0, 1000);
	}

	/// <summary>
	/// The true argument includes inactive children, so weapons that are not on an arm are found
	/// too; the first match is taken.
	/// </summary>
	static T Weapon<T>(GameObject mech) where T : Weapon
	{
		return mech.GetComponentsInChildren<T>(true)[0];
	}

	// Puts the left arm's weapon in the sword's place at once, without the change cycle.
	void Equip(Weapon weapon)
	{
		// The sword is hidden first because it starts on the left arm. The new weapon is shown on
		// its own parent and set as arm 0's active weapon.
		Weapon<WeaponSword>(mech).HideWeapon();
		weapon.ShowWeapon(weapon.transform.parent.gameObject);
		weapon.Activate();
		state.state_arms[0].active_weapon = weapon;
	}

	[Fact]
	public void TouchControlsAndAxesFeedTheStateMachine()
	{
		Battle();
		Input.SetAxis("Vertical", 1f);
		Find("/HUD4Mechat").GetComponent<EasyJoystick>().JoystickAxis = new Vector2(-0.6f, 0f);
		mech.SendMessage("OnFireRight", "true");
		mech.SendMessage("OnChangeLeftPressed", null);
		Frames(1);
		// The joystick gives x and the Vertical axis gives y; a tilt of 0.4 is then expected to
		// give an x of 0.8.
		Assert.Equal(new Vector2(-0.6f, 1f), state.direction);
		Assert.True(state.fire_right);
		Assert.Equal(MechatStateMode.ChangingWeapon, state.state_arms[0].mode);
		Input.acceleration = new Vector3(0.4f, 0, 0);
		mech.SendMessage("OnFireRight", "false");
		Frames(1);
		Assert.Equal(0.8f, state.direction.x, 3);
		Assert.False(state.fire_right);
		Input.SetButton("FireRight", true);
		Frames(1);
		Assert.True(state.fire_right);
		Input.SetButton("FireRight", false);
		Frames(1);
		Assert.False(state.fire_right);
	}

	[Fact]
	public void TheKeyboardInputerSetsArmPosesThatTheHingesFollow()
	{
		// Set before Battle, so the scene loads with the keyboard inputer.
		Scenes.Keyboard = true;
		Battle();
		Input.SetButton("q", true);
		Input.SetButton("change left weapon", true);
		Frames(12);
		Assert.Equal(new Vector4(90f, 90f, -90f, 0f), state.right_direct);
		Assert.Equal(MechatStateMode.ChangingWeapon, state.state_arms[0].mode);
		Assert.Equal(90f, mech.transform.Find("right_shoulder").GetComponent<HidgeFixer>().position);
		Vector3 upper = mech.transform.Find("right_shoulder/arm_upper_r").localEulerAngles;
		Assert.Equal(90f, upper.y, 2);
	}

	[Fact]
	public void TheMechDrivesAndTurnsOnlyWhileItsTracksTouchTheGround()
	{
		Battle();
		Input.SetAxis("Vertical", 1f);
		Frames(50);
		Assert.True(mech.transform.position.z > 1520f);
		Input.SetAxis("Horizontal", 1f);
		Frames(50);
		Assert.True(mech.transform.eulerAngles.y > 20f);
		// The mech is lifted 20 units with the axes still held. The velocity sampled two frames
		// later must not change over 20 more frames, so the tracks push only while they touch the
		// ground.
		mech.transform.position += new Vector3(0, 20, 0);
		mech.rigidbody.velocity = Vector3.zero;
		Frames(2);
		Vector3 drifting = mech.rigidbody.velocity;
		Frames(20);
		Assert.Equal(drifting, mech.rigidbody.velocity);
	}

	[Fact]
	public void AMechOnItsSideIsTurnedUprightAndWithoutTerrainStillDrives()
	{
		Battle();
		mech.transform.rotation = Quaternion.Euler(0, 0, 90);
		bool upright = false;
		// Allows up to 50 frames to right the mech; up.y above 0.5 means within 60° of vertical.
		for (int i = 0; i < 50 && !upright; i++)
		{
			Frames(1);
			upright = mech.transform.up.y > 0.5f;
		}
		Assert.True(upright);
		Find("/Terrain").SetActive(false);
		// A bare Engine lying on its side, with one track marked as touching and the terrain off,
		// must still move after one frame.
		GameObject tipped = new GameObject("tipped");
		tipped.AddComponent<Rigidbody>();
		Engine engine = tipped.AddComponent<Engine>();
		engine.forward_wire = 1f;
		engine.CollidersWheelsTouch.Add("tracks_l");
		tipped.transform.rotation = Quaternion.Euler(0, 0, 90);
		Frames(1);
		Assert.NotEqual(Vector3.zero, tipped.rigidbody.velocity);
	}

	[Fact]
	public void FiringLocksTheArmsOnTheNearestEnemyInFront()
	{
		Battle();
		Transform tank = Enemy("Tank").transform;
		tank.position = new Vector3(1550, 0.5f, 1550);
		mech.SendMessage("OnFireRight", "true");
		Frames(2);
		WireArms arms = mech.GetComponent<WireArms>();
		// After firing at the tank at (1550, 0.5, 1550), both arms should yaw past 40, the right
		// one no further than 50.
		Assert.True(arms.right.y > 40f && arms.right.y < 50f);
		Assert.True(arms.left.y > 40f);
	}

	[Fact]
	public void AWeaponChangeShowsTheCandidateAndBringsTheNextWeaponInFourSeconds()
	{
		Battle();
		Frames(1);
		MechatStateData left = state.state_arms[0];
		Assert.IsType<WeaponSword>(left.active_weapon);
		Input.SetButton("change left weapon", true);
		// Two frames with the button held start the change, and a third frame shows the shield
		// icon as the candidate.
		Frames(2);
		Assert.Equal(MechatStateMode.ChangingWeapon, left.mode);
		Frames(1);
		Assert.Same(Weapon<WeaponShield>(mech).icon, Find("/HUD4Mechat").GetComponents<IconShower>()[0].value);
		Input.SetButton("change left weapon", false);
		// Released and pressed within the same frame to step on to the next candidate, the flame
		// thrower.
		Input.SetButton("change left weapon", true);
		Frames(2);
		Assert.IsType<WeaponFlameThrower>(left.GetShouldDisplayWeaponOnHUD());
		Frames(200);
		Assert.Equal(MechatStateMode.Normal, left.mode);
		Assert.IsType<WeaponFlameThrower>(left.active_weapon);
		Assert.True(left.active_weapon.gameObject.activeSelf);
		Assert.False(Weapon<WeaponSword>(mech).gameObject.activeSelf);
	}

	[Fact]
	public void AnArmWithOneWeaponNeverChanges()
	{
		Battle();
		Input.SetButton("change right weapon", true);
		Frames(3);
		Assert.Equal(MechatStateMode.Normal, state.state_arms[1].mode);
	}

	[Fact]
	public void TheGunsBulletsHitTheTargetInTheirWay()
	{
		Battle();
		GameActor tank = Enemy("Tank");
		mech.SendMessage("OnFireRight", "true");
		Frames(100);
		// The tank's armor starts at 500, so any lower value means a hit landed.
		Assert.True(tank.GetComponent<Armor>().CurrentShield < 500f);
		bool hitShown = false;
		foreach (GameObject go in EngineHost.Roots)
			if (go.name == "fastprojectile(Clone)" && go.transform.Find("hitps").gameObject.activeSelf) hitShown = true;
		Assert.True(hitShown);
	}

	[Fact]
	public void TheSwordAndTheWreckerHitWhatTheyTouch()
	{
		Battle();
		Armor armor = Enemy("Tank").GetComponent<Armor>();
		Enemy("Tank").transform.position = mech.transform.Find("left_shoulder/arm_upper_l/arm_lower_l/fistholds").position + new Vector3(0, -2f, 2f);
		Frames(1);
		mech.SendMessage("OnFireLeft", "true");
		Frames(60);
		Assert.True(armor.CurrentShield < 500f);
		armor.CurrentShield = 500f;
		armor.transform.position += new Vector3(0, 0, 1.3f);
		Equip(Weapon<WeaponWrecker>(mech));
		Frames(100);
		Assert.True(armor.CurrentShield < 500f);
	}

	[Fact]
	public void TheShieldGrowsWhileFiringTakesTheEnemysBulletsAndExplodesOnItsLastHit()
	{
		Battle();
		WeaponShield shield = Weapon<WeaponShield>(mech);
		Equip(shield);
		mech.SendMessage("OnFireLeft", "true");
		Frames(60);
		Assert.Equal(2f, shield.transform.localScale.x);
		while (shield.Integrity == 1000f && Time.time < 20f) Frames(1);
		Assert.Equal(WeaponShowMode.Showed, shield.status);
		while (shield.status == WeaponShowMode.Showed && Time.time < 20f) Frames(1);
		Assert.Equal(WeaponShowMode.Destroyed, shield.status);
		Assert.False(shield.gameObject.activeInHierarchy);
		Armor armor = mech.GetComponent<Armor>();
		Assert.Equal(armor.MaxShield, armor.CurrentShield);
	}

	[Fact]
	public void TheFlameBurnsWhatItTouchesUntilItsTankIsEmpty()
	{
		Battle();
		WeaponFlameThrower flame = Weapon<WeaponFlameThrower>(mech);
		Equip(flame);
		Armor armor = Enemy("Tank").GetComponent<Armor>();
		Enemy("Tank").transform.position = flame.transform.position + new Vector3(0, -2f, 6f);
		mech.SendMessage("OnFireLeft", "true");
		Frames(100);
		ParticleSystem fire = flame.transform.Find("flame").GetComponent<ParticleSystem>();
		Assert.True(fire.isPlaying);
		Assert.True(armor.CurrentShield < 500f);
		// 500 more frames empty the tank; after that a turret placed in front must take no damage.
		Frames(500);
		Assert.False(fire.isPlaying);
		Assert.False(flame.GetComponent<AudioSource>().isPlaying);
		Assert.True(flame.Ammunition <= 0f);
		armor = Enemy("Turret").GetComponent<Armor>();
		armor.transform.position = flame.transform.position + new Vector3(0, -1f, 6f);
		Frames(20);
		Assert.Equal(armor.MaxShield, armor.CurrentShield);
	}

	[Fact]
	public void BallsOfFireHitOnContact()
	{
		Battle();
		// The ball starts 10 units short of the tank at z 1600 and moves at 20 a second. After 30
		// frames the ball and the tank must both be gone, checked through the engine objects' bool
		// conversion.
		GameObject ball = Object.Instantiate(Resources.Load("BallOfFire"), new Vector3(1500, 3, 1590), Quaternion.identity) as GameObject;
		ball.rigidbody.velocity = new Vector3(0, 0, 20);
		Armor armor = Enemy("Tank").GetComponent<Armor>();
		Frames(30);
		Assert.False(ball);
		Assert.False(Enemy("Tank"));
	}

	[Fact]
	public void HitsOverflowThroughTheArmorLevelsAndKillOnce()
	{
		Battle();
		GameActor tank = Enemy("Tank");
		Armor[] armors = tank.GetComponents<Armor>();
		// A hit of 600 against a first armor of 500 leaves it at 0 and passes 100 on, so the
		// second armor has 300 − 100 = 200. The next 300 kills; a third hit must not add a second
		// BigFire or PyroclasticPuff.
		Hit(tank.gameObject, 600f, mech);
		Assert.Equal(0f, armors[0].CurrentShield);
		Assert.Equal(200f, armors[1].CurrentShield, 1);
		Assert.True(tank.Alive);
		Hit(tank.gameObject, 300f, mech);
		Assert.False(tank.Alive);
		Assert.False(tank.gameObject.activeSelf);
		Hit(tank.gameObject, 300f, mech);
		Assert.Single(System.Array.FindAll(EngineHost.Roots, go => go.name == "BigFire(Clone)"));
		Assert.Single(System.Array.FindAll(EngineHost.Roots, go => go.name == "PyroclasticPuff(Clone)"));
	}

	[Fact]
	public void DeathByHitKillsOnlyAtItsExactLevel()
	{
		Battle();
		DeathByHit death = mech.GetComponent<DeathByHit>();
		Assert.Equal(1, death.Level);
		// Only a hit at the component's own level 1 kills, even with an energy of just 10.
		mech.SendMessage("OnHitWithEnergy", new HitEnergy { Energy = 10f, Level = 2 });
		Assert.True(mech.GetComponent<GameActor>().Alive);
		mech.SendMessage("OnHitWithEnergy", new HitEnergy { Energy = 10f, Level = 1 });
		Assert.False(mech.GetComponent<GameActor>().Alive);
	}

	[Fact]
	public void AHitFromTheOriginatorItselfIsIgnored()
	{
		Battle();
		Hit(mech.transform.Find("left_shoulder").gameObject, 100000f, mech);
		Assert.True(mech.GetComponent<GameActor>().Alive);
		// The same hit kills once the originator is null instead of the mech.
		Hit(mech.transform.Find("left_shoulder").gameObject, 100000f, null);
		Assert.False(mech.GetComponent<GameActor>().Alive);
	}

	[Fact]
	public void UnbeatableArmorPassesHitsOnButNotThoseOnAShield()
	{
		Battle();
		GameObject tank = Enemy("Tank").gameObject;
		Armor body = tank.GetComponents<Armor>()[1];
		// With TheCollider set to the mech's shield collider, the body keeps 300; without it, the
		// body drops to 300 − 10 = 290.
		tank.SendMessage("OnHitWithEnergy", new HitEnergy { Energy = 10f, Level = 1, TheCollider = Weapon<WeaponShield>(mech).GetComponent<Collider>() });
		Assert.Equal(300f, body.CurrentShield);
		tank.SendMessage("OnHitWithEnergy", new HitEnergy { Energy = 10f, Level = 1 });
		Assert.Equal(290f, body.CurrentShield, 1);
	}

	[Fact]
	public void ArmorGrowsBackToItsMaximum()
	{
		Battle();
		Armor armor = Enemy("Tank").GetComponent<Armor>();
		Hit(armor.gameObject, 100f, mech);
		Frames(10);
		// A hit of 100 leaves 400, and 10 frames regrow it to about 401; from 499.99, one frame
		// must stop exactly at 500.
		Assert.Equal(401f, armor.CurrentShield, 1);
		armor.CurrentShield = 499.99f;
		Frames(1);
		Assert.Equal(500f, armor.CurrentShield);
	}

	[Fact]
	public void AnExplodableObjectExplodesOnceItsHitsReach2000()
	{
		Battle();
		GameObject barrel = Find("/Barrel");
		Hit(barrel, 1500f, mech);
		Assert.True(barrel.activeSelf);
		// 1500 + 500 reaches 2000, so the second hit disables the barrel and a BigFire appears.
		Hit(barrel, 500f, mech);
		Assert.False(barrel.activeSelf);
		Assert.NotNull(Find("BigFire(Clone)"));
	}
}
