/*
 * Sets up shared scene data when the battle scene starts. It picks textures, materials and tower
 * meshes for either the "Mini" or the "Real" value of Game_Information.gameType, finds the tank
 * boxes, bases and wait UI by hierarchy path, and copies the inspector path arrays into statics.
 * Other scripts, such as TankBoxCapture, read those statics through the getters and GetPathPoint,
 * so they are null until this component's Start has run. If several instances exist, the last
 * Start to run wins. A gameType other than the two handled strings leaves every material static
 * null and the meshes as they are in the scene.
 */
using UnityEngine;

[System.Serializable]
public class StaticSceneObj : MonoBehaviour
{
		/// <summary>
		/// Set in Start from the BatterScore component on the scene object named NetWork.
		/// </summary>
		[System.NonSerialized] public static BatterScore batterScore;

		/// <summary>
		/// Box and base references are filled in Start by hierarchy path. GameObject.Find returns
		/// null for a missing path, and the matching getter below then returns null.
		/// </summary>
		[System.NonSerialized] public static GameObject A_TankBox1;
		[System.NonSerialized] public static GameObject A_TankBox2;
		[System.NonSerialized] public static GameObject B_TankBox1;
		[System.NonSerialized] public static GameObject B_TankBox2;
		[System.NonSerialized]public static GameObject A_Base;
		[System.NonSerialized]public static GameObject B_Base;
		[System.NonSerialized]public static GameObject waitUI;

		//   坦克材质  No编号  颜色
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



		/// <summary>
		/// Tower materials, loaded in Start, with an _R suffix in Real mode. TankBoxCapture assigns
		/// the _Blue set when team A captures, the _Red set for team B and the _Hui set on
		/// neutralization.
		/// </summary>
		[System.NonSerialized]public static Material towerUpMaterial_Hui;
		[System.NonSerialized]public static Material towerUpMaterial_Red;
		[System.NonSerialized]public static Material towerUpMaterial_Blue;

		[System.NonSerialized]public static Material towerDownMaterial_Hui;
		[System.NonSerialized]public static Material towerDownMaterial_Red;
		[System.NonSerialized]public static Material towerDownMaterial_Blue;

		/// <summary>
		/// Assigned in the inspector. Start copies these array references into the s-prefixed
		/// statics, so the statics point at these same arrays, not copies.
		/// </summary>
		public Transform[] l_ApathPoint;
		public Transform[] l_BpathPoint;
		public Transform[] r_ApathPoint;
		public Transform[] r_BpathPoint;
		[System.NonSerialized]public static Transform[] sl_ApathPoint;
		[System.NonSerialized]public static Transform[] sl_BpathPoint;
		[System.NonSerialized]public static Transform[] sr_ApathPoint;
		[System.NonSerialized]public static Transform[] sr_BpathPoint;

		/// <summary>
		/// Start sets the mainTexture of these two materials to the Mini or Real texture, so every
		/// renderer using either material shows the chosen texture.
		/// </summary>
		public Material matMaterial_Blue;
		public Material matMaterial_Red;
		public Texture matTexture_Blue_Mini;
		public Texture matTexture_Red_Mini;
		public Texture matTexture_Blue_Real;
		public Texture matTexture_Red_Real;

		/// <summary>
		/// Six tower mesh slots. Start gives both towerUp slots one shared up mesh, and each
		/// towerDown_N pair the towerDownN mesh for the current mode.
		/// </summary>
		public MeshFilter towerUp01, towerUp02,
		towerDown_1_01, towerDown_1_02,
		towerDown_2_01, towerDown_2_02;
		/// <summary>
		/// Start sets all six of these to the _Hui materials, so every tower begins the match
		/// uncaptured.
		/// </summary>
		public Renderer towerUp01Renderer, towerUp02Renderer,
		towerDown_1_01Renderer, towerDown_1_02Renderer,
		towerDown_2_01Renderer, towerDown_2_02Renderer;

		//   小地图的建筑物模型
		public Mesh towerUp_Mini, towerDown01_Mini, towerDown02_Mini;
		//   实际地图的建筑物模型
		public Mesh towerUp_Real, towerDown01_Real, towerDown02_Real;

