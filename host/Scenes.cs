/*
 * The engine's part of the start: registers the placeholder assets (blank art) and builds the two
 * scenes that Application.LoadLevel names, with the objects that the game's scripts look up.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	// Set by the start's argument `keyboard`: the mech carries HumanInputer in place of HumanInputer2.
	public static bool Keyboard;

	public static void Register()
	{
		// Scene builders are keyed by level name; Program loads "smenu" first, and "testscene"
		// builds the battle.
		EngineHost.Scenes["smenu"] = BuildMenu;
		EngineHost.Scenes["testscene"] = BuildBattle;
		// The textures and clips are blank, registered only so that loading them by these names
		// finds an asset.
		foreach (string name in new string[] { "radar", "pointonradar" }) Resources.Register(name, new Texture2D(64, 64));
		foreach (string name in new string[] { "bang", "minigun_cont", "minigun_start", "axeswung", "swordcollide" }) Resources.Register(name, new AudioClip());
		Resources.Register("LODUglyMaterial", new Material(Shader.Find("Diffuse")));
		Resources.Register("PyroclasticPuff", new GameObject());
		GameObject fire = new GameObject();
		fire.AddComponent<ParticleSystem>();
		Resources.Register("BigFire", fire);
		GameObject sparks = new GameObject();
		sparks.AddComponent<ParticleSystem>();
		Resources.Register("Sparks", sparks);
		GameObject ball = new GameObject();
		ball.AddComponent<Rigidbody>();
		// The ball's collider is a unit trigger cube centred on its pivot.
		Box(ball, Vector3.zero, Vector3.one, true);
		ball.AddComponent<BallOfFire>();
		Resources.Register("BallOfFire", ball);
		// BigFire and BallOfFire must already be registered at this point, because Unit and
		// Vehicle(true) load them through Prefab while these units are built.
		Resources.Register("Tank", Vehicle(false));
		Resources.Register("BallTank", Vehicle(true));
		Resources.Register("Fencer", Fencer());
		Resources.Register("Turret", Turret());
	}

	static GameObject Prefab(string name)
	{
		// The cast fails for an asset that is not a GameObject.
		return (GameObject)Resources.Load(name);
	}

	static GameObject Obj(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition. The parent setter keeps the world position, so
		// the reverse order would turn the given numbers into world coordinates; in this order
		// they are offsets from the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static Texture2D Texture(string name)
	{
		// The name is kept because PrintScreen labels textured quads by texture name.
		return new Texture2D(256, 256) { name = name };
	}

	static void Mesh(GameObject go)
	{
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
	}

	static void Armor(GameObject go, int level, float shield)
	{
		Armor armor = go.AddComponent<Armor>();
		armor.Level = level;
		// All three shield values start equal; a shield of 500 gives 500 for the start, maximum
		// and current values.
		armor.StartShield = armor.MaxShield = armor.CurrentShield = shield;
		armor.ShieldRiseFactor = 5f;
	}

	static void Unit(GameObject go, float shield)
	{
		// The bounds box is 3 by 2 by 4, centred 1.5 above the pivot, so it spans 0.5 to 2.5 in
		// height.
		go.AddComponent<GameActor>().TheBounds = new Bounds(new Vector3(0, 1.5f, 0), new Vector3(3, 2, 4));
		Armor(go, 0, shield);
		go.AddComponent<DeathByHit>();
		go.AddComponent<DeathWithExplosion>().ShowFire = Prefab("BigFire");
		go.AddComponent<HealthIndicator>();
	}

	// A unit's weapon is out from the start and switches on after a second.
	static void Ready(Weapon weapon)
	{
		weapon.status = WeaponShowMode.Showed;
		weapon.activemode = WeaponActiveMode.Activating;
	}

	// A weapon with its HUD icon and a full gauge (the flamethrower fills its own at Start).
	static T Weapon<T>(GameObject go, string icon) where T : Weapon
	{
		T weapon = go.AddComponent<T>();
		weapon.icon = Texture(icon);
		weapon.Ammunition = weapon.AmmunitionMax = 100f;
		return weapon;
	}

	static WeaponGun Gun(GameObject parent, float x, float y, float z)
	{
		GameObject gun = Obj("gun", parent, x, y, z);
		WeaponGun weapon = Weapon<WeaponGun>(gun, "icon_gun");
		// Shots leave 0.2 to the side of the gun's own position.
		weapon.FireOffset = new Vector3(0.2f, 0, 0);
		GameObject bullet = Obj("fastprojectile", gun, 0, 0, 0);
		bullet.AddComponent<FastProjectileRun>();
		Obj("line", bullet, 0, 0, 0).AddComponent<LineRenderer>();
		GameObject hit = Obj("hitps", bullet, 0, 0, 0);
		hit.AddComponent<ParticleSystem>();
		// The projectile and its hit effect start inactive, so messages and searches that check
		// activeInHierarchy pass them by until they are switched on.
		hit.SetActive(false);
		bullet.SetActive(false);
		return weapon;
	}

	static WeaponSword Sword(GameObject holder)
	{
		GameObject go = Obj("sword_weapon", holder, 0, 0, 0);
		WeaponSword sword = Weapon<WeaponSword>(go, "icon_sword");
		// The blade is centred 1.5 ahead and 3 long, so it reaches from the holder to 3 units
		// forward.
		Box(Obj("sword", go, 0, 0, 0), new Vector3(0, 0, 1.5f), new Vector3(0.3f, 0.3f, 3f), false);
		return sword;
	}

	static WeaponWrecker Wrecker(GameObject holder)
	{
		GameObject go = Obj("wrecker_weapon", holder, 0, 0, 0);
		WeaponWrecker wrecker = Weapon<WeaponWrecker>(go, "icon_wrecker");
		go.AddComponent<AudioSource>();
		// The wrecker's head is a unit cube 1 ahead of its holder.
		Box(Obj("wrecker", go, 0, 0, 1f), Vector3.zero, new Vector3(1f, 1f, 1f), false);
		return wrecker;
	}

	// A body on tracks whose trigger reaches the ground, driven by ArmyCarAI2 through MECarControl
	// and MEEngine.
	static ArmyCarAI2 Chassis()
	{
		GameObject unit = new GameObject();
		unit.AddComponent<Rigidbody>();
		Box(unit, new Vector3(0, 1.5f, 0), new Vector3(3, 2, 3.6f), false);
		// The trigger is 1.2 tall and centred on the pivot, so it spans -0.6 to 0.6, below the
		// solid body box, which spans 0.5 to 2.5.
		Box(unit, Vector3.zero, new Vector3(2.5f, 1.2f, 3f), true);
		unit.AddComponent<MEEngine>();
		unit.AddComponent<MECarControl>();
		return unit.AddComponent<ArmyCarAI2>();
	}

	// A tank, or with balls a ball tank.
	static GameObject Vehicle(bool balls)
	{
		ArmyCarAI2 ai = Chassis();
		GameObject tank = ai.gameObject;
		// Unit gives the tank a level-0 Armor with a shield of 500; the line below adds a second
		// Armor at level 2 with 300, alongside an UnbeatableArmor at level 1.
		Unit(tank, 500f);
		tank.AddComponent<UnbeatableArmor>().Level = 1;
		Armor(tank, 2, 300f);
		if (balls)
		{
			// The launcher sits 2.5 up and 2.5 ahead and becomes the AI's shooter in place of
			// MECarShooter. Its freeze distance of 40 is twice the fencer's 20.
			BallShooter shooter = Obj("launcher", tank, 0, 2.5f, 2.5f).AddComponent<BallShooter>();
			shooter.TheBall = Prefab("BallOfFire");
			ai.shooter = shooter;
			ai.AttackFreezeDist = 40f;
		}
		else
		{
			// A plain tank fires through MECarShooter with a readied gun 2 up and 2.2 ahead.
			ai.shooter = tank.AddComponent<MECarShooter>();
			Ready(Gun(tank, 0, 2f, 2.2f));
		}
		return tank;
	}

	static GameObject Fencer()
	{
		ArmyCarAI2 ai = Chassis();
		ai.AttackFreezeDist = 20f;
		GameObject fencer = ai.gameObject;
		fencer.AddComponent<MechaAIFencer>();
		Unit(fencer, 500f);
		// Sword and wrecker share one holder, 2 to the right, 1.5 up and 1.5 ahead.
		GameObject holder = Obj("fistholds", fencer, 2f, 1.5f, 1.5f);
		Ready(Sword(holder));
		Ready(Wrecker(holder));
		return fencer;
	}

	static GameObject Turret()
	{
		GameObject turret = new GameObject();
		turret.AddComponent<Rigidbody>();
		Box(turret, new Vector3(0, 1f, 0), new Vector3(3, 2, 3), false);
		turret.AddComponent<TurretAI>();
		Unit(turret, 400f);
		GameObject head = Obj("head", turret, 0, 2.5f, 0);
		head.AddComponent<Rigidbody>();
		// The head turns on a hinge about the vertical axis, and the gun sits 1.6 ahead of it.
		head.AddComponent<HingeJoint>().axis = Vector3.up;
		head.AddComponent<HidgeFixer>();
		Ready(Gun(head, 0, 0, 1.6f));
		return turret;
	}

	static void BuildMenu()
	{
		GameObject main = Obj("MainMenu", null, 0, 0, 0);
		main.AddComponent<MenuState>().TheSkin = new GUISkin { font = new Font() };
		main.AddComponent<MainMenu>();
		GameObject choose = Obj("ChooseLevel", main, 0, 0, 0);
		// The sub-menus and the slide show start disabled; only MenuState and MainMenu on the root
		// begin enabled.
		choose.AddComponent<ChooseLevelMenu>().enabled = false;
		Obj("LoadLevel", choose, 0, 0, 0).AddComponent<MenuLoadLevel>().enabled = false;
		Obj("ExitFromPlay", choose, 0, 0, 0).AddComponent<ExitFromPlayMenu>().enabled = false;
		Obj("Options", main, 0, 0, 0).AddComponent<OptionsMenu>().enabled = false;
		Obj("Help", main, 0, 0, 0).AddComponent<HelpMenu>().enabled = false;
		SlideShower slides = Obj("SlideShow", null, 0, 0, 0).AddComponent<SlideShower>();
		slides.enabled = false;
		// The slide show starts with an empty list of textures.
		slides.textures = new List<string>();
		slides.fade = Texture("fade");
		slides.next_button = Texture("next");
	}

	static GameObject Mechat()
	{
		// The mech starts at the centre of the 3000 by 3000 ground box built in BuildBattle, 0.5
		// above its top.
		GameObject mech = Obj("Mechat", null, 1500, 0.5f, 1500);
		mech.tag = "Player";
		GameActor actor = mech.AddComponent<GameActor>();
		actor.ID = "Mechat";
		// The mech is team "1"; every placeholder and sayer in the scenarios is team "2".
		actor.Team = "1";
		actor.TheBounds = new Bounds(new Vector3(0, 2.5f, 0), new Vector3(3.5f, 4, 3.5f));
		mech.AddComponent<Rigidbody>();
		Box(mech, new Vector3(0, 2.2f, 0), new Vector3(3.5f, 5, 3.5f), false);
		mech.AddComponent<Engine>();
		mech.AddComponent<WireArms>();
		mech.AddComponent<MechatStateMachine>();
		if (Keyboard) mech.AddComponent<HumanInputer>(); else mech.AddComponent<HumanInputer2>();
		// The mech's shield is 10000, against 500 for tanks and fencers and 400 for turrets.
		Armor(mech, 0, 10000f);
		mech.AddComponent<DeathByHit>();
		mech.AddComponent<DeathWithExplosion>().ShowFire = Prefab("BigFire");
		mech.AddComponent<Engine2TracksEffect>();
		PositionBoxBounder bounder = mech.AddComponent<PositionBoxBounder>();
		// The bounder box keeps 10 units inside the ground on each side horizontally (10 to 2990)
		// and spans -10 to 200 in height.
		bounder.start = new Vector3(10, -10, 10);
		bounder.stop = new Vector3(2990, 200, 2990);
		mech.AddComponent<SpeedBounder>().Max = new Vector3(30, 30, 30);
		foreach (string side in new string[] { "l", "r" })
		{
			// The left track sits 1.5 to the left and the right track 1.5 to the right, each a
			// trigger 4 long.
			GameObject tracks = Obj("tracks_" + side, mech, side == "l" ? -1.5f : 1.5f, 0, 0);
			Box(tracks, Vector3.zero, new Vector3(1, 1.2f, 4), true);
			tracks.AddComponent<TrackCollider>();
			Mesh(tracks);
			tracks.AddComponent<rot>();
		}
		Obj("blob_shadow", mech, 0, 8.246965f, 0).AddComponent<BlobShadowController>();
		GameObject[] fists = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			string s = i == 0 ? "l" : "r";
			// Each arm is a chain of three hinged joints: a shoulder 2 to the side and 4.175 up
			// turning about the right axis, an upper arm turning about the up axis, and a lower
			// arm 1.5 further forward turning about the right axis. The fist holder is 1.5 beyond
			// the lower arm. Index 0 is the left arm.
			GameObject joint = Obj(i == 0 ? "left_shoulder" : "right_shoulder", mech, i == 0 ? -2f : 2f, 4.175f, 0);
			Joint(joint, Vector3.right);
			joint = Obj("arm_upper_" + s, joint, 0, 0, 0);
			Joint(joint, Vector3.up);
			joint = Obj("arm_lower_" + s, joint, 0, 0, 1.5f);
			Joint(joint, Vector3.right);
			fists[i] = Obj("fistholds", joint, 0, 0, 1.5f);
		}
		// The right fist carries only the gun; the left carries the sword, shield, flamethrower
		// and wrecker.
		Gun(fists[1], 0, 0, 0);
		Sword(fists[0]);
		GameObject shield = Obj("shield", fists[0], 0, 0, 0);
		shield.tag = "shield";
		Weapon<WeaponShield>(shield, "icon_shield");
		Box(shield, new Vector3(1f, -1.2f, 0), new Vector3(2.4f, 2.4f, 0.3f), false);
		GameObject flamer = Obj("flamethrower", fists[0], 0, 0, 0);
		Weapon<WeaponFlameThrower>(flamer, "icon_flame");
		flamer.AddComponent<AudioSource>();
		// The flame trigger is centred 6 ahead and 10 long, so it covers 1 to 11 units in front of
		// the fist.
		Box(flamer, new Vector3(0, 0, 6), new Vector3(2, 2, 10), true);
		Obj("flame", flamer, 0, 0, 0).AddComponent<ParticleSystem>();
		Wrecker(fists[0]);
		return mech;
	}

	static void Joint(GameObject joint, Vector3 axis)
	{
		joint.AddComponent<Rigidbody>();
		joint.AddComponent<HingeJoint>().axis = axis;
		joint.AddComponent<HidgeFixer>();
		Box(joint, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f), false);
		joint.AddComponent<CollisionNotifierToRoot>();
	}

	static void Placeholder(GameObject wave, string prefab, float x, float z)
	{
		// Turrets stand on the ground at height 0, while other units start 0.5 up, as the mech
		// does.
		GameActor actor = Obj(prefab, wave, x, prefab == "Turret" ? 0f : 0.5f, z).AddComponent<GameActor>();
		actor.Team = "2";
		actor.ID = prefab;
		actor.Prefab = Prefab(prefab);
	}

	static void Sayer(GameObject wave, string text, int loudness)
	{
		GameObject go = Obj("sayer", wave, 0, 0, 0);
		GameActor actor = go.AddComponent<GameActor>();
		actor.Team = "2";
		// A sayer's actor is marked IsVirtual and carries only a SomethingToSay.
		actor.IsVirtual = true;
		SomethingToSay say = go.AddComponent<SomethingToSay>();
		say.Text = text;
		say.Loudness = loudness;
		say.Avatar = Texture("avatar");
	}

	static GameObject Scenario(GameObject scenarios, string name, int waves)
	{
		GameObject s = Obj(name, scenarios, 0, 0, 0);
		// The scenario starts inactive, and its waves are named W0 up to W(n-1): 3 waves give W0,
		// W1 and W2, the names that BuildBattle looks up with transform.Find.
		s.SetActive(false);
		for (int i = 0; i < waves; i++) Obj("W" + i, s, 0, 0, 0);
		return s;
	}

	static void BuildBattle()
	{
		GameObject manager = Obj("GameManager", null, 0, 0, 0);
		manager.AddComponent<GameManager>();
		manager.AddComponent<GameMenu>();
		Obj("InGameMenu", null, 0, 0, 0);
		Obj("ubOpt", null, 0, 0, 0);
		GameObject mech = Mechat();

		// The camera starts 20 behind the mech (z 1480 against 1500) and 8 up.
		GameObject cam = Obj("Main Camera", null, 1500, 8, 1480);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<PostRenderCB>();
		SmoothFollowAdaptive follow = cam.AddComponent<SmoothFollowAdaptive>();
		follow.target = mech;
		follow.slow = new Vector3(20, 8, 0);
		follow.fast = new Vector3(30, 10, 5);
		cam.AddComponent<InfinitePlain>();

		GameObject terrain = Obj("Terrain", null, 0, 0, 0);
		terrain.tag = "Terrain";
		terrain.AddComponent<Terrain>();
		terrain.AddComponent<TerrainCollider>();
		terrain.AddComponent<TerrainTypeChoose>();
		GameObject fake = Obj("Fake", terrain, 0, 0, 0);
		// The ground box is centred at (1500, -0.5, 1500) and is 1 thick, so its top lies at
		// height 0 over 0 to 3000 in x and z.
		Box(fake, new Vector3(1500, -0.5f, 1500), new Vector3(3000, 1, 3000), false);

		Obj("Exploder", null, 0, 0, 0).AddComponent<ExploderObject>();
		GameObject say = Obj("SayYouSayMe", null, 0, 0, 0);
		say.AddComponent<Sayer>();
		say.AddComponent<SayerManager>().Tempo = 4f;

		GameObject hud = Obj("HUD4Mechat", null, 0, 0, 0);
		ShowHud4Merchat show = hud.AddComponent<ShowHud4Merchat>();
		show.TheMechat = mech;
		show.ArmorRectangle = new Rect(20, -60, 300, 40);
		// Each side gets an icon 100 square at y 20 and a gauge 100 by 15 at y 130, which is 10
		// below the icon's bottom edge at 120.
		foreach (string side in new string[] { "left_weapon", "right_weapon" })
		{
			IconShower icon = hud.AddComponent<IconShower>();
			icon.icontag = side;
			icon.rectangle = new Rect(side == "left_weapon" ? 20 : -120, 20, 100, 100);
			Gauge gauge = hud.AddComponent<Gauge>();
			gauge.gaugetag = side;
			gauge.Rectangle = new Rect(side == "left_weapon" ? 20 : -120, 130, 100, 15);
		}
		hud.AddComponent<Radar>().Reference = mech;
		hud.AddComponent<EasyJoystick>();
		foreach (string button in new string[] { "change_left", "change_right", "fire_left", "fire_right" })
			Obj(button, hud, 0, 0, 0).AddComponent<EasyButton>();
		GameObject res = Obj("resolution", hud, 0, 0, 0);
		res.AddComponent<GUIText>();
		res.AddComponent<displayres>();

		GameObject scenarios = Obj("Scenarios", null, 0, 0, 0);
		GameObject s1 = Scenario(scenarios, "S1", 3);
		// Enemies are placed 80 to 150 ahead of the mech along z, between x 1440 and 1560.
		Placeholder(s1.transform.Find("W0").gameObject, "Turret", 1560, 1640);
		Sayer(s1.transform.Find("W0").gameObject, "Tanks ahead. Destroy them all.", 1);
		Placeholder(s1.transform.Find("W1").gameObject, "Tank", 1500, 1600);
		Placeholder(s1.transform.Find("W2").gameObject, "Fencer", 1450, 1620);
		Sayer(s1.transform.Find("W2").gameObject, "A fencer closes in. Keep your distance.", 2);
		GameObject s2 = Scenario(scenarios, "S2", 3);
		Placeholder(s2.transform.Find("W0").gameObject, "Tank", 1480, 1620);
		// Wave W1 of S2 holds only a sayer and no unit.
		Sayer(s2.transform.Find("W1").gameObject, "Hold the line until help arrives.", 1);
		Placeholder(s2.transform.Find("W2").gameObject, "BallTank", 1500, 1580);
		Placeholder(s2.transform.Find("W2").gameObject, "Turret", 1440, 1650);
		GameObject s3 = Scenario(scenarios, "S3", 2);
		Placeholder(s3.transform.Find("W0").gameObject, "Fencer", 1530, 1580);
		Sayer(s3.transform.Find("W0").gameObject, "The last stand.", 1);
		Placeholder(s3.transform.Find("W1").gameObject, "Tank", 1470, 1600);
		Placeholder(s3.transform.Find("W1").gameObject, "BallTank", 1530, 1620);

		GameObject barrel = Obj("Barrel", null, 1540, 2, 1520);
		barrel.tag = "Explodable";
		// The barrel is a 4-unit cube centred 2 up, so it rests on the ground.
		Box(barrel, Vector3.zero, new Vector3(4, 4, 4), false);
		Mesh(barrel);
		GameObject houses = Obj("Houses", null, 1400, 0, 1400);
		Material wall = new Material(Shader.Find("Diffuse")) { name = "wall" };
		for (int i = 0; i < 3; i++)
		{
			GameObject house = GameObject.CreatePrimitive(PrimitiveType.Cube);
			house.transform.parent = houses.transform;
			// The three houses stand 10 apart, at x 1400, 1410 and 1420 in world space.
			house.transform.localPosition = new Vector3(i * 10, 2, 0);
			house.GetComponent<MeshRenderer>().material = wall;
		}
		// GetChild(2) is the third cube, since children keep the order in which they were
		// parented. Only that house gets a second material, named roof.
		houses.transform.GetChild(2).GetComponent<MeshRenderer>().sharedMaterials = new Material[] { wall, new Material(Shader.Find("Diffuse")) { name = "roof" } };
		houses.AddComponent<CombineChildren>();
		GameObject tower = Obj("Tower", null, 1520, 0, 1700);
		// The tower's box spans heights 0 to 10.
		Box(tower, new Vector3(0, 5, 0), new Vector3(4, 10, 4), false);
		Mesh(tower);
		tower.AddComponent<ZaldezoLOD>();
		GameObject trees = Obj("Trees", null, 1600, 0, 1500);
		// Each grove holds one tree; the two groves stand at x 1600 and 1620.
		for (int i = 0; i < 2; i++) Mesh(Obj("tree", Obj("grove" + i, trees, i * 20, 0, 0), 0, 0, 0));
		trees.AddComponent<ZaldezoLODHidden4Children>();
		Mesh(Obj("Fountain", null, 1450, 0, 1450));
		// The leading slash makes Find match only a root object, which Fountain is.
		GameObject.Find("/Fountain").AddComponent<ZaldezoLODHighDemand>();
		GameObject roof = Obj("Roof", null, 1500, 6, 1440);
		Mesh(roof);
		GameObject gate = Obj("Gate", null, 1500, 3, 1440);
		// The gate trigger shares the roof's x and z and lies 3 below it; DisableObjects gets the
		// roof as its target.
		Box(gate, Vector3.zero, new Vector3(10, 4, 10), true);
		gate.AddComponent<DisableObjects>().theObject = roof;
		GameObject launcher = Obj("BallLauncher", null, 200, 3, 200);
		// A yaw of 225 degrees points the launcher's forward at about (-0.71, 0, -0.71), from
		// (200, 200) toward the corner at the origin.
		launcher.transform.rotation = Quaternion.Euler(0, 225, 0);
		launcher.AddComponent<BallLauncer>().TheBall = Prefab("BallOfFire");
	}
}
