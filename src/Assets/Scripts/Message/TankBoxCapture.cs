/*
 * Runs one capture point on the server. Units of team A or B entering its trigger are listed, and
 * while a single team holds the point, Update moves a signed energy value toward -10 for A or +10
 * for B in 0.1 steps. Reaching the limit marks a capture and sets that team's matching box to tank
 * count 5; falling back near zero neutralizes the point and sets both teams' boxes to 4. State
 * changes and energy values go to every peer as RPCs, whose handlers update the bars, glow and
 * tower materials. The object's name, "Tower a" or "Tower b", picks which boxes it drives.
 */
using UnityEngine;
using System.Collections;


//    坦克箱攻占记录脚本  
[System.Serializable]
public class TankBoxCapture : MonoBehaviour
{

//   坦克箱获取实例
		public EnergyVolume energyVolume;
		public GlobalBloodUI globalBloodUI;

		//   获取光亮的材质属性   
		public Renderer  glowLight_blue;
		//   光亮属性
		public Renderer glowLight_red;

		public Renderer towerUpMaterial;

		public Renderer towerDownMaterial_1;
		public Renderer towerDownMaterial_2;

//		*******************攻占能量域值*******************
		public float energy = 0;
		//   坦克箱的中途谁进入的参数   
		public string whoTeamEnter = string.Empty;
		//   坦克箱内攻占的球队情况记录
		public string whoTeamCapture = string.Empty;
		//   球队已经进入坦克箱
		public bool playerIsEnter = false;
		//    坦克箱解除占有过
		public bool notCapture = false;
		//   已经攻占过坦克箱的参数，如果开始为假   则不递增赋值对应队伍坦克刷新次数   
		public bool hasCaptured = true;
		
		//   能量条最大值给true   没有最大值给false    
		public bool energyIsMax = true;
		
