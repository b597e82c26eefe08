/*
 * Checks what a battle draws by reading the GL quad list and the scene objects after counted
 * frames. HUD bars and icons are told apart by exact color or texture name. Scenery level of
 * detail is read from enabled renderers and active children. Screen scaling is tested by calling
 * the GUIUtils helpers directly.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The HUD, camera and scenery scripts in the battle that the start builds.
public class HudTests : GameTest
{
	/// <summary>
	/// Only untextured quads count. Colors are compared as Color32, so an alpha of 128 matches byte
	/// for byte and not through float rounding.
	/// </summary>
	static List<GL.Quad> Quads(Color color)
	{
		return GL.quads.FindAll(q => q.texture == null && ((Color32)q.color).Equals((Color32)color));
	}

	static int Textured(string name)
	{
		return GL.quads.FindAll(q => q.texture != null && q.texture.name == name).Count;
	}

	[Fact]
	public void TheHudDrawsArmorWeaponsRadarAndUnitBars()
	{
		StartBattle("S1");
		Armor armor = Find("/Mechat").GetComponent<Armor>();
		// With a quarter of the shield left, the red bar from corner 0 to corner 2 should be 296 ×
		// 0.72 × 0.25 = 53.28 wide.
		armor.Operational = false;
		armor.CurrentShield = armor.MaxShield * 0.25f;
		Frames(1);
		GL.Quad bar = Quads(new Color32(255, 0, 0, 128))[0];
		Assert.Equal(296f * 0.72f * 0.25f, bar.vertices[2].x - bar.vertices[0].x, 2);
		Assert.Equal(1, Textured("icon_sword"));
		Assert.Equal(1, Textured("icon_gun"));
		Assert.Equal(1, Textured("radar"));
		// One radar point and one yellow unit bar are expected for each of the two living enemies,
		// Tank and Turret.
		Assert.Equal(2, Textured("pointonradar"));
		Assert.Equal(2, Quads(new Color32(255, 255, 0, 128)).Count);
		List<GL.Quad> gauges = Quads(new Color32(255, 230, 130, 128));
		Assert.Equal(2, gauges.Count);
		Assert.All(gauges, gauge => Assert.Equal(72f, gauge.vertices[2].x - gauge.vertices[0].x, 2));
		// The true argument includes inactive children, since the flame thrower is not equipped
		// yet. Ammunition of 2.5 out of 10 should give a gauge value of 0.25.
		WeaponFlameThrower flame = Find("/Mechat").GetComponentsInChildren<WeaponFlameThrower>(true)[0];
		flame.Ammunition = 2.5f;
		flame.AmmunitionMax = 10f;
		Find("/Mechat").GetComponent<MechatStateMachine>().state_arms[0].active_weapon = flame;
		Frames(1);
		Assert.Equal(1, Textured("icon_flame"));
		Assert.Equal(0.25f, Find("/HUD4Mechat").GetComponents<Gauge>()[0].value);
		// After a reload with armor Level 1, stderr is captured for one frame to check that the
		// HUD update logs nothing. It is restored before the asserts run.
		EngineHost.LoadLevel("testscene");
		Find("/Mechat").GetComponent<Armor>().Level = 1;
		System.IO.TextWriter stderr = System.Console.Error;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetError(log);
		Frames(1);
		System.Console.SetError(stderr);
		Assert.DoesNotContain("ShowHud4Merchat.Update", log.ToString());
		Assert.Equal(1, Textured("icon_gun"));
		Assert.Empty(Quads(new Color32(255, 0, 0, 128)));
	}

	[Fact]
	public void AUnitBehindTheCameraGetsNoBarAndADeadOneNoDot()
	{
		StartBattle("S1");
		// Moved to z 1300, the tank loses its unit bar but keeps its radar point; killing the
		// turret then removes one point.
		Enemy("Tank").transform.position = new Vector3(1500, 0.5f, 1300);
		Frames(1);
		Assert.Single(Quads(new Color32(255, 255, 0, 128)));
		Assert.Equal(2, Textured("pointonradar"));
		Hit(Enemy("Turret").gameObject, 100000f, Find("/Mechat"));
		Frames(1);
		Assert.Equal(1, Textured("pointonradar"));
	}

	[Fact]
	public void LogicalRectanglesScaleByTheShorterSideAndNegativeOnesAnchorToTheFarEdge()
	{
		// The expected values fit 1.08 pixels per logical unit: y = 100 × 1.08 = 108. The negative
		// x is measured back from the right edge, 1920 − 108 = 1812.
		Screen.SetResolution(1920, 1080, true);
		Rect r = GUIUtils.LogicalToPhysicalRect(new Rect(-100, 100, 10, 10));
		Assert.Equal(1812f, r.x, 2);
		Assert.Equal(108f, r.y, 2);
		Assert.Equal(37, GUIUtils.CMToPixels);
		Assert.Equal(37f, GUIUtils.CMToPixelH(5f));
		Assert.Equal(1080f / 40f, GUIUtils.CMToPixelH(40f), 2);
		// The expected width of 100 is 150 less the 50 that lies left of zero.
		Assert.Equal(100, GUIUtils.CheckRect(new Rect(-50, 10, 150, 10)).width);
		GUIUtils2.Init();
		// Init is expected to reset the screen to 1280×720, and the values that follow are pinned
		// to that size.
		Assert.Equal(new int[] { 1280, 720 }, new int[] { Screen.width, Screen.height });
		Assert.Equal(562, GUIUtils2.H);
		Assert.Equal(1.28f, GUIUtils2.R, 4);
		Assert.Equal(29.5f, GUIUtils2.CM, 1);
		Assert.Equal(25f, GUIUtils2.GetBlockSize2(40f, 10f), 0);
	}

	[Fact]
	public void TheCameraFollowsTheMechAndTheTracksScroll()
	{
		StartBattle("S1");
		GameObject mech = Find("/Mechat");
		Input.SetAxis("Vertical", 1f);
		Frames(300);
		Transform cam = Camera.main.transform;
		Vector3 behind = mech.transform.position - cam.position;
		Assert.True(behind.z > 15f && behind.z < 40f);
		// A dot product above 0.99 allows about 8° between the camera's view and the line to the
		// mech.
		Assert.True(Vector3.Dot(cam.forward, behind.normalized) > 0.99f);
		Material track = mech.transform.Find("tracks_l").GetComponent<MeshRenderer>().material;
		Assert.True(track.GetTextureOffset("_MainTex").y != 0f);
		Transform shadow = mech.transform.Find("blob_shadow");
		Assert.Equal(mech.transform.position + Vector3.up * 8.246965f, shadow.position);
		Assert.Equal(new Vector3(0, -1, 0), shadow.forward);
	}

	[Fact]
	public void LevelsOfDetailFollowDistanceAndQuality()
	{
		StartBattle("S1");
		GameObject tower = Find("/Tower");
		GameObject cube = tower.transform.Find("Cube").gameObject;
		Vector3 cam = Camera.main.transform.position;
		tower.transform.position = cam + new Vector3(0, 0, 500);
		// Six frames between moves give the detail scripts time to react. At 500 ahead the cube
		// stands in; at 900 ahead and 300 behind nothing draws; at 100 the full mesh draws.
		Frames(6);
		Assert.True(cube.activeSelf && !tower.GetComponent<MeshRenderer>().enabled);
		tower.transform.position = cam + new Vector3(0, 0, 900);
		Frames(6);
		Assert.False(cube.activeSelf || tower.GetComponent<MeshRenderer>().enabled);
		tower.transform.position = cam + new Vector3(0, 0, -300);
		Frames(6);
		Assert.False(cube.activeSelf || tower.GetComponent<MeshRenderer>().enabled);
		tower.transform.position = cam + new Vector3(0, 0, 100);
		Frames(6);
		Assert.True(!cube.activeSelf && tower.GetComponent<MeshRenderer>().enabled);
		GameObject trees = Find("/Trees");
		trees.transform.position = cam + new Vector3(0, 0, 600);
		Frames(50);
		Assert.False(trees.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().enabled);
		trees.transform.position = cam + new Vector3(0, 0, 400);
		Frames(50);
		Assert.True(trees.transform.GetChild(0).GetChild(0).GetComponent<MeshRenderer>().enabled);
		Assert.Null(Find("/Fountain"));
		Assert.Null(Find("/Terrain/Fake"));
	}

	[Fact]
	public void LowQualityShowsCubesNearbyAndTheFakeTerrain()
	{
		StartBattle("S1");
		// The quality is changed after the first load and the scene is reloaded, so that its
		// scripts read the low value.
		GameGlobal.TheInstance.GraphicsQuality = 0.1f;
		EngineHost.LoadLevel("testscene");
		Frames(6);
		Assert.True(Find("/Tower").transform.Find("Cube").gameObject.activeSelf);
		Assert.NotNull(Find("/Terrain/Fake"));
		Assert.False(Find("/Terrain").GetComponent<TerrainCollider>().enabled);
	}

	[Fact]
	public void CombineChildrenMergesTheMeshesPerMaterial()
	{
		StartBattle("S1");
		Transform houses = Find("/Houses").transform;
		List<Mesh> merged = new List<Mesh>();
		for (int i = 0; i < houses.childCount; i++)
		{
			Transform child = houses.GetChild(i);
			if (child.name == "Combined mesh") merged.Add(child.GetComponent<MeshFilter>().mesh);
			else Assert.False(child.GetComponent<MeshRenderer>().enabled);
		}
		Assert.Equal(2, merged.Count);
		// Sorted largest first, so the 72-vertex mesh comes before the 24-vertex one; 108 indices
		// make 36 triangles. Vertices 48 and 50 lie in the last 24-vertex block of the larger
		// mesh. Their component-wise maximum must equal that of the smaller mesh's first block.
		merged.Sort((a, b) => b.vertices.Length - a.vertices.Length);
		Assert.Equal(new int[] { 72, 24 }, new int[] { merged[0].vertices.Length, merged[1].vertices.Length });
		Assert.Equal(108, merged[0].triangles.Length);
		Assert.Equal(new Vector3(20.5f, 2.5f, 0.5f), Vector3.Max(merged[0].vertices[48], merged[0].vertices[50]));
		Assert.Equal(new Vector3(20.5f, 2.5f, 0.5f), Vector3.Max(merged[1].vertices[0], merged[1].vertices[2]));
	}

	[Fact]
	public void TheGroundIsOneSquareQuadAtHeightZero()
	{
		StartBattle("S1");
		Frames(1);
		GL.Quad ground = GL.quads.Find(q => q.vertices[0].x == -100000f);
		foreach (Vector3 corner in ground.vertices)
		{
			Assert.Equal(100000f, Mathf.Abs(corner.x));
			Assert.Equal(100000f, Mathf.Abs(corner.z));
			Assert.Equal(0f, corner.y);
		}
	}

	[Fact]
	public void TheGateHidesTheRoofWhileTheMechIsInsideAndTheBoxKeepsTheMechIn()
	{
		StartBattle("S1");
		GameObject mech = Find("/Mechat");
		Renderer roof = Find("/Roof").GetComponent<Renderer>();
		mech.transform.position = new Vector3(1500, 0.5f, 1440);
		Frames(2);
		Assert.False(roof.enabled);
		mech.transform.position = new Vector3(1500, 0.5f, 1500);
		Frames(2);
		Assert.True(roof.enabled);
		// Placed outside the bounds at z 3100 with a velocity of 50 on x and z, the mech should
		// end one frame later at (10, 0.5, 2990), with both velocity components cut to 30.
		mech.transform.position = new Vector3(5, 0.5f, 3100);
		mech.rigidbody.velocity = new Vector3(50, 0, 50);
		Frames(1);
		Assert.Equal(new Vector3(10, 0.5f, 2990), mech.transform.position);
		Assert.Equal(30f, mech.rigidbody.velocity.x);
		Assert.Equal(30f, mech.rigidbody.velocity.z);
		// The label shows the 1280×720 set in the GameTest constructor.
		Assert.Equal("1280x720", Find("/HUD4Mechat/resolution").GetComponent<GUIText>().text);
	}
}
