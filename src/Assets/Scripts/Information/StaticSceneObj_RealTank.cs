using UnityEngine;

[System.Serializable]
public class StaticSceneObj_RealTank : MonoBehaviour
{
		[System.NonSerialized] public static BatterScore batterScore;

		[System.NonSerialized]public static Material playerTankMaterial_No1_Blue;
		[System.NonSerialized]public static Material playerTankMaterial_No1_Red;
		[System.NonSerialized]public static Material playerTankMaterial_No2_Blue;
		[System.NonSerialized]public static Material playerTankMaterial_No2_Red;
		[System.NonSerialized]public static Material playerTankMaterial_No3_Blue;
		[System.NonSerialized]public static Material playerTankMaterial_No3_Red;
		[System.NonSerialized]public static Material playerTankMaterial_No4_Blue;
		[System.NonSerialized]public static Material playerTankMaterial_No4_Red;
		[System.NonSerialized]public static Material playerTankMaterial_No5_Blue;
		[System.NonSerialized]public static Material playerTankMaterial_No5_Red;
		[System.NonSerialized]public static Material playerTankMaterial_No6_Blue;
		[System.NonSerialized]public static Material playerTankMaterial_No6_Red;
		[System.NonSerialized]public static Material playerTankMaterial_No7_Blue;
		[System.NonSerialized]public static Material playerTankMaterial_No7_Red;

		public Transform playerBornPoint;
		public Transform[] pathPoint;
		public Transform[] carPathPoint;
		[System.NonSerialized]public static Transform staticPlayerBornPoint;
		[System.NonSerialized]public static Transform[] staticPathPoint;
		[System.NonSerialized]public static Transform[] staticCarPathPoint;
		//   the big AI tanks born in the stage: each one asks for its first path point once
		[System.NonSerialized]public static int staticEnemyNum;

		public void  Awake (){
			// Needs a scene object named "NetWork" with a BatterScore, or this throws.
			batterScore = GameObject.Find ("NetWork").GetComponent<BatterScore> ();
			staticPlayerBornPoint = playerBornPoint;
			staticPathPoint = pathPoint;
			// These statics are read by CarAI.Start and the AI path code, so this Awake must run
			// first.
			staticCarPathPoint = carPathPoint;
			// Reset per scene load, because statics survive level changes.
			staticEnemyNum = 0;

			// "Real" games load the "_R" variants, e.g. "Tank/Materials/tankNo2_red_R".
			// Resources.Load returns null if a name does not match an asset.
			string suffix = Game_Information.gameType == "Real" ? "_R" : "";
			playerTankMaterial_No1_Blue = (Material)Resources.Load ("Tank/Materials/TankNo1_blue" + suffix, typeof(Material));
			playerTankMaterial_No1_Red = (Material)Resources.Load ("Tank/Materials/TankNo1_red" + suffix, typeof(Material));
			playerTankMaterial_No2_Blue = (Material)Resources.Load ("Tank/Materials/tankNo2_blue" + suffix, typeof(Material));
			playerTankMaterial_No2_Red = (Material)Resources.Load ("Tank/Materials/tankNo2_red" + suffix, typeof(Material));
			playerTankMaterial_No3_Blue = (Material)Resources.Load ("Tank/Materials/tankNo3_blue" + suffix, typeof(Material));
			playerTankMaterial_No3_Red = (Material)Resources.Load ("Tank/Materials/tankNo3_red" + suffix, typeof(Material));
			playerTankMaterial_No4_Blue = (Material)Resources.Load ("Tank/Materials/tankNo4_blue" + suffix, typeof(Material));
			playerTankMaterial_No4_Red = (Material)Resources.Load ("Tank/Materials/tankNo4_red" + suffix, typeof(Material));
			playerTankMaterial_No5_Blue = (Material)Resources.Load ("Tank/Materials/tankNo5_blue" + suffix, typeof(Material));
			playerTankMaterial_No5_Red = (Material)Resources.Load ("Tank/Materials/tankNo5_red" + suffix, typeof(Material));
			playerTankMaterial_No6_Blue = (Material)Resources.Load ("Tank/Materials/tankNo6_blue" + suffix, typeof(Material));
			playerTankMaterial_No6_Red = (Material)Resources.Load ("Tank/Materials/tankNo6_red" + suffix, typeof(Material));
			playerTankMaterial_No7_Blue = (Material)Resources.Load ("Tank/Materials/tankNo7_blue" + suffix, typeof(Material));
			playerTankMaterial_No7_Red = (Material)Resources.Load ("Tank/Materials/tankNo7_red" + suffix, typeof(Material));
		}

		//   the first path point of an AI tank is the one nearest to its born point
		public static Transform SetFristPathPoint (string bornPointName){
				// Counted on every call, including the fallback.
				staticEnemyNum++;
				GameObject bornPoint = GameObject.Find (bornPointName);
				if (bornPoint == null)
						return RandomPoint (staticPathPoint, null);
				Transform first = null;
				foreach (Transform point in staticPathPoint)
						if (first == null || Vector3.Distance (point.position, bornPoint.transform.position) < Vector3.Distance (first.position, bornPoint.transform.position))
								first = point;
				return first;
		}

		//   on reaching a path point, the next one is any other point at random
		public static Transform RandomPath (string pathPointName){
				return RandomPoint (staticPathPoint, pathPointName);
		}

		public static Transform RandomCarPath (string carPathPointName){
				return RandomPoint (staticCarPathPoint, carPathPointName);
		}

		static Transform RandomPoint (Transform[] points, string oldPointName){
				// Two passes: count the eligible points, then return the pick-th one, so each is
				// equally likely. With 4 points and the old one excluded, pick is 0 to 2.
				int count = 0;
				foreach (Transform point in points)
						if (point.name != oldPointName)
								count++;
				if (count == 0)
						return null;
				int pick = Random.Range (0, count);
				foreach (Transform point in points)
						if (point.name != oldPointName && pick-- == 0)
								return point;
				return null;
		}
}
