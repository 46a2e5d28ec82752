/*
 * Builds the battle arena in code and registers it twice, as "Modern" and "Modern Local"; the bool
 * chooses the local or networked variant of spawners, bases, turrets and towers. BuildBattle
 * mirrors two teams along z, with A at negative z and B at positive z, then adds two lanes of path
 * points with a capture tower on each, the central pickups and B's extra defences from Walls.
 * Cross-object references go into dictionaries that Prefabs.LinkAll copies into fields of
 * components registered through P.Add or P.Net. Each helper here that calls LinkAll flushes that
 * pending list, so where a component is created decides which dictionary fills it. At the end
 * every new root object is lowered by 8.
 */
using System.Collections.Generic;
using UnityEngine;
using P = Prefabs;

public static partial class Scenes
{
	static void RegisterBattle()
	{
		Engine.RegisterScene("Modern", () => BuildBattle(false));
		Engine.RegisterScene("Modern Local", () => BuildBattle(true));
	}

	static void BuildBattle(bool local)
	{
		Dictionary<string, object> scene = new Dictionary<string, object>();
		// Snapshot of the objects already in the scene, taken before anything is built, so the
		// final downward shift moves only what BuildBattle creates.
		List<GameObject> kept = new List<GameObject>(Engine.SceneObjects());
		Renderer ground = P.Part("Ground", null, 0, -0.5f, 0);
		ground.transform.localScale = new Vector3(70, 1, 100);
		P.Box(ground.gameObject, 1, 1, 1, 0, false);
		P.Font(new GameObject("WaitUI"), "Text", 0, 0, 0, "Waiting for players");
		foreach (string t in new[] { "A", "B" })
		{
			// dir mirrors the layout: for A, dir is -1 and the defend wall sits at z -40; for B it
			// is 1 and the wall sits at z 40.
			float dir = t == "A" ? -1 : 1;
			GameObject wall = P.Obj(t + "_DefendWall", null, 0, 0, 40 * dir);
			GameObject b = P.Part(t + "_Base", wall, 0, 0, 4 * dir).gameObject;
			b.tag = "Base";
			P.Box(b, 8, 8, 8, 4, true);
			BaseProperty bp = P.Net<BaseProperty>(b);
			bp.team = t;
			bp.is_Local = local;
			// Blood ends with LinkAll, so the BaseProperty and NetworkView registered by Net just
			// above are linked against this small dictionary and then dropped from the pending
			// list.
			Blood(b, 10, new Dictionary<string, object> { { "HpDownUI", P.HpDown } });
			for (int i = 1; i <= 2; i++)
			{
				// Two spawner boxes per team, at x -15 and 15 and 4 units toward the centre from
				// the wall. Spawner components registered here stay pending until the LinkAll
				// inside the following Pao call.
				Spawner(t, P.Part(t + "_TankBox" + i, wall, i == 1 ? -15 : 15, 0, -4 * dir).gameObject, P.AITank, false, local);
				// Born points face the other way from the team's spawners and turrets: A's are
				// turned 180 degrees and B's 0.
				P.Obj(t + "_BornPoint" + i, null, i == 1 ? -8 : 8, 0, 30 * dir).transform.eulerAngles = new Vector3(0, t == "A" ? 180 : 0, 0);
				Pao(t, t + "_Pao" + i, i == 1 ? -7 : 7, 22 * dir, local);
			}
			string c = t == "A" ? "Blue" : "Red";
			scene["matMaterial_" + c] = (Material)Resources.Load(c, typeof(Material));
			// The Mini and Real texture keys share one 1x1 Texture2D.
			scene["matTexture_" + c + "_Mini"] = scene["matTexture_" + c + "_Real"] = new Texture2D(1, 1);
			if (t == "B")
				Spawner(t, P.Part("B_BigTankBox", wall, 0, 0, -4).gameObject, P.BigAITank, true, local);
			GameObject gate = P.Part(t + "_Gate", null, 0, 3, 34 * dir).gameObject;
			gate.tag = "Wall";
			P.Box(gate, 12, 6, 1, 0, true);
			P.Net<WallHp>(gate).team = t;
			WallUpDownG g = gate.AddComponent<WallUpDownG>();
			// Both heights carry a -8 term matching the 8-unit drop applied to every new root
			// object at the end of BuildBattle; e.g. normal_height is -3 - 8 = -11.
			g.normal_height = -3 - 8;
			g.up_height = 3 - 8;
		}
		// Two lanes: s = -1 builds the left (L) lane at x -15 and s = 1 the right (R) lane at x
		// 15.
		for (int s = -1; s <= 1; s += 2)
		{
			Transform[] pts = new Transform[6];
			for (int i = 0; i < 6; i++)
			{
				// Points 0 to 3 run along the lane at z = -28 + i*56/3, that is -28, about -9.33,
				// about 9.33 and 28. Point 4 sits at z -40 and point 5 at z 40, both pulled in to
				// x = s*6.
				GameObject pt = P.Obj("PathPoint_" + (s < 0 ? "L" : "R") + i, null, i < 4 ? s * 15 : s * 6, 0, i < 4 ? -28 + i * 56 / 3f : i == 4 ? -40 : 40);
				pt.tag = "PathPoint";
				pt.layer = P.RadarLayer;
				P.Box(pt, 2, 4, 2, 2, true);
				pts[i] = pt.transform;
			}
			string lane = s < 0 ? "l_" : "r_";
			// Team A's path walks points 0 to 3 and ends at point 5 (z 40, B's side); team B's
			// reverses it and ends at point 4 (z -40).
			scene[lane + "ApathPoint"] = new[] { pts[0], pts[1], pts[2], pts[3], pts[5] };
			scene[lane + "BpathPoint"] = new[] { pts[3], pts[2], pts[1], pts[0], pts[4] };
			// Tower 1 goes on the left lane and tower 2 on the right; Tower also writes its
			// renderers into scene under numbered keys.
			Tower(s < 0 ? 1 : 2, s * 15, local, scene);
		}
		GameObject zone = P.Part("hp++", null, 0, 0, -26).gameObject;
		zone.tag = "hp++";
		zone.layer = P.RadarLayer;
		P.Box(zone, 6, 4, 6, 2, true);
		// These components are added with AddComponent, not P.Add, so no LinkAll fills them; their
		// skill field is set here directly.
		P.Obj("InstantiateSkill", null, -8, 0, -18).AddComponent<InstantiateSkill>().skill = P.SkillBox;
		P.Obj("InstantiateHP", null, 8, 0, -18).AddComponent<InstantiateHP>().skill = P.HPBox;
		Walls();
		foreach (string m in new[] { "towerUp", "towerDown01", "towerDown02" })
			scene[m + "_Mini"] = scene[m + "_Real"] = new Mesh();
		P.Add<StaticSceneObj>(new GameObject("StaticSceneObj"));
		// Only components registered after the last Tower call's LinkAll are pending here:
		// Pao_Radar and its NetworkView from Walls, and StaticSceneObj. Only they receive the path
		// points, materials, textures, meshes and tower renderers held in scene.
		P.LinkAll(scene);
		foreach (GameObject g in Engine.SceneObjects())
			if (g.transform.parent == null && !kept.Contains(g))
				g.transform.position += new Vector3(0, -8, 0);
	}

