/*
 * Builds the big AI tank and car prefabs on first use, and Engine.Prefab returns the cached one
 * after that. The tank root holds one radar and the CheckOut child a second with argument 37
 * instead of 30; a boxed hull child carries the networked collider script. The name font and
 * property are stored in refs, and LinkAll connects them to their users.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
	public static GameObject NewYorkBigAITank { get { return Engine.Prefab("NewYorkBigAITank", BuildNewYorkBigAI); } }
	public static GameObject Car { get { return Engine.Prefab("Car", BuildCar); } }

	static void BuildNewYorkBigAI(GameObject root)
	{
		Dictionary<string, object> refs = new Dictionary<string, object>();
		Body(root, true);
		SphereCollider radar = Radar(root, 30);
		root.tag = "BigAITankRadar";
		AIBigTankProperty_RealTank p = Add<AIBigTankProperty_RealTank>(root);
		p.team = "B";
		p.AIName = "NewYorkBigAITank";
		p.radar = radar;
		Add<ChangeMaterial>(root);
		GameObject blood = AIParts(root, refs, 3.5f);
		GameObject hull = Obj("BigAITankCollider", root, 0, 0, 0);
		hull.tag = "BigAITankReal";
		Box(hull, 4, 2.5f, 5, 1.25f, false);
		Body(hull, true);
		Net<AIBigTankCollider_RealTank>(hull);
		GameObject outer = Obj("CheckOut", root, 0, 0, 0);
		p.checkOutRadar = Radar(outer, 37);
		outer.tag = "BigAITankRadar";
		Body(outer, true);
		Add<CheckEnemyOut_RealTank>(outer);
		Add<BloodVolumeWithBigAI_RealTank>(blood);
		exSpriteFont name = Font(blood, "AIName", 0, 0.6f, 0, "");
		name.enabled = false;
		refs["AIName"] = name;
		// One property object is stored under three key spellings so that each of them resolves.
		refs["AIbigTankproperty"] = refs["AIbigTankProperty"] = refs["AIbigTankProperty_RealTank"] = p;
		refs["bloodVolumeWithBigAI"] = blood;
		LinkAll(refs);
	}

	static void BuildCar(GameObject root)
	{
		Body(root, true);
		CarAI car = root.AddComponent<CarAI>();
		car.carCollider = Box(root, 2.5f, 2, 5, 1, true);
		car.skillBox = SkillBox;
		car.hpBox = HPBox;
		car.carRenderer = new[] { Part("CarBody", root, 0, 0.8f, 0), Part("CarTop", root, 0, 1.6f, -0.5f), Part("Wheels", root, 0, 0.3f, 0) };
		// The car's body parts start with their renderers hidden.
		foreach (Renderer r in car.carRenderer)
			r.enabled = false;
	}
}
