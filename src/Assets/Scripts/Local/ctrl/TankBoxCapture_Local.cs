/*
 * Runs a tower's capture logic on the server and mirrors its look on every peer through RPCs.
 * Trigger enter and exit events keep playerTeams, which holds one entry per player or big AI tank
 * inside. CheckArr reduces that list to whoTeamEnter, or to no team when teams are mixed. On each
 * tick while one team holds the zone, energy moves toward -10 for A or +10 for B, and the server
 * broadcasts bar updates, neutralization and capture. The hasCaptured and notCapture flags then
 * set the spawn points' tank counts once per change.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TankBoxCapture_Local : MonoBehaviour
{
	// 指定对应的能量光柱
	public EnergyVolume energyVolume;
	// 用来指定占领或是被占领时，战况播报的对象
	public GlobalBloodUI globalBloodUI;
	// 两边的一个发光小圆片
	public Renderer glowLight_blue, glowLight_red;
	// 上下两个部分的着色器
	public Renderer towerUpMaterial;
	public Renderer towerDownMaterial_1, towerDownMaterial_2;
	// 该旗帜上的能量值
	public float energy = 0;
	// 是不是玩家进去了
	public bool playerIsEnter;
	// 决定要不要给塔楼重新命名
	public bool notCapture, hasCaptured = true;
	// 是不是第一次占领塔楼
	public bool energyIsMax = true;
	// 谁进来了
	public string whoTeamEnter = string.Empty, whoTeamCapture = string.Empty;
	// 进去的队伍
	public ArrayList playerTeams = new ArrayList();
	
	/// <summary>
	/// Time of the last energy tick, so energy moves at most once per 0.1 seconds however fast
	/// frames run.
	/// </summary>
	private float time;
	/// <summary>
	/// Only the server runs Update, so energy and capture state advance in one place and reach
	/// peers by RPC.
	/// </summary>
	void Start () 
	{
		// 判断是否允许运行Update方法
		if(!Network.isServer)
			enabled = false;
    }
	void Update () 
	{
		// 非0时意味着有只坦克或者人在这里面
		// 如果要修改速率之类的，找这个if即可
		if(playerIsEnter)
		{
			// 如果进入的是A队玩家
			if(whoTeamEnter == "A")
			{
				// At 0.1 per tick, going from 0 to -10 takes at least ten seconds.
				if( Time.time - time > 0.1f)
				{
					time = Time.time;
					energy -= 0.1f;
					// 这个为重置数据
					if(energy >= 0 && energy <= 0.2f)
					{
						// Energy near zero while coming down from B's side. If a team held the
						// tower, ownership is cleared and both flags are raised so the spawn
						// counts drop back. The capture broadcast is rearmed and neutralization is
						// announced.
						if(whoTeamCapture != string.Empty)
						{
							whoTeamCapture = string.Empty;
							hasCaptured = true;
							notCapture = true;
							energyIsMax = true;
							networkView.RPC("TowerNeutralization", RPCMode.All, gameObject.name);
						}
						networkView.RPC("DontShowATeamEnergy", RPCMode.All);
					}
					else if(energy < 0 && !energyVolume.teamA_Texture.enabled == true)
						networkView.RPC("ShowATeamEnergy", RPCMode.All);

					// 若数值达到最小
					else if(energy <= -10)
					{
						// The branch above catches any negative energy while the A bar is hidden,
						// so this clamp runs only once that bar is shown. After that, each tick
						// holds energy at -10 and sets A as owner.
						energy = -10;
						whoTeamCapture = "A";
						// Lets the capture broadcast run once per capture; neutralization sets the
						// flag back to true.
						if(energyIsMax)
						{
							energyIsMax = false;
							// 播报战况
							networkView.RPC("TowerCapture",RPCMode.All, gameObject.name, "A");
						}
					}
					// 更新能量
					networkView.RPC("UpdateATeamEnergy", RPCMode.All, energy);
					// Both RPCs get the same signed value and the A handler negates it, so at -7
					// A's bar receives 7 and B's bar receives -7.
					networkView.RPC("UpdateBTeamEnergy", RPCMode.All, energy);
				}
			}
			// 如果B队玩家
			else if(whoTeamEnter == "B")
			{
				if( Time.time - time > 0.1f)
				{
					time = Time.time;
					energy += 0.1f;
					// Mirror of A's case: B pushing energy up from A's side passes this window
					// near zero and neutralizes a tower A held.
					if(energy <= 0 && energy >= -0.2f)
					{
						if(whoTeamCapture != string.Empty)
						{
							whoTeamCapture = string.Empty;
							hasCaptured = true;
							notCapture = true;
							energyIsMax = true;
							networkView.RPC("TowerNeutralization",RPCMode.All, gameObject.name);
						}
						networkView.RPC("DontShowBTeamEnergy", RPCMode.All);
					}

					// 若达到大于0的值
					else if(energy > 0 && !energyVolume.teamB_Texture.enabled == true)
						networkView.RPC("ShowBTeamEnergy", RPCMode.All);
					else if(energy >= 10)
					{
						energy = 10;
						whoTeamCapture = "B";

						if(energyIsMax)
						{
							energyIsMax = false;
							networkView.RPC("TowerCapture",RPCMode.All,gameObject.name,"B");
						}
					}
					// 更新能量
					networkView.RPC("UpdateATeamEnergy", RPCMode.All, energy);
					networkView.RPC("UpdateBTeamEnergy", RPCMode.All, energy);
				}
			}
		}


		// 这是占领的时候
		if (hasCaptured)
		{
			// hasCaptured starts true but whoTeamCapture starts empty, so nothing happens until a
			// capture. The flag clears after one write, and any other object name changes nothing.
			if (whoTeamCapture == "A")
			{
				if (gameObject.name == "Tower a")
				{
					// Tower a feeds the capturing team's first box and Tower b its second, at one
					// above the level value. For example, lvNum 7 gives Level() 1, so A's box gets
					// 2.
					StaticSceneObj.GetATankBox1().GetComponent<Start_point_Local>().tanknumber = Level() + 1;
					hasCaptured = false;
				}
				else if (gameObject.name == "Tower b")
				{
					StaticSceneObj.GetATankBox2().GetComponent<Start_point_Local>().tanknumber = Level() + 1;
					hasCaptured = false;
				}
			}
			else if (whoTeamCapture == "B")
			{
				if (gameObject.name == "Tower a")
				{
					StaticSceneObj.GetBTankBox1().GetComponent<Start_point_Local>().tanknumber = AILevel() + 1;
					hasCaptured = false;
				}
				else if (gameObject.name == "Tower b")
				{
					StaticSceneObj.GetBTankBox2().GetComponent<Start_point_Local>().tanknumber = AILevel() + 1;
					hasCaptured = false;
				}
			}
		}

		// 这是被摧毁的时候
		if(notCapture)
		{
			if(gameObject.name == "Tower a")
			{
				// Neutralization restores both teams' boxes for this tower to the base counts.
				StaticSceneObj.GetATankBox1().GetComponent<Start_point_Local>().tanknumber = Level();
				StaticSceneObj.GetBTankBox1().GetComponent<Start_point_Local>().tanknumber = AILevel();
				notCapture = false;
			}
			else if(gameObject.name == "Tower b")
			{
				StaticSceneObj.GetATankBox2().GetComponent<Start_point_Local>().tanknumber = Level();
				StaticSceneObj.GetBTankBox2().GetComponent<Start_point_Local>().tanknumber = AILevel();
				notCapture = false;
			}
		}
	}
	
	// Method
	
	void OnTriggerEnter(Collider other)
	{
		// Only players and big AI tanks count, and each entry adds one team tag, so two A tanks
		// give [A, A].
		if (Network.isServer)
			if (other.tag == "Player")
			{
				if (other.transform.root.GetComponent<PlayerProperty>().playerteam == "A")
				{
					playerTeams.Add("A");
					whoTeamEnter = "A";
					playerIsEnter = true;
					CheckArr();
				}
				else if (other.transform.root.GetComponent<PlayerProperty>().playerteam == "B")
				{
					playerTeams.Add("B");
					whoTeamEnter = "B";
					playerIsEnter = true;
					CheckArr();
				}
			}
			else if (other.tag == "BigAITank")
				if (other.transform.root.GetComponent<AIBigTankProperty>().team == "A")
				{
					playerTeams.Add("A");
					whoTeamEnter = "A";
					playerIsEnter = true;
					CheckArr();
				}
				else if (other.transform.root.GetComponent<AIBigTankProperty>().team == "B")
				{
					playerTeams.Add("B");
					whoTeamEnter = "B";
					playerIsEnter = true;
					CheckArr();
				}
	}

	void OnTriggerExit(Collider other)
	{
		if (Network.isServer)
			if (other.tag == "Player")
			{
				if (other.transform.root.GetComponent<PlayerProperty>().playerteam == "A")
				{
					// Exit removes one matching entry and clears playerIsEnter; CheckArr sets it
					// again if occupants without rivals remain.
					RemoveArr("A");
					playerIsEnter = false;
					CheckArr();
				}
				else if(other.transform.root.GetComponent<PlayerProperty>().playerteam == "B")
				{
					RemoveArr("B");
					playerIsEnter = false;
					CheckArr();
				}
			}
			else if (other.tag == "BigAITank")
				if (other.transform.root.GetComponent<AIBigTankProperty>().team == "A")
				{
					RemoveArr("A");
					playerIsEnter = false;
					CheckArr();
				}
				else if (other.transform.root.GetComponent<AIBigTankProperty>().team == "B")
				{
					RemoveArr("B");
					playerIsEnter = false;
					CheckArr();
				}
	}

	// 移除InEnter
	public void RemoveArr(string str)
	{
		// Removes only the first match, so each exit cancels exactly one earlier entry; with no
		// match the list is unchanged.
		for(int i = 0; i < playerTeams.Count; ++ i)
			if((string)playerTeams[i] == str)
			{
				playerTeams.RemoveAt(i);
				break;
			}
	}

	// 检查ArrayList的内容
	public void CheckArr()
	{
		// 如果arr为零，则说明上面没人，playerTeam也就不用检测了
		if (playerTeams.Count == 0)
		{
			whoTeamEnter = string.Empty;
			// 不显示光柱
			networkView.RPC("DontShowGlowLight", RPCMode.All);
		}
		
		
		// 如果arr上只有一人
		else if (playerTeams.Count == 1)
		{
			// A lone entry decides the team; for example, [A, B] losing A leaves [B] and B
			// resumes.
			whoTeamEnter = (string)playerTeams[0];
			playerIsEnter = true;

			// 显示进来队伍的光柱
			networkView.RPC("ShowGlowLight", RPCMode.All, playerTeams[0]);
		}
		// 如果arr上的人大于1人的话
		else if (playerTeams.Count != 1)
		{
			// 表示arr里面所有人的team都是相同的
			bool isFirstTeam = true;
			// 纪录进入攻占范围的Team值
			string savedTeam = string.Empty;
			// The first entry becomes savedTeam, and each later entry is compared with it.
			string testingTeam = string.Empty;
			
			for (int i = 0; i < playerTeams.Count; ++ i)
			{
				// 表示循环到数组的第一个值
				if (isFirstTeam)
				{
					if ((string)playerTeams[i] == "A")
					{
						savedTeam = "A";
						isFirstTeam = false;
					}
					else if ((string)playerTeams[i] == "B")
					{
						savedTeam = "B";
						isFirstTeam = false;
					}
				}
				// 剩下的
				else
				{
					if((string)playerTeams[i] == "A")
						testingTeam = "A";
					else if ((string)playerTeams [i] == "B")
						testingTeam = "B";
					
					// Any mismatch means the zone is contested: energy stops and the glow hides.
					// For example, [A, A, B] stops at the third entry.
					if (savedTeam != testingTeam)
					{
						whoTeamEnter = string.Empty;
						playerIsEnter = false;
						// 不显示光柱
						networkView.RPC("DontShowGlowLight", RPCMode.All);
						
						break;
					}
					else if (i == playerTeams.Count - 1)
					{
						// Reached at the last entry only if none differed, so the whole list is
						// one team.
						whoTeamEnter = (string)playerTeams[0];
						playerIsEnter = true;
						// 显示进来的光柱
						networkView.RPC("ShowGlowLight", RPCMode.All, playerTeams[0]);
					}
				}
			}
		}
	}

	public virtual void SetGlobalBloodUI() { globalBloodUI = Camera.main.GetComponentInChildren<GlobalBloodUI>(); }

	// 当前场景适用于玩家的怪物等级
	public virtual int Level()
	{
		// Below 25, the level cycles by lvNum mod 3: 7 gives 1, 8 gives 2, 9 gives 3. From 25 up
		// it is 3.
		return LocalSceneLevel_Information.lvNum >= 25 ? 3 :
			LocalSceneLevel_Information.lvNum % 3 == 1 ? 1:
			LocalSceneLevel_Information.lvNum % 3 == 2 ? 2 :
			LocalSceneLevel_Information.lvNum % 3 == 0 ? 3 : 0;
	}

	// 当前场景适应于AI玩家的怪物等级
	public virtual int AILevel()
	{
		// Same cycle for AI below 25, but 25 gives 1, 26 gives 2, and 27 or more gives 0.
		return LocalSceneLevel_Information.lvNum == 25 ? 1 :
			LocalSceneLevel_Information.lvNum == 26 ? 2 :
			LocalSceneLevel_Information.lvNum >= 27 ? 0 :
			LocalSceneLevel_Information.lvNum % 3 == 1 ? 1 :
			LocalSceneLevel_Information.lvNum % 3 == 2 ? 2 :
			LocalSceneLevel_Information.lvNum % 3 == 0 ? 3 : 0;
	}
	
	[RPC]
	public virtual void TowerCapture(string tower, string team)
	{
		// Reports the capture, fetches the UI if it is not yet set, updates it and repaints the
		// three tower renderers blue for A or red for B.
		BatterMessage.TowerbeCapture(tower, team);
		if (globalBloodUI == null)
			SetGlobalBloodUI();
		globalBloodUI.CaptureTower(tower, team);
		if (team == "A")
		{
			towerUpMaterial.material = StaticSceneObj.towerUpMaterial_Blue;
			towerDownMaterial_1.material = StaticSceneObj.towerDownMaterial_Blue;
			towerDownMaterial_2.material = StaticSceneObj.towerDownMaterial_Blue;
		}
		else if (team == "B")
		{
			towerUpMaterial.material = StaticSceneObj.towerUpMaterial_Red;
			towerDownMaterial_1.material = StaticSceneObj.towerDownMaterial_Red;
			towerDownMaterial_2.material = StaticSceneObj.towerDownMaterial_Red;
		}
	}
	
	[RPC]
	public virtual void TowerNeutralization(string tower)
	{
		BatterMessage.TowerIsNeutralization(tower);
		if (globalBloodUI == null)
			SetGlobalBloodUI();
		globalBloodUI.TowerNeutralization(tower);
		towerUpMaterial.material = StaticSceneObj.towerUpMaterial_Hui;
		towerDownMaterial_1.material = StaticSceneObj.towerDownMaterial_Hui;
		towerDownMaterial_2.material = StaticSceneObj.towerDownMaterial_Hui;
	}
	
	
	// 以下的方法表示能量柱光柱的眼神方法
	// A队方面
	[RPC]
	public virtual void UpdateATeamEnergy(float eng) { energyVolume.UpdateATeamEnergy(10f, -eng); }
	[RPC]
	public virtual void DontShowATeamEnergy() 
	{
		// Hiding moves the bar to queue 3001 and showing moves it to 3002, so a shown bar renders
		// after objects in queue 3001.
		energyVolume.teamA_Texture.material.renderQueue = 3001;
		energyVolume.teamA_Texture.enabled = false; 
	}
	[RPC]
	public virtual void ShowATeamEnergy() 
	{
		energyVolume.teamA_Texture.material.renderQueue = 3002;
		energyVolume.teamA_Texture.enabled = true; 
	}
	// B队方面
	[RPC]
	public virtual void UpdateBTeamEnergy(float eng) { energyVolume.UpdateBTeamEnergy(10f, eng); }
	[RPC]
	public virtual void DontShowBTeamEnergy() 
	{
		energyVolume.teamB_Texture.material.renderQueue = 3001;
		energyVolume.teamB_Texture.enabled = false; 
	}
	[RPC]
	public virtual void ShowBTeamEnergy() 
	{
		energyVolume.teamB_Texture.material.renderQueue = 3002;
		energyVolume.teamB_Texture.enabled = true; 
	}
	
	// 以下的方法表示光柱的眼神方法
	[RPC]
	public virtual void ShowGlowLight(string teamName)
	{
		if(teamName == "A")
		{
			glowLight_blue.active = true;
			// 小光柱这个是运动的
			CancelInvoke("GlowLight_Blue_Offset");
			// CancelInvoke first keeps repeated calls from stacking several scroll loops.
			InvokeRepeating("GlowLight_Blue_Offset", 0.05f, 0.05f);
		}
		else if(teamName == "B")
		{
			glowLight_red.active = true;
			CancelInvoke("GlowLight_Red_Offset");
			InvokeRepeating("GlowLight_Red_Offset", 0.05f, 0.05f);
		}
	}
	[RPC]
	public virtual void DontShowGlowLight()
	{
		// 用来让最顶上那一小圈不可见
		glowLight_blue.active = false;
		glowLight_red.active = false;
		// Offsets live on sharedMaterial, so the reset affects every renderer using that material,
		// and each later showing starts from x = 0.
		Vector2 blueOffset = glowLight_blue.sharedMaterial.mainTextureOffset;
		blueOffset.x = 0;
		glowLight_blue.sharedMaterial.mainTextureOffset = blueOffset;
		Vector2 redOffset = glowLight_red.sharedMaterial.mainTextureOffset;
		redOffset.x = 0;
		glowLight_red.sharedMaterial.mainTextureOffset = redOffset;
		
		CancelInvoke("GlowLight_Blue_Offset");
		CancelInvoke("GlowLight_Red_Offset");
	}
	public virtual void GlowLight_Blue_Offset()
	{
		Vector2 offset = glowLight_blue.sharedMaterial.mainTextureOffset;
		// 0.001 every 0.05 seconds gives 0.02 per second, one full texture width in 50 seconds.
		offset.x += 0.001f;
		glowLight_blue.sharedMaterial.mainTextureOffset = offset;
	}
	public virtual void GlowLight_Red_Offset()
	{
		Vector2 offset = glowLight_red.sharedMaterial.mainTextureOffset;
		offset.x += 0.001f;
		glowLight_red.sharedMaterial.mainTextureOffset = offset;
	}
}