	/// <summary>
	/// Configures a tank spawner on box, turning A's boxes to 0 degrees and B's to 180. Big
	/// spawners start at 20 with tanknumber 1, normal ones at 5 with tanknumber 4; the local
	/// variant gets neither tanknumber nor reload_time.
	/// </summary>
	static void Spawner(string team, GameObject box, GameObject tank, bool big, bool local)
	{
		box.transform.eulerAngles = new Vector3(0, team == "A" ? 0 : 180, 0);
		if (local)
		{
			Start_point_Local s = P.Net<Start_point_Local>(box);
			s.team = team;
			s.AITank = tank;
			s.is_BigAITank = big;
			s.start_time = big ? 20 : 5;
			s.interval = 2;
		}
		else
		{
			Start_point s = P.Net<Start_point>(box);
			s.team = team;
			s.AITank = tank;
			s.is_BigAITank = big;
			s.tanknumber = big ? 1 : 4;
			s.start_time = big ? 20 : 5;
			s.interval = 2;
			s.reload_time = 60;
		}
	}

	/// <summary>
	/// Hangs a health bar y units above owner and adds bloodVolume and bloodSize to the caller's
	/// refs. Its LinkAll links and clears every component pending in Prefabs' list, not only the
	/// ones made here.
	/// </summary>
	static void Blood(GameObject owner, float y, Dictionary<string, object> refs)
	{
		GameObject size;
		GameObject blood = P.Bar(P.Obj("Blood Volume", owner, 0, y, 0), out size);
		P.Add<BloodVolume>(blood);
		// Background is the child that P.Bar creates on the bar.
		P.Add<MatirialRenderQueue>(blood.transform.Find("Background").gameObject);
		refs["bloodVolume"] = blood;
		refs["bloodSize"] = size;
		P.LinkAll(refs);
	}

	/// <summary>
	/// Builds one team turret at (x, 0, z) with a 14-unit radar, a turret and fire point on an
	/// upper part, and a separate trigger collider.
	/// </summary>
	static void Pao(string team, string name, float x, float z, bool local)
	{
		GameObject pao = P.Obj(name, null, x, 0, z);
		pao.transform.eulerAngles = new Vector3(0, team == "A" ? 0 : 180, 0);
		// Radar also retags the turret root "Radar" and moves it to the radar layer.
		P.Radar(pao, 14);
		PaoProperty pp = P.Net<PaoProperty>(pao);
		pp.team = team;
		pp.is_Local = local;
		GameObject up = P.Part("PaoUp", pao, 0, 4, 0).gameObject;
		GameObject point = P.Obj("TurretPoint", up, 0, 1, 0);
		GameObject fire = P.Obj("FirePoint", point, 0, 0, 3);
		fire.layer = P.FirePointLayer;
		GameObject col = P.Part("PaoCollider", pao, 0, 0, 0).gameObject;
		col.tag = "Pao";
		P.Box(col, 4, 8, 4, 4, true);
		P.Net<PaoCollider>(col);
		// PaoProperty is passed as a component, so LinkAll can set a field of that type directly,
		// or fetch a sibling component through its GameObject.
		Blood(pao, 10, new Dictionary<string, object> { { "paoup", up }, { "turretpoint", point }, { "firepoint", fire }, { "paoproperty", pp },
			{ "bullet", P.Bullet }, { "boom", P.Boom }, { "HpDownUI", P.HpDown } });
	}

