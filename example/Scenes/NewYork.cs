/*
 * Builds the RealTank_Modern scene: ground, four wall-tagged buildings, a 3×3 grid of street path
 * points, three big AI tanks and an eight-point car loop. It also places a car spawner and a
 * player spawn turned 180° to face -z. A StaticSceneObj_RealTank holds the spawn and both point
 * arrays.
 */
using System.Collections.Generic;
using UnityEngine;
using P = Prefabs;

public static partial class Scenes
{
	static readonly float[] streets = { -40, 0, 40 };

	static void RegisterNewYork()
	{
		Engine.RegisterScene("RealTank_Modern", BuildNewYork);
	}

	static void BuildNewYork()
	{
		Renderer ground = P.Part("Ground", null, 0, -0.5f, 0);
		ground.transform.localScale = new Vector3(140, 1, 140);
		P.Box(ground.gameObject, 1, 1, 1, 0, false);
		// Building1..4 stand at (-20,-20), (20,-20), (-20,20) and (20,20).
		for (int i = 0; i < 4; i++)
			Building("Building" + (i + 1), i % 2 == 0 ? -20 : 20, i < 2 ? -20 : 20);
		List<Transform> path = new List<Transform>();
		// z is the outer loop, so PathPoint1 to 3 lie at z -40 with x -40, 0 and 40.
		foreach (float z in streets)
			foreach (float x in streets)
				path.Add(Point("PathPoint" + (path.Count + 1), "PathPoint", x, z, 3));
		for (int i = 0; i < 3; i++)
			BigAI(i + 1, streets[i], 48);
		List<Transform> carPath = new List<Transform>();
		for (int i = 0; i < 8; i++)
			carPath.Add(Point("CarPathPoint" + (i + 1), "CarPathPoint", 52 * Ring(i), 52 * Ring(i + 6), 4));
		P.Obj("BornCar", null, -70, 0, -52).AddComponent<BornCar>().carPrefab = P.Car;
		GameObject born = P.Obj("PlayerBornPoint", null, 0, 0, -60);
		born.transform.eulerAngles = new Vector3(0, 180, 0);
		StaticSceneObj_RealTank s = new GameObject("StaticSceneObj_RealTank").AddComponent<StaticSceneObj_RealTank>();
		s.playerBornPoint = born.transform;
		s.pathPoint = path.ToArray();
		s.carPathPoint = carPath.ToArray();
	}

	static int Ring(int i)
	{
		return new[] { -1, 0, 1, 1, 1, 0, -1, -1 }[i % 8];
	}

	static void Building(string name, float x, float z)
	{
		GameObject b = P.Part(name, null, x, 0, z).gameObject;
		b.tag = "Wall";
		P.Box(b, 26, 12, 26, 6, true);
	}

	static Transform Point(string name, string tag, float x, float z, float size)
	{
		GameObject pt = P.Obj(name, null, x, 0, z);
		pt.tag = tag;
		pt.layer = P.RadarLayer;
		P.Box(pt, size, 4, size, 2, true);
		return pt.transform;
	}

	static void BigAI(int n, float x, float z)
	{
		P.Obj("AIBornPoint" + n, null, x, 0, z);
		GameObject tank = (GameObject)Object.Instantiate(P.NewYorkBigAITank, new Vector3(x, 0, z), Quaternion.Euler(0, 180, 0));
		tank.name = "NewYorkBigAITank" + n;
		AIBigTankProperty_RealTank p = tank.GetComponent<AIBigTankProperty_RealTank>();
		p.bornPointName = "AIBornPoint" + n;
		p.AIName = "Big AI " + n;
	}
}