		/// <summary>
		/// Both the texture swap and the resource loads branch on the exact, case-sensitive strings
		/// "Mini" and "Real". Within each branch the materials are loaded before the renderers use
		/// them.
		/// </summary>
		public void  Start (){
			//   给小方块坦克箱和大实景坦克箱赋贴图  
			if (Game_Information.gameType == "Mini") {
				matMaterial_Blue.mainTexture = matTexture_Blue_Mini;
				matMaterial_Red.mainTexture = matTexture_Red_Mini;
			} else if (Game_Information.gameType == "Real") {
				matMaterial_Blue.mainTexture = matTexture_Blue_Real;
				matMaterial_Red.mainTexture = matTexture_Red_Real;
			}
			//   获取网络物体上的战斗分数组件
			batterScore = GameObject.Find ("NetWork").GetComponent<BatterScore> ();
			//   场景中唯一物体，都可以直接去引用   
			A_TankBox1 = GameObject.Find ("A_DefendWall/A_TankBox1");
			A_TankBox2 = GameObject.Find ("A_DefendWall/A_TankBox2");
			B_TankBox1 = GameObject.Find ("B_DefendWall/B_TankBox1");
			B_TankBox2 = GameObject.Find ("B_DefendWall/B_TankBox2");
			A_Base = GameObject.Find ("A_DefendWall/A_Base");
			B_Base = GameObject.Find ("B_DefendWall/B_Base");
			// GameObject.Find only returns active objects, so WaitUI and the defend-wall children
			// must be active when Start runs, or their statics stay null.
			waitUI = GameObject.Find ("WaitUI");

			//   给静态攻击点集合存赋值   
			sl_ApathPoint = l_ApathPoint;
			sl_BpathPoint = l_BpathPoint;
			sr_ApathPoint = r_ApathPoint;
			sr_BpathPoint = r_BpathPoint;

			//   设置坦克材质、空中模型、炮台模型的材质以及炮塔的模型
			if (Game_Information.gameType == "Mini") {
				//   坦克材质Mini
				playerTankMaterial_No1_Blue = (Material)Resources.Load ("Tank/Materials/TankNo1_blue", typeof(Material));
				// Resources.Load returns null when no asset exists at a path, which leaves that
				// field null. The Real branch loads the same names with an _R suffix.
				playerTankMaterial_No1_Red = (Material)Resources.Load ("Tank/Materials/TankNo1_red", typeof(Material));
				playerTankMaterial_No2_Blue = (Material)Resources.Load ("Tank/Materials/tankNo2_blue", typeof(Material));
				playerTankMaterial_No2_Red = (Material)Resources.Load ("Tank/Materials/tankNo2_red", typeof(Material));
				playerTankMaterial_No3_Blue = (Material)Resources.Load ("Tank/Materials/tankNo3_blue", typeof(Material));
				playerTankMaterial_No3_Red = (Material)Resources.Load ("Tank/Materials/tankNo3_red", typeof(Material));
				playerTankMaterial_No4_Blue = (Material)Resources.Load ("Tank/Materials/tankNo4_blue", typeof(Material));
				playerTankMaterial_No4_Red = (Material)Resources.Load ("Tank/Materials/tankNo4_red", typeof(Material));
				playerTankMaterial_No5_Blue = (Material)Resources.Load ("Tank/Materials/tankNo5_blue", typeof(Material));
				playerTankMaterial_No5_Red = (Material)Resources.Load ("Tank/Materials/tankNo5_red", typeof(Material));
				playerTankMaterial_No6_Blue = (Material)Resources.Load ("Tank/Materials/tankNo6_blue", typeof(Material));
				playerTankMaterial_No6_Red = (Material)Resources.Load ("Tank/Materials/tankNo6_red", typeof(Material));
				playerTankMaterial_No7_Blue = (Material)Resources.Load ("Tank/Materials/tankNo7_blue", typeof(Material));
				playerTankMaterial_No7_Red = (Material)Resources.Load ("Tank/Materials/tankNo7_red", typeof(Material));


//				**********空中模型材质MINI***************
				towerUpMaterial_Hui = (Material)Resources.Load ("Tower/shixiangtanke_hui", typeof(Material));
				towerUpMaterial_Blue = (Material)Resources.Load ("Tower/shixiangtanke_blue", typeof(Material));
				towerUpMaterial_Red = (Material)Resources.Load ("Tower/shixiangtanke_red", typeof(Material));
//				**********炮台材质MINI***************
				towerDownMaterial_Hui = (Material)Resources.Load ("Tower/qiangtai_hui", typeof(Material));
				towerDownMaterial_Blue = (Material)Resources.Load ("Tower/qiangtai_blue", typeof(Material));
				towerDownMaterial_Red = (Material)Resources.Load ("Tower/qiangtai_red", typeof(Material));

				// 设置建筑物的模型  Mini
				towerUp01.mesh = towerUp_Mini;
				// Both up towers share one mesh asset, as does each towerDown pair.
				towerUp02.mesh = towerUp_Mini;
				towerDown_1_01.mesh = towerDown01_Mini;
				towerDown_1_02.mesh = towerDown01_Mini;
				towerDown_2_01.mesh = towerDown02_Mini;
				towerDown_2_02.mesh = towerDown02_Mini;
				//                                      空中模型
				towerUp01Renderer.material = towerUpMaterial_Hui;
				towerUp02Renderer.material = towerUpMaterial_Hui;
				//                                      炮台模型
				towerDown_1_01Renderer.material = towerDownMaterial_Hui;
				towerDown_1_02Renderer.material = towerDownMaterial_Hui;
				towerDown_2_01Renderer.material = towerDownMaterial_Hui;
				towerDown_2_02Renderer.material = towerDownMaterial_Hui;
			}
			//该Real_Battle战场Prefab类型   
			else if (Game_Information.gameType == "Real") {
				//                                      坦克材质REAL
				playerTankMaterial_No1_Blue = (Material)Resources.Load ("Tank/Materials/TankNo1_blue_R", typeof(Material));
				playerTankMaterial_No1_Red = (Material)Resources.Load ("Tank/Materials/TankNo1_red_R", typeof(Material));
				playerTankMaterial_No2_Blue = (Material)Resources.Load ("Tank/Materials/tankNo2_blue_R", typeof(Material));
				playerTankMaterial_No2_Red = (Material)Resources.Load ("Tank/Materials/tankNo2_red_R", typeof(Material));
				playerTankMaterial_No3_Blue = (Material)Resources.Load ("Tank/Materials/tankNo3_blue_R", typeof(Material));
				playerTankMaterial_No3_Red = (Material)Resources.Load ("Tank/Materials/tankNo3_red_R", typeof(Material));
				playerTankMaterial_No4_Blue = (Material)Resources.Load ("Tank/Materials/tankNo4_blue_R", typeof(Material));
				playerTankMaterial_No4_Red = (Material)Resources.Load ("Tank/Materials/tankNo4_red_R", typeof(Material));
				playerTankMaterial_No5_Blue = (Material)Resources.Load ("Tank/Materials/tankNo5_blue_R", typeof(Material));
				playerTankMaterial_No5_Red = (Material)Resources.Load ("Tank/Materials/tankNo5_red_R", typeof(Material));
				playerTankMaterial_No6_Blue = (Material)Resources.Load ("Tank/Materials/tankNo6_blue_R", typeof(Material));
				playerTankMaterial_No6_Red = (Material)Resources.Load ("Tank/Materials/tankNo6_red_R", typeof(Material));
				playerTankMaterial_No7_Blue = (Material)Resources.Load ("Tank/Materials/tankNo7_blue_R", typeof(Material));
				playerTankMaterial_No7_Red = (Material)Resources.Load ("Tank/Materials/tankNo7_red_R", typeof(Material));


				towerUpMaterial_Hui = (Material)Resources.Load ("Tower/shixiangtanke_hui_R", typeof(Material));
				towerUpMaterial_Blue = (Material)Resources.Load ("Tower/shixiangtanke_blue_R", typeof(Material));
				towerUpMaterial_Red = (Material)Resources.Load ("Tower/shixiangtanke_red_R", typeof(Material));
//				**********炮台材质REAL***************
				towerDownMaterial_Hui = (Material)Resources.Load ("Tower/qiangtai_hui_R", typeof(Material));
				towerDownMaterial_Blue = (Material)Resources.Load ("Tower/qiangtai_blue_R", typeof(Material));
				towerDownMaterial_Red = (Material)Resources.Load ("Tower/qiangtai_red_R", typeof(Material));

				// 设置建筑物的模型  REAL
				towerUp01.mesh = towerUp_Real;
				towerUp02.mesh = towerUp_Real;
				towerDown_1_01.mesh = towerDown01_Real;
				towerDown_1_02.mesh = towerDown01_Real;
				towerDown_2_01.mesh = towerDown02_Real;
				towerDown_2_02.mesh = towerDown02_Real;
				//                                      空中模型
				towerUp01Renderer.material = towerUpMaterial_Hui;
				towerUp02Renderer.material = towerUpMaterial_Hui;
				//                                      炮台模型
				towerDown_1_01Renderer.material = towerDownMaterial_Hui;
				towerDown_1_02Renderer.material = towerDownMaterial_Hui;
				towerDown_2_01Renderer.material = towerDownMaterial_Hui;
				towerDown_2_02Renderer.material = towerDownMaterial_Hui;
			}
		}
		//   属性，只读属性   
		public static GameObject GetATankBox1 (){
				// Each getter returns the static as last set by Start: null before Start runs, or
				// if the path was not found.
				return A_TankBox1;
		}
		public static GameObject GetATankBox2 (){
				return A_TankBox2;
		}
		public static GameObject GetBTankBox1 (){
				return B_TankBox1;
		}
		public static GameObject GetBTankBox2 (){
				return B_TankBox2;
		}
		public static GameObject GetABase (){
				return A_Base;
		}
		public static GameObject GetBBase (){
				return B_Base;
		}
		public static GameObject GetWaitUI (){
				return waitUI;
		}

		//   通过传入的字符串坦克箱获取路径点    
		public static Transform[] GetPathPoint (System.String tankBox){
				if (tankBox == "A_TankBox1")
						return sl_ApathPoint;
				if (tankBox == "A_TankBox2")
						return sr_ApathPoint;
				if (tankBox == "B_TankBox1")
						return sl_BpathPoint;
				if (tankBox == "B_TankBox2")
						return sr_BpathPoint;
				return null;
		}
}