	static void Tower(int n, float x, bool local, Dictionary<string, object> scene)
	{
		Dictionary<string, object> refs = new Dictionary<string, object>();
		// n picks the name and the key suffix; for n = 1 scene gets towerUp01, towerDown_1_01 and
		// towerDown_2_01, each also with a Renderer suffix.
		GameObject tower = P.Obj(n == 1 ? "Tower a" : "Tower b", null, x, 0, 0);
		P.Radar(tower, 6);
		if (local)
			P.Net<TankBoxCapture_Local>(tower);
		else
			P.Net<TankBoxCapture>(tower);
		refs["towerUpMaterial"] = scene["towerUp0" + n] = scene["towerUp0" + n + "Renderer"] = P.Part("TowerUp", tower, 0, 8, 0);
		for (int i = 1; i <= 2; i++)
			refs["towerDownMaterial_" + i] = scene["towerDown_" + i + "_0" + n] = scene["towerDown_" + i + "_0" + n + "Renderer"] = P.Part("TowerDown" + i, tower, i * 4 - 6, 1, 0);
		foreach (string c in new[] { "blue", "red" })
		{
			Renderer glow = P.Part("GlowLight_" + c, tower, 0, 0.1f, 0);
			glow.gameObject.AddComponent<TowerglowLightRotate>();
			glow.gameObject.AddComponent<ShaderControl3003>();
			// Both glow lights start inactive.
			glow.gameObject.SetActive(false);
			refs["glowLight_" + c] = glow;
		}
		GameObject energy = P.Obj("EnergyVolume", tower, 0, 12, 0);
		refs["energyVolume"] = P.Add<EnergyVolume>(energy);
		P.Part("Background", energy, 0, 0, 0.01f).gameObject.AddComponent<ShaderControl3001>();
		foreach (string t in new[] { "A", "B" })
		{
			// A's energy bar starts at x -2 and B's at 0, each scaled 2 wide.
			GameObject bar = P.Obj(t + "Team", energy, t == "A" ? -2 : 0, 0, 0);
			bar.transform.localScale = new Vector3(2, 0.3f, 1);
			Renderer tex = P.Part(t + "Texture", bar, 0.5f, 0, 0);
			tex.gameObject.AddComponent<ShaderControl3002>();
			tex.enabled = false;
			refs["team" + t + "_Energy"] = bar;
			refs["team" + t + "_Texture"] = tex;
		}
		// Links the capture component and EnergyVolume registered above against this tower's refs
		// only.
		P.LinkAll(refs);
	}

	static void Walls()
	{
		GameObject pop = P.Obj("B_PopGun", null, 0, 0, 16);
		P.Box(pop, 16, 6, 10, 3, true);
		pop.tag = "Radar";
		P.Net<Pao_Radar>(pop).team = "B";
		GunlUpDown gun = P.Part("Gun", pop, 0, -2, 0).gameObject.AddComponent<GunlUpDown>();
		// The same -8 offset as the gates, so the heights sit below the pre-shift values by the
		// final drop.
		gun.normal_height = -2 - 8;
		gun.up_height = 2 - 8;
		GameObject fan = P.Obj("B_FanYinWall", null, 0, 0, 25);
		P.Box(fan, 12, 6, 4, 3, true);
		fan.tag = "Radar";
		FanYinWallUpDown f = fan.AddComponent<FanYinWallUpDown>();
		f.team = "B";
		f.minHeight = -3;
		f.maxHeight = 1;
		f.point = P.Part("Spike", fan, 0, -3, 0).transform;
		// The master sits at x -25, and its three walls sit at local z 4, 8 and 12.
		GameObject master = P.Obj("WallMaster", null, -25, 0, -4);
		P.Box(master, 2, 6, 2, 3, true);
		master.tag = "Radar";
		master.AddComponent<WallMasterControl>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject w = P.Part("Wall" + i, master, 0, 0, 4 * i).gameObject;
			w.tag = "Wall";
			P.Box(w, 2, 4, 4, 2, false);
			WallUpDown u = w.AddComponent<WallUpDown>();
			u.normal_height = -8;
			u.up_height = 4 - 8;
			GameObject c = P.Obj("WallControl", w, 0, 0, 0);
			// The WallControl trigger is slightly larger than its wall's solid box (2.2 by 4.2
			// against 2 by 4).
			P.Box(c, 2.2f, 4, 4.2f, 2, true);
			c.tag = "Radar";
			c.AddComponent<WallControl>();
		}
	}
}