		//   球队数组记录球队进入的个数  
		public ArrayList playerTeams = new ArrayList ();
	
  
		/// <summary>
		/// Only the server runs Update, and so the capture logic; clients only receive RPCs. Unity
		/// still delivers trigger messages to disabled scripts, which is why the trigger handlers
		/// check Network.isServer themselves.
		/// </summary>
		public void Start (){	
				if (!Network.isServer)
						enabled = false; 
		} 
		
		
		//   计算坦克箱攻占事件的和转换BOOL属性      
		float time = 0;
		/// <summary>
		/// Energy runs from -10 (A holds) through 0 (neutral) to +10 (B holds). It moves 0.1 per
		/// tick, and a tick needs more than 0.1 seconds since the last one stored in time, so a
		/// full swing from neutral takes at least ten seconds.
		/// </summary>
		public void Update (){
					//    这个是让BOOL属性类型赋值一次  可以在计算攻占完成后立马赋值为假
				if (playerIsEnter) {
						if (whoTeamEnter == "A") {		
								// Worked trace from neutral with A alone inside: the first tick
								// gives -0.1 and shows A's bar, and about a hundred ticks later
								// energy reaches -10, is clamped and marked captured. If B held
								// the point at 10, A's ticks first pass through the 0 to 0.2 band,
								// which neutralizes B's capture before energy turns negative.
								if (Time.time - time > 0.1f) {
										time = Time.time;
										//   dot下降0.1的攻占能量   
										energy -= 0.1f;
										//   设置能量上下限
										if (energy >= 0 && energy <= 0.2f) {
												//   如果被占领过将状态设置为中立,防止在中立点的时候停向还为A是，运动效果没有B往下降
												if (whoTeamCapture != string.Empty) {				//   已经攻占过     
														whoTeamCapture = string.Empty;			//   为控制炮塔坦克刷新次数做铺垫
														hasCaptured = true;						//   允许重新增加坦克的刷新次数  
														notCapture = true;						//   允许减少坦克刷新次数   
														energyIsMax = true;						//   点A是否处于最大值（为了播放完A方攻占声音做对方播放声音控制变量）
														//  中立消息交予其他人也处理  
														networkView.RPC ("TowerNeutralization", RPCMode.All, gameObject.name);
												}
												//   不进入坦克箱要隐藏跑动光源    
												networkView.RPC ("DontShowATeamEnergy", RPCMode.All);				
										} else if (energy < 0 && !energyVolume.teamA_Texture.enabled) {
												//   点为负的话，要显示A方光源    
												networkView.RPC ("ShowATeamEnergy", RPCMode.All);				
										} else if (energy <= -10) {		//   A方最大攻占能量
												// The branches exclude each other, so the clamp is
												// only reached once A's bar is already showing. The
												// 0.2 band is twice the step, so a value falling by
												// 0.1 lands in it at least once.
												energy = -10;	//   用能量界限防止大于对方最大攻占能量，并为对方攻占做铺垫   
												whoTeamCapture = "A";		//   计算完点攻占后其属于A球队，铺垫给B球队赋值也能知道谁攻占了   
												//   为控制坦克刷新次数做铺垫(blue)  
												if (energyIsMax) {				//   A方最大  还未攻占过     
														energyIsMax = false;					//   攻占过赋值为假  
														//   triggerPointBlueFlash
														networkView.RPC ("TowerCapture", RPCMode.All, gameObject.name, "A");
												}
										}
										networkView.RPC ("UpdateATeamEnergy", RPCMode.All, energy);		// 发送到所有设备上也让A方更 新能量条量     
										networkView.RPC ("UpdateBTeamEnergy", RPCMode.All, energy);		//  A方这边要更新实时更新的攻占能量    
										//   一旦中途离开就之前那个坦克箱不用赋值为假，而是在OnTriggerExit的方法里去赋值   
								}					
						} else if (whoTeamEnter == "B") {
								// Mirror of the A branch with the sign flipped: the neutral band
								// is -0.2 to 0 and capture happens at +10.
								if (Time.time - time > 0.1f) {
										time = Time.time;
										energy += 0.1f;
										if (energy <= 0 && energy >= -0.2f) {
												//   如果被占领过将状态设置为中立
												if (whoTeamCapture != string.Empty) {
														whoTeamCapture = string.Empty;
														hasCaptured = true;
														notCapture = true;
														energyIsMax = true;

														networkView.RPC ("TowerNeutralization", RPCMode.All, gameObject.name);
												}
												networkView.RPC ("DontShowBTeamEnergy", RPCMode.All);				
										} else if (energy > 0 && !energyVolume.teamB_Texture.enabled) {
													networkView.RPC ("ShowBTeamEnergy", RPCMode.All);				
										} else if (energy >= 10) {
												energy = 10;
												whoTeamCapture = "B";
												//   为控制坦克刷新次数做铺垫  
												if (energyIsMax) {
														energyIsMax = false;
														networkView.RPC ("TowerCapture", RPCMode.All, gameObject.name, "B");
												}
										}
										networkView.RPC ("UpdateATeamEnergy", RPCMode.All, energy);		// 发送到所有设备上也让A方更 新能量条量    
										networkView.RPC ("UpdateBTeamEnergy", RPCMode.All, energy);		//  A方这边要更新实时更新的攻占能量     
								}				
						}					
				}			
				// Runs every frame, whether or not anyone is inside. hasCaptured starts true and
				// neutralization sets it again, so this fires once per capture. The capturing
				// team's box on the same side gets tanknumber 5: TankBox1 for Tower a, TankBox2
				// for Tower b. Any other object name leaves hasCaptured true and changes nothing.
				if (hasCaptured && whoTeamCapture == "A") {
						
						if (gameObject.name == "Tower a") {
								StaticSceneObj.GetATankBox1 ().GetComponent<Start_point> ().tanknumber = 5;
								hasCaptured = false;
						} else if (gameObject.name == "Tower b") {
								StaticSceneObj.GetATankBox2 ().GetComponent<Start_point> ().tanknumber = 5;
								hasCaptured = false;
						}
				} else if (hasCaptured && whoTeamCapture == "B") {
						if (gameObject.name == "Tower a") {
								StaticSceneObj.GetBTankBox1 ().GetComponent<Start_point> ().tanknumber = 5;
								hasCaptured = false;
						} else if (gameObject.name == "Tower b") {
								StaticSceneObj.GetBTankBox2 ().GetComponent<Start_point> ().tanknumber = 5;
								hasCaptured = false;
						}
				}
				//   为后续球队移动进来判断球队敌对攻击属性点是否变化   
		//   初始状态下为中立  
				if (notCapture) {					
						// Neutralization sets notCapture while clearing whoTeamCapture, so in that
						// frame only this block runs, and both teams' boxes for this tower drop to
						// 4.
						if (gameObject.name == "Tower a") {
								//   交予Start_point脚本中的属性变量坦克刷新次数，设为4   
								StaticSceneObj.GetATankBox1 ().GetComponent<Start_point> ().tanknumber = 4;							
								StaticSceneObj.GetBTankBox1 ().GetComponent<Start_point> ().tanknumber = 4;	
								notCapture = false;
						} else if (gameObject.name == "Tower b") {
								StaticSceneObj.GetATankBox2 ().GetComponent<Start_point> ().tanknumber = 4;
								StaticSceneObj.GetBTankBox2 ().GetComponent<Start_point> ().tanknumber = 4;
								notCapture = false;
						}
				}
		}
		//   进入触发器就标记计算出坦克攻占活动需要的参数   
public void OnTriggerEnter (Collider other){
				// The tag picks where the team is read: PlayerProperty.playerteam for Player,
				// AIBigTankProperty.team for BigAITank. Other tags or team values are ignored.
				// whoTeamEnter is set first and CheckArr then overrides it if the point is
				// contested.
				if (Network.isServer) {
						if (other.tag == "Player") {
								if (other.transform.root.GetComponent<PlayerProperty> ().playerteam == "A") {
										playerTeams.Add ("A");
										whoTeamEnter = "A";
										playerIsEnter = true;						
										CheckArr ();	
								} else if (other.transform.root.GetComponent<PlayerProperty> ().playerteam == "B") {
										playerTeams.Add ("B");
										whoTeamEnter = "B";
										playerIsEnter = true;								
										CheckArr ();		
								}
						} else if (other.tag == "BigAITank") {
								if (other.transform.root.GetComponent<AIBigTankProperty> ().team == "A") {
										playerTeams.Add ("A");
										whoTeamEnter = "A";
										playerIsEnter = true;										
										CheckArr ();	
								} else if (other.transform.root.GetComponent<AIBigTankProperty> ().team == "B") {
										playerTeams.Add ("B");
										whoTeamEnter = "B";
										playerIsEnter = true;
										CheckArr ();
								}
						}
				}
		}
		//   当在攻占坦克箱的期间角色离开触发器范围时需要改变状态关闭开关变量值传 false进去   
		public void OnTriggerExit (Collider other){
				// Removes one entry of the leaving team and clears playerIsEnter. CheckArr sets it
				// true again if the remaining entries are all one team.
				if (Network.isServer) {
						if (other.tag == "Player") {
								if (other.transform.root.GetComponent<PlayerProperty> ().playerteam == "A") {
										RemoveArr ("A");
										playerIsEnter = false;
										CheckArr ();
								} else if (other.transform.root.GetComponent<PlayerProperty> ().playerteam == "B") {
										RemoveArr ("B");
										playerIsEnter = false;
										CheckArr ();	
								}
						} else if (other.tag == "BigAITank") {
								if (other.transform.root.GetComponent<AIBigTankProperty> ().team == "A") {
										RemoveArr ("A");
										playerIsEnter = false;
										CheckArr ();		
								} else if (other.transform.root.GetComponent<AIBigTankProperty> ().team == "B") {
										RemoveArr ("B");
										playerIsEnter = false;
										CheckArr ();	
								}
						}
				}
		}
		
