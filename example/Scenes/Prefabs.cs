/*
 * Builds the runtime prefabs and the small construction helpers the scene builders share. Each
 * public prefab property hands a name and a builder to Engine.Prefab, and builders assemble
 * objects from Obj, Part, Box, Radar and Font. Components needing cross-references are created
 * through Add or Net, which record them in the static made list. LinkAll fills their empty public
 * fields from a name-keyed dictionary and then clears the list, so each call serves every
 * component registered since the previous one, wherever it was made. Keys must match field names
 * exactly, which is why many references are stored under several spellings.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Prefabs
{
	/// <summary>
	/// Radar puts objects on layer 9, and fire points are set to layer 8.
	/// </summary>
	public const int RadarLayer = 9, FirePointLayer = 8;
	/// <summary>
	/// Tank01 to Tank07 share one builder through Tank(n); n also picks the skill component from
	/// skills.
	/// </summary>
	public static GameObject Tank01 { get { return Tank(1); } }
	public static GameObject Tank02 { get { return Tank(2); } }
	public static GameObject Tank03 { get { return Tank(3); } }
	public static GameObject Tank04 { get { return Tank(4); } }
	public static GameObject Tank05 { get { return Tank(5); } }
	public static GameObject Tank06 { get { return Tank(6); } }
	public static GameObject Tank07 { get { return Tank(7); } }
	/// <summary>
	/// The AI builders end with LinkAll, so reading these properties while components are pending
	/// can link and clear them too.
	/// </summary>
	public static GameObject AITank { get { return Engine.Prefab("AITank", go => BuildAI(go, false)); } }
	public static GameObject BigAITank { get { return Engine.Prefab("BigAITank", go => BuildAI(go, true)); } }
	public static GameObject Bullet { get { return Engine.Prefab("Bullet", BuildBullet); } }
	public static GameObject Grenade { get { return Engine.Prefab("Grenade", BuildGrenade); } }
	public static GameObject Boom { get { return Engine.Prefab("Boom", go => Effect<DestroyBoom>(go)); } }
	public static GameObject WhiteSmoke { get { return Engine.Prefab("WhiteSmoke", go => Effect<DestroyBoom>(go)); } }
	public static GameObject FireEffect { get { return Engine.Prefab("FireEffect", go => Effect<bulletmedEffect>(go)); } }
	public static GameObject HpDown { get { return Engine.Prefab("HpDown", BuildHpDown); } }
	public static GameObject SkillBox { get { return Engine.Prefab("SkillBox", go => BuildBox<ChangeSkill>(go)); } }
	public static GameObject HPBox { get { return Engine.Prefab("HPBox", go => BuildBox<ChangeProp_HP>(go)); } }
	public static GameObject SpeedUpFlame { get { return Engine.Prefab("SpeedUpEffect", BuildFlame); } }
	public static GameObject GrenadeEmitter { get { return Engine.Prefab("grenade_emitter", BuildEmitter); } }

	/// <summary>
	/// Components waiting for the next LinkAll, shared by every builder in Prefabs and Scenes. Add,
	/// Net and BuildTank append to it, and LinkAll empties it.
	/// </summary>
	static List<Component> made = new List<Component>();

	/// <summary>
	/// The parent is set before the position, so x, y and z are local to the parent; with a null
	/// parent they are world coordinates.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Adds an empty MeshFilter and a MeshRenderer whose material is loaded from Resources under
	/// the object's own name. Resources.Load gives null when nothing has that name, leaving the
	/// material unset.
	/// </summary>
	public static Renderer Part(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshFilter>();
		Renderer r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = (Material)Resources.Load(name, typeof(Material));
		return r;
	}

	/// <summary>
	/// cy moves the box centre on y only; the centre's x and z stay 0.
	/// </summary>
	public static BoxCollider Box(GameObject go, float sx, float sy, float sz, float cy, bool trigger)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.center = new Vector3(0, cy, 0);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// Also overwrites go's tag with "Radar" and its layer with RadarLayer, whatever they were.
	/// </summary>
	public static SphereCollider Radar(GameObject go, float r)
	{
		SphereCollider s = go.AddComponent<SphereCollider>();
		s.radius = r;
		s.isTrigger = true;
		go.tag = "Radar";
		go.layer = RadarLayer;
		return s;
	}

	public static exSpriteFont Font(GameObject parent, string name, float x, float y, float z, string text)
	{
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		exSpriteFont f = go.AddComponent<exSpriteFont>();
		f.text = text;
		return f;
	}

	/// <summary>
	/// Registers the new component so the next LinkAll can fill its fields.
	/// </summary>
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		made.Add(c);
		return c;
	}

	/// <summary>
	/// Adds a NetworkView before T; both are registered for the next LinkAll.
	/// </summary>
	public static T Net<T>(GameObject go) where T : Component
	{
		Add<NetworkView>(go);
		return Add<T>(go);
	}

	public static Rigidbody Body(GameObject go, bool kinematic)
	{
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.isKinematic = kinematic;
		return rb;
	}

	/// <summary>
	/// Fills every public field of each pending component, then empties the list even for
	/// components that got nothing.
	/// </summary>
	public static void LinkAll(Dictionary<string, object> refs)
	{
		foreach (Component c in made)
			foreach (FieldInfo f in c.GetType().GetFields())
			{
				object v;
				// A field is skipped when no key has exactly its name or when it already holds a
				// value. A value-type field boxes to a non-null object here, so it is never
				// filled.
				if (!refs.TryGetValue(f.Name, out v) || f.GetValue(c) != null)
					continue;
				// A GameObject or Component value that doesn't fit the field is converted through
				// its GameObject. For example, refs["bloodVolume"] holding a GameObject gives a
				// BloodVolume field that object's GetComponent of BloodVolume, a GameObject field
				// gets the object, and any other type gets nothing.
				GameObject g = v as GameObject ?? (v is Component ? ((Component)v).gameObject : null);
				if (g != null && !f.FieldType.IsInstanceOfType(v))
					v = f.FieldType == typeof(GameObject) ? (object)g : typeof(Component).IsAssignableFrom(f.FieldType) ? g.GetComponent(f.FieldType) : null;
				// Values that still don't fit, such as an array of the wrong element type, are
				// left out rather than raising an error.
				if (v != null && f.FieldType.IsInstanceOfType(v))
					f.SetValue(c, v);
			}
		made.Clear();
	}

	/// <summary>
	/// Builds a health bar under bar: a Background at z 0.01 and a Left node at x -1.5 scaled 3
	/// wide, whose Texture child at local x 0.5 lands at -1.5 + 0.5*3 = 0, the bar's centre.
	/// Scaling Left's x keeps it anchored at -1.5.
	/// </summary>
	public static GameObject Bar(GameObject bar, out GameObject size)
	{
		Part("Background", bar, 0, 0, 0.01f);
		size = Obj("Left", bar, -1.5f, 0, 0);
		size.transform.localScale = new Vector3(3, 0.3f, 1);
		Part("Texture", size, 0.5f, 0, 0);
		return bar;
	}

	/// <summary>
	/// parts and matParts are parallel: index i is the same piece under two key styles. A part's
	/// prefix (Body, Gun or otherwise Turret) picks its parent in BuildTank.
	/// </summary>
	static readonly string[] parts = { "BodyNo01", "GunNo01", "TurretNo01", "BodyNo02_1", "BodyNo02_2", "BodyNo02_3", "GunNo02",
		"BodyNo03", "GunNo03", "TurretNo03", "BodyNo04", "TurretNo04", "BodyNo05", "GunNo05", "TurretNo05", "BodyNo06", "BodyNo06_1", "TurretNo06" };
	static readonly string[] matParts = { "Body01", "Gun01", "Turret01", "Body02", "Body02_01", "Body02_02", "Gun02",
		"Body03", "Gun03", "Turret03", "Body04", "Turret04", "Body05", "Gun05", "Turret05", "Body06", "Body06_01", "Turret06" };
	/// <summary>
	/// Indexed by tank number, skills[n] goes on SkillButton1; no tank property passes 0, so the
	/// null entry is not reached from them.
	/// </summary>
	static readonly Type[] skills = { null, typeof(SpeedUp), typeof(LevitationSkill), typeof(RotateShootSkill), typeof(Hide), typeof(LargenSkill), typeof(MinifySkill), typeof(GrenadeBomb) };

	static GameObject Tank(int n)
	{
		return Engine.Prefab("Tank0" + n, go => BuildTank(go, n));
	}

	/// <summary>
	/// Assembles a player tank: root components, a lower part for movement, collider, health bar
	/// and tracks, and an upper part for turret, gun, fire points and a camera carrying the HUD,
	/// then one LinkAll over refs.
	/// </summary>
	static void BuildTank(GameObject root, int n)
	{
		Dictionary<string, object> refs = new Dictionary<string, object>();
		NetworkView view = Add<NetworkView>(root);
		Body(root, false).drag = 0.1f;
		// These twelve are added by Type, so they are put into made directly rather than through
		// Add.
		foreach (Type t in new[] { typeof(PlayerProperty), typeof(RayTouchSkillButton), typeof(PlayerTankMenu), typeof(RotateControl),
			typeof(ChangeMaterial), typeof(TankRenderer), typeof(PlayerEquip), typeof(PlayerTankObjControl), typeof(CheckPlayerProperty),
			typeof(PlayerDeathPunishment), typeof(PlayerSerializeNetworking), typeof(PlayerTankSound) })
			made.Add(root.AddComponent(t));
		// The NetworkView observes the PlayerSerializeNetworking added just above, so this must
		// follow that loop.
		view.observed = root.GetComponent<PlayerSerializeNetworking>();
		root.GetComponent<PlayerProperty>().tankNumber = n;
		root.GetComponent<RotateControl>().minHeight = -15;
		PlayerTankSound sound = root.GetComponent<PlayerTankSound>();
		sound.OpenFireClip = (AudioClip)Resources.Load("Sound/OpenFire", typeof(AudioClip));
		sound.move = Obj("MoveSound", root, 0, 0, 0).AddComponent<AudioSource>();
		sound.fire = Obj("FireSound", root, 0, 0, 0).AddComponent<AudioSource>();
		sound.whiteSmoke = Obj("WhiteSmokeSound", root, 0, 0, 0).AddComponent<AudioSource>();
		sound.warning = Obj("WarningSound", root, 0, 0, 0).AddComponent<AudioSource>();
		RayTouchSkillButton ray = root.GetComponent<RayTouchSkillButton>();
		// Chained assignments: largen, minify and levitation get 20, and the other four skills get
		// 15.
		ray.largenCD = ray.minifyCD = ray.levitationCD = 20;
		ray.speedUpCD = ray.grenadeBombCD = ray.rotateShootCD = ray.hideCD = 15;

		GameObject down = Obj("TankDown", root, 0, 0, 0);
		Net<Touchaddforce>(down);
		Add<RotateControl_TankDown>(down).minHeight = -15;
		GameObject body = Obj("Body", down, 0, 0.5f, 0);
		GameObject col = Obj("TankCollider", down, 0, 1, 0);
		col.tag = "Player";
		Box(col, 2.5f, 2, 3, 0.25f, false);
		Net<PlayerCollider>(col);
		GameObject speedPoint = Obj("SpeedUpEffectPoint", down, 0, 1, 2);
		GameObject blood = Obj("Blood Volume With Player", down, 0, 5, 0);
		GameObject size;
		Add<BloodVolumeWithPlayer>(Bar(blood, out size));
		exSpriteFont playerName = Font(blood, "PlayerName", 0, 0.6f, 0, "");
		playerName.enabled = false;
		Add<TracksRotate>(Part("Tracks", down, 0, 0.2f, 0).gameObject);

		GameObject up = Obj("TankUp", root, 0, 0, 0);
		GameObject turret = Obj("Turret", up, 0, 2.27f, 0);
		turret.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		GameObject gun = Obj("Gun", up, 0, 1.3f, 0.52f);
		gun.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		GameObject fire = Obj("FirePoint", gun, 0, 0, 6);
		fire.layer = FirePointLayer;
		Add<FirePointKeepZero>(fire);
		GameObject rotFire = Obj("RotateFirePoint", gun, 0, 0, 6);
		// RotateFirePoint shares FirePoint's position under the gun but is yawed to 315 degrees.
		rotFire.transform.localEulerAngles = new Vector3(0, 315, 0);
		GameObject point = Obj("TurretPoint", up, 0, 3.6f, 0);
		GameObject cam = Obj("Main Camera", point, 0, 1.5f, -7.5f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Renderer[] set = new Renderer[36];
		for (int i = 0; i < 36; i++)
		{
			// Indices 0 to 17 are the _mini set and 18 to 35 the _Real set. For example, i = 21
			// gives parts[3] "BodyNo02_1" under body, keyed "tankBodyNo02_1_Real" and, through
			// matParts, "tankBody02_Real".
			string p = parts[i % 18], s = i < 18 ? "_mini" : "_Real";
			set[i] = Part(p + s, p.StartsWith("Body") ? body : p.StartsWith("Gun") ? gun : turret, 0, 0, 0);
			refs["tank" + p + s] = set[i];
			refs["tank" + matParts[i % 18] + (i < 18 ? "" : "_Real")] = set[i];
		}
		TankRenderer tr = root.GetComponent<TankRenderer>();
		tr.tankRendererArray_mini = new Renderer[18];
		tr.tankRendererArray_Real = new Renderer[18];
		// The first 18 renderers go to the mini array and the last 18 to the Real array, in parts
		// order.
		Array.Copy(set, 0, tr.tankRendererArray_mini, 0, 18);
		Array.Copy(set, 18, tr.tankRendererArray_Real, 0, 18);

		GameObject skill1 = Button(cam, "SkillButton1", 12.5f, -6.5f);
		made.Add(skill1.AddComponent(skills[n]));
		GameObject skill2 = Button(cam, "SkillButton2", 12.5f, -2.5f);
		Add<Skill_Find>(skill2);
		Button(cam, "Menu", 13.5f, 8.5f);
		PlayerTankMenu menu = root.GetComponent<PlayerTankMenu>();
		// Find succeeds because Button parents "Menu" directly under cam.
		menu.menu = cam.transform.Find("Menu").gameObject;
		exSpriteFont sensitivity = Font(cam, "Sensitivity", 0, -3, 2, "1");
		// sensitivity.renderer is the MeshRenderer that Font adds, so it can sit among the button
		// renderers.
		menu.buttons = new Renderer[] { Button(cam, "ResumeButton", 0, 3).renderer, Button(cam, "MainmenuButton", 0, 0).renderer,
			Button(cam, "Left", -4, -3).renderer, Button(cam, "Right", 4, -3).renderer, sensitivity.renderer };
		foreach (string h in new[] { "l_Handle", "l_HandlePoint", "r_Handle", "r_HandlePoint" })
		{
			Renderer r = Part(h, cam, 0, 0, 0.8f);
			// The joystick handle parts start with their renderers disabled.
			r.enabled = false;
			refs[h] = r;
		}
		GameObject global = Obj("GlobalBloodVolume", cam, -11, 7.5f, 2);
		Add<GlobalBloodVolumeRotate>(global);
		Add<GlobalBloodUI>(global);
		string[] icons = { "aTeamBase", "aTeamTowerA", "aTeamTowerB", "bTeamBase", "bTeamTowerA", "bTeamTowerB", "towerA", "towerB" };
		Transform[] bars = new Transform[6];
		for (int i = 0; i < icons.Length; i++)
			refs[icons[i]] = Part(icons[i], global, (i % 3) - 1, 1 - i / 3, 0);
		// Only the first six icons, the bases and turrets of both teams, become bloodSizes, lining
		// up index by index with bloodNames.
		for (int i = 0; i < 6; i++)
			bars[i] = ((Renderer)refs[icons[i]]).transform;
		refs["bloodSizes"] = bars;
		refs["bloodNames"] = new[] { "A_Base", "A_Pao1", "A_Pao2", "B_Base", "B_Pao1", "B_Pao2" };
		GameObject message = Obj("BatterMessage", cam, 0, 6.5f, 2);
		Net<BatterMessage>(message);
		refs["messageFont"] = Font(message, "Message", 0, 0, 0, "");
		GameObject enemyCount = Obj("EnemyCount", cam, 0, 8.5f, 2);
		Add<RealTankSceneControl>(enemyCount);
		refs["enemyCountFont"] = Font(enemyCount, "Count", 0, 0, 0, "");
		Add<PlayerHpShow>(cam).exFont = Font(cam, "HpShow", -12, -8.5f, 2, "");
		GameObject aim = Part("Aim", cam, 0, 0, 3).gameObject;

		// Many objects are stored under several keys so fields spelled either way are filled,
		// since matching is case-sensitive.
		refs["playerproperty"] = refs["playerProperty"] = root.GetComponent<PlayerProperty>();
		refs["touchaddforce"] = refs["tankmove"] = down.GetComponent<Touchaddforce>();
		refs["playerEquip"] = refs["playerequip"] = root.GetComponent<PlayerEquip>();
		refs["playerTankSound"] = sound;
		refs["tankRenderer"] = tr;
		refs["playerTankObjControl"] = root.GetComponent<PlayerTankObjControl>();
		refs["checkPlayerProperty"] = root.GetComponent<CheckPlayerProperty>();
		refs["playerDeathPunishment"] = root.GetComponent<PlayerDeathPunishment>();
		refs["rayTouchSkillButton"] = ray;
		refs["playerTankMenu"] = menu;
		refs["batterMessage"] = message;
		refs["bloodVolume"] = refs["playerHP"] = blood;
		refs["bloodSize"] = size;
		refs["playerName"] = playerName;
		refs["sensitivity"] = sensitivity;
		refs["tankdowncollider"] = refs["playerCollider"] = refs["tank_Collider"] = col;
		refs["tankdown"] = down;
		refs["tankup"] = refs["tankturret"] = up;
		refs["tank_turretpoint"] = refs["turretpoint"] = refs["tankturret_updown"] = point;
		refs["gun"] = refs["tank_gun"] = gun;
		refs["tank_turret"] = turret;
		refs["tank_body"] = body;
		refs["tank_root"] = root;
		refs["cam"] = refs["raycamera"] = cam;
		refs["aim"] = refs["tank_aim"] = aim;
		refs["firepoint"] = refs["fireEffectPoint"] = fire;
		refs["firePoint"] = refs["rotateFirePoint"] = refs["rotateFireEffectPoint"] = rotFire;
		refs["speedUpEffectPoint"] = speedPoint;
		refs["skillButton1"] = skill1;
		refs["skillButton2"] = refs["changeskillbutton"] = skill2;
		refs["globalBloodVolume"] = refs["globalBloodUI"] = global;
		refs["enemyCount"] = enemyCount;
		// These reads go through Engine.Prefab, and the builders they pass add components with
		// AddComponent rather than Add, so they leave made untouched before the LinkAll below.
		refs["bullet"] = Bullet;
		refs["grenade"] = Grenade;
		refs["boom"] = Boom;
		refs["whiteSmoke"] = WhiteSmoke;
		refs["fireEffect"] = FireEffect;
		refs["playerHpDownUI"] = HpDown;
		refs["prefab_grenade_emitter"] = refs["prefab_grenade_emitter_Real"] = GrenadeEmitter;
		LinkAll(refs);
		// No refs key carries speedUpEffect, so it is set directly.
		root.GetComponent<PlayerTankObjControl>().speedUpEffect = SpeedUpFlame;
	}

	/// <summary>
	/// HUD button on the camera at local z 1.2, tagged "skill", with a 2 by 2 trigger. Its
	/// NetworkView is added directly and not registered.
	/// </summary>
	static GameObject Button(GameObject cam, string name, float x, float y)
	{
		GameObject b = Part(name, cam, x, y, 1.2f).gameObject;
		b.tag = "skill";
		Box(b, 2, 2, 0.2f, 0, true);
		b.AddComponent<NetworkView>();
		return b;
	}

	/// <summary>
	/// Builds the AI tank's upper part, fire point at fireZ, both body, turret and gun renderer
	/// sets, and a health bar. It puts them in refs and returns the bar object for the caller to
	/// add the matching health component.
	/// </summary>
	static GameObject AIParts(GameObject root, Dictionary<string, object> refs, float fireZ)
	{
		GameObject up = Obj("TankUp", root, 0, 1.5f, 0);
		GameObject point = Obj("TurretPoint", up, 0, 0.5f, 0);
		GameObject fire = Obj("FirePoint", point, 0, 0, fireZ);
		fire.layer = FirePointLayer;
		foreach (string s in new[] { "", "_Real" })
		{
			refs["AITankBody01" + s] = Part("Body" + s, root, 0, 0.7f, 0);
			refs["AITankTurret01" + s] = Part("Turret" + s, up, 0, 0, 0);
			refs["AITankGun01" + s] = Part("Gun" + s, point, 0, 0, 1.5f);
		}
		GameObject size;
		GameObject blood = Bar(Obj("Blood Volume", root, 0, 5, 0), out size);
		refs["bloodSize"] = size;
		refs["tankup"] = up;
		refs["turretpoint"] = point;
		refs["firepoint"] = fire;
		refs["bullet"] = Bullet;
		refs["boom"] = Boom;
		refs["HpDownUI"] = HpDown;
		return blood;
	}

	static void BuildAI(GameObject root, bool big)
	{
		Dictionary<string, object> refs = new Dictionary<string, object>();
		// The NetworkView observes AISerializeNetworking, and both are registered for LinkAll.
		Add<NetworkView>(root).observed = Add<AISerializeNetworking>(root);
		Body(root, true);
		// The big tank's radar reaches 30 and the normal tank's 18; Radar also retags the root
		// "Radar".
		SphereCollider radar = Radar(root, big ? 30 : 18);
		Add<ChangeMaterial>(root);
		GameObject blood = AIParts(root, refs, 3);
		GameObject col = Obj(big ? "BigAITankCollider" : "AITankCollider", root, 0, 0, 0);
		col.tag = big ? "BigAITank" : "AITank";
		Box(col, big ? 4 : 3, 2.5f, big ? 5 : 4, 1.25f, false);
		refs["bloodVolume"] = blood;
		if (big)
		{
			AIBigTankProperty p = Add<AIBigTankProperty>(root);
			p.team = "B";
			p.AIName = "BigAITank";
			p.radar = radar;
			GameObject outer = Obj("CheckOut", root, 0, 0, 0);
			// Only the big tank gets the outer CheckOut radar of radius 37, which is also handed
			// to its property component.
			p.checkOutRadar = Radar(outer, 37);
			Add<CheckEnemyOut>(outer);
			Net<AIBigTankCollider>(col);
			// The BloodVolumeWithBigAI component is both registered and put in refs, so fields
			// typed for it are filled directly.
			refs["bloodVolumeWithBigAI"] = Add<BloodVolumeWithBigAI>(blood);
			exSpriteFont name = Font(blood, "AIName", 0, 0.6f, 0, "");
			name.enabled = false;
			refs["AIName"] = name;
			refs["AIbigTankProperty"] = refs["AIbigTankproperty"] = p;
		}
		else
		{
			refs["AItankproperty"] = refs["AItankProperty"] = Add<AITankProperty>(root);
			Add<ChangeLayer>(root);
			Net<AITankCollider>(col);
			Add<BloodVolume>(blood);
			refs["AItankCollider"] = col;
		}
		// Whenever BuildAI runs, this LinkAll links and clears every component pending in made,
		// including any its caller registered earlier.
		LinkAll(refs);
	}

	static void BuildBullet(GameObject go)
	{
		go.tag = "bullet";
		// The returned box's centre is moved to z -2.5, so the 5-long trigger spans from the
		// origin back to z -5.
		Box(go, 0.6f, 0.6f, 5, 0, true).center = new Vector3(0, 0, -2.5f);
		Body(go, true);
		go.AddComponent<MeshFilter>();
		// Bullets keep a disabled renderer and a kinematic body.
		go.AddComponent<MeshRenderer>().enabled = false;
		go.AddComponent<BulletProperty>().boom = Boom;
	}

	static void BuildGrenade(GameObject go)
	{
		go.tag = "grenade";
		Box(go, 1, 1, 1, 0, true);
		// Unlike the bullet, the grenade's body is not kinematic.
		Body(go, false);
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<GrenadeProperty>().boom = Boom;
	}

	/// <summary>
	/// Plain visual object: MeshFilter, MeshRenderer and one behaviour of type T.
	/// </summary>
	static void Effect<T>(GameObject go) where T : Component
	{
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<T>();
	}

	static void BuildHpDown(GameObject go)
	{
		go.AddComponent<MeshRenderer>();
		go.AddComponent<exSpriteFont>();
		go.AddComponent<PlayerHpDownUI>();
	}

	static void BuildBox<T>(GameObject go) where T : Component
	{
		// Through Effect this adds a MeshFilter, a MeshRenderer and a NetworkView.
		Effect<NetworkView>(go);
		Box(go, 3, 3, 3, 1.5f, true);
		go.tag = "Radar";
		go.AddComponent<T>();
	}

	static void BuildFlame(GameObject go)
	{
		SpeedUpEffect f = go.AddComponent<SpeedUpEffect>();
		Transform[] t = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Left flames sit at x -0.8 and right at 0.8; even indices are the up pair at y 0.3
			// and odd the down pair at -0.3.
			t[i] = Part(new[] { "up_L", "down_L", "up_R", "down_R" }[i], go, i < 2 ? -0.8f : 0.8f, i % 2 == 0 ? 0.3f : -0.3f, 0).transform;
			t[i].localScale = new Vector3(0.3f, 0.3f, 0.12f);
		}
		f.up_L = t[0];
		f.down_L = t[1];
		f.up_R = t[2];
		f.down_R = t[3];
	}

	static void BuildEmitter(GameObject go)
	{
		ControlGrenadePointRotation c = go.AddComponent<ControlGrenadePointRotation>();
		// Each emitter point sits one unit forward of its side part, at x -1 or 1.
		c.leftPoint = Obj("grenade_left_Point", Part("grenade_left", go, -1, 0, 0).gameObject, 0, 0, 1).transform;
		c.rightPoint = Obj("grenade_right_Point", Part("grenade_right", go, 1, 0, 0).gameObject, 0, 0, 1).transform;
	}
}