		//   删除输入进队伍的参数  
		public void RemoveArr (System.String str){
				// Removes only the first matching entry, so with two A units inside, one exit
				// leaves a single "A". A team not in the list changes nothing.
				for (int i = 0; i < playerTeams.Count; i++) {
						if (object.Equals (playerTeams [i], str)) {
								playerTeams.RemoveAt (i);						
								break;
						}
				}
		}
		/// <summary>
		/// Recomputes who may charge the point. An empty list clears whoTeamEnter and hides the
		/// glow, one entry hands the point to that team, and several entries hand it to the first
		/// entry's team only if all match. For example ["B","B"] reaches the last index and shows
		/// B's glow, while ["A","A","B"] finds a mismatch at index 2, clears the point and hides
		/// the glow.
		/// </summary>
		public void CheckArr (){
				if (playerTeams.Count == 0) {
						//   没球队站在坦克箱空中目前的还是为默认球队    
						whoTeamEnter = string.Empty;
						//   关闭跑动光线的方法    
						networkView.RPC ("DontShowGlowLight", RPCMode.All); 
				} else if (playerTeams.Count == 1) {				
						whoTeamEnter = (System.String)playerTeams [0];
						playerIsEnter = true;										//   表明进入了   
						networkView.RPC ("ShowGlowLight", RPCMode.All, playerTeams [0]);
				} else if (playerTeams.Count > 1) {
						//   开关变量   
						//   攻占有进入的参数   
						bool isFirstTeam = true;
						System.String savedTeam = string.Empty;
						System.String testingTeam = string.Empty;
						//   判断坦克箱内是否有两队进入坦克箱区域，有的话坦克箱跑动光源不进行更换，直到跑出坦克箱了即下一帧进行   
						for (int i = 0; i < playerTeams.Count; i++) {
								if (isFirstTeam) {
										if (object.Equals (playerTeams [i], "A")) {
												savedTeam = "A";
												isFirstTeam = false;
										} else if (object.Equals (playerTeams [i], "B")) {
												savedTeam = "B";
												isFirstTeam = false;
										}
								} else {
										if (object.Equals (playerTeams [i], "A")) {
												testingTeam = "A";
										} else if (object.Equals (playerTeams [i], "B")) {
												testingTeam = "B";
										}
										// 解除上一个参数身上的队伍BOOL属性占领状态设置为假     
										if (savedTeam != testingTeam) {
												//   解决上一次标记的队伍采集点停止计算攻占活动  
												whoTeamEnter = string.Empty;
												playerIsEnter = false;					//   表明攻击点已经解除占有
												//   当有两方队员进入了之前队员的点之后要跳出之前的循环队伍的循环     
												//   关闭跑动光线的方法     
												networkView.RPC ("DontShowGlowLight", RPCMode.All); 
												// Breaking at the first mismatch skips the
												// last-index step, so the contested state stands.
												break;
										}
										//   这里是为下一次循环做的铺垫
										if (i == playerTeams.Count - 1) {
												whoTeamEnter = (System.String)playerTeams [0];
												playerIsEnter = true;											//   表明进入了  
												//   显示跑动光线的方法   
												networkView.RPC ("ShowGlowLight", RPCMode.All, playerTeams [0]);
										}
								}
						}
				}
		}
		//   获得进入坦克方格中时的GlobalBloodUI   
		public void SetGlobalBloodUI (){
				// Called lazily by the RPC handlers. It needs a main camera with a GlobalBloodUI
				// among its children.
				globalBloodUI = Camera.main.GetComponentInChildren<GlobalBloodUI> ();
		}
		//   获得关卡的级别
		public int Level (){
				// Below 25, levels cycle by lvNum%3: a remainder of 1 gives 1, 2 gives 2 and 0
				// gives 3, so 7 gives 1 and 9 gives 3. A negative remainder gives 0, and any level
				// of 25 or more gives 3.
				return LocalSceneLevel_Information.lvNum < 25 ? LocalSceneLevel_Information.lvNum % 3 != 1 ? LocalSceneLevel_Information.lvNum % 3 != 2 ? LocalSceneLevel_Information.lvNum % 3 != 0 ? 0 : 3 : 2 : 1 : 3;
		}
		/// <summary>
		/// 军事点被攻占时更新血量UI和塔的材质
		/// </summary>
		/// <param name="tower">攻占哪个军事点</param> 
		/// <param name="team">那个队伍攻占</param>
		[RPC]
		public void TowerCapture (System.String tower, System.String team){	
				// Runs on every peer, the server included, because Update sends it with
				// RPCMode.All. Team A gets the _Blue materials and team B the _Red; any other team
				// string only updates the message and blood UI.
				BatterMessage.TowerbeCapture (tower, team);		
				if (globalBloodUI == null)
						SetGlobalBloodUI ();
				globalBloodUI.CaptureTower (tower, team);				
				if (team == "A") {
						//   改变胜利点空中模型颜色
						towerUpMaterial.material = StaticSceneObj.towerUpMaterial_Blue;
						//   改变塔的颜色
						towerDownMaterial_1.material = StaticSceneObj.towerDownMaterial_Blue;
						towerDownMaterial_2.material = StaticSceneObj.towerDownMaterial_Blue;
				} else if (team == "B") {
						towerUpMaterial.material = StaticSceneObj.towerUpMaterial_Red;
						towerDownMaterial_1.material = StaticSceneObj.towerDownMaterial_Red;
						towerDownMaterial_2.material = StaticSceneObj.towerDownMaterial_Red;
				}
		}
		[RPC]
		public void TowerNeutralization (System.String tower){				
				BatterMessage.TowerIsNeutralization (tower);
				if (globalBloodUI == null)
						SetGlobalBloodUI ();
				//   设置空中血量就为中性的颜色   
				globalBloodUI.TowerNeutralization (tower);
				//   取消之前占领后的变色效果
				towerUpMaterial.material = StaticSceneObj.towerUpMaterial_Hui;
				towerDownMaterial_1.material = StaticSceneObj.towerDownMaterial_Hui;
				towerDownMaterial_2.material = StaticSceneObj.towerDownMaterial_Hui;
		}
		//   通过中间变量传递能量值来响应平和更新两个队伍的能量条     
		[RPC]
		public void UpdateATeamEnergy (float eng){
				// A leads with negative energy, so the value is negated here: at energy -4, A's
				// bar gets 4 while UpdateBTeamEnergy passes -4 for B.
				energyVolume.UpdateATeamEnergy (10, -eng);
		}
		//   关闭A队伍的区域   
		[RPC]
		public void DontShowATeamEnergy (){
				//  设置显示UI渲染的层级   
				energyVolume.teamA_Texture.material.renderQueue = 3001;
				energyVolume.teamA_Texture.enabled = false;
		}
		[RPC]
		public void ShowATeamEnergy (){
				// Render queues draw in ascending order, so a shown bar at 3002 draws after
				// materials at 3001. On the server, Update reads this enabled flag so
				// ShowATeamEnergy is sent only once per swing below zero.
				energyVolume.teamA_Texture.material.renderQueue = 3002;
				energyVolume.teamA_Texture.enabled = true;
		}
		[RPC]
		public void UpdateBTeamEnergy (float eng){
				energyVolume.UpdateBTeamEnergy (10, eng);		//  在这里反过来更新（加只有10，减只有0）	
		}
		[RPC]
		public void DontShowBTeamEnergy (){
				energyVolume.teamB_Texture.material.renderQueue = 3001;
				energyVolume.teamB_Texture.enabled = false;	
		}
		[RPC]
		public void ShowBTeamEnergy (){	
				energyVolume.teamB_Texture.material.renderQueue = 3002;
				energyVolume.teamB_Texture.enabled = true;
		}
		[RPC]
		public void ShowGlowLight (System.String teamName){
				// CancelInvoke comes first so that repeated calls from CheckArr do not stack a
				// second 0.05-second scroll.
				if (teamName == "A") {
						
						//   显示出材质的亮光球体   
						glowLight_blue.active = true;
						//  开启看到跑动光线的方法   
						CancelInvoke ("GlowLight_Blue_Offset");
						InvokeRepeating ("GlowLight_Blue_Offset", 0.05f, 0.05f);
				} else if (teamName == "B") {
						glowLight_red.active = true;
						//  开启看到跑动光线的方法   
						CancelInvoke ("GlowLight_Red_Offset");
						InvokeRepeating ("GlowLight_Red_Offset", 0.05f, 0.05f);
				}
		}
		//   没有人进入区域   
		[RPC]
		public void DontShowGlowLight (){
				
				glowLight_blue.active = false;
				glowLight_red.active = false;
				//   重置到最初状态---> 因为坦克箱的亮光球体，材质的X 偏移量之是固定的，定时器调用的方法在原来的基础上偏移量增加   
				Vector2 blueOffset = glowLight_blue.sharedMaterial.mainTextureOffset;
				blueOffset.x = 0;
				glowLight_blue.sharedMaterial.mainTextureOffset = blueOffset;
				Vector2 redOffset = glowLight_red.sharedMaterial.mainTextureOffset;
				redOffset.x = 0;
				glowLight_red.sharedMaterial.mainTextureOffset = redOffset;
				CancelInvoke ("GlowLight_Blue_Offset");
				CancelInvoke ("GlowLight_Red_Offset");
		}
		//   移动跑动光线的贴图偏移   
		public void GlowLight_Blue_Offset (){			
				// Adds 0.001 every 0.05 seconds, which is 0.02 per second, so one full texture
				// width takes 50 seconds. Because it edits sharedMaterial, every renderer using
				// that material scrolls too, until DontShowGlowLight resets x to 0.
				Vector2 offset = glowLight_blue.sharedMaterial.mainTextureOffset;
				offset.x += 0.001f;
				glowLight_blue.sharedMaterial.mainTextureOffset = offset;
		}
		public void GlowLight_Red_Offset (){
				Vector2 offset = glowLight_red.sharedMaterial.mainTextureOffset;
				offset.x += 0.001f;
				glowLight_red.sharedMaterial.mainTextureOffset = offset;
		}
}
