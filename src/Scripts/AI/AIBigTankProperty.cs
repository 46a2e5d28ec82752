/*
 * Drives a hostile AI tank, with its stats scaled by level and a spawn box chosen at random. On
 * the server, Update runs a MOVE/FIRE state machine. Trigger enter and exit keep a list of hostile
 * objects in range, and the head of that list is the current enemy, which is sent to other peers
 * through SetEnemy. In FIRE the tank aims, fires every 2 seconds and wanders around originPos with
 * FengSaoMoShi; when the line of fire is blocked it goes back to MOVE while ResetEnemy polls each
 * second to resume firing. Clients only aim the turret at the enemy sent to them and spawn mirror
 * bullets in RpcAIOpenFire.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class AIBigTankProperty : MonoBehaviour
{
	/// <summary>
	/// Hostile objects in range, in order of entry; index 0 is the current enemy. Destroyed entries
	/// read as null until CheckArr prunes them.
	/// </summary>
	public ArrayList tanks = new ArrayList();

	public string AIName;			//名称
	public string team;				//阵营
	public string boxname;			//出生点
	public int maxhp = 100;			//最大生命值
	public int hp = 100;			//生命值
	public int atk = 40;			//攻击力
	public int spd = 4;				//移动速度
	/// <summary>
	/// Compared against MOVE and FIRE; the default 0 equals MOVE, so a new tank starts by driving.
	/// </summary>
	public int STATE;				//状态
	public int MOVE = 0;			//状态宏定义：行走
	public int FIRE = 1;			//状态宏定义：开火
	public GameObject tankup;		//坦克的身体
	public GameObject turretpoint;
	public GameObject firepoint;
	public Transform move_target;
	public GameObject enemy;	//敌人
	public GameObject bullet;
	/// <summary>
	/// Time of the last shot, used for the 2-second cooldown in Fire.
	/// </summary>
	float time;
	float time2;
	/// <summary>
	/// Client-side flag: true while aiming, so the turret reset in Update runs only once after the
	/// enemy is cleared.
	/// </summary>
	public bool is_notEnemy = true;
	public bool @bool = true;
	public bool bool2 = true;
	public Transform[]  pathPoint;
	public string whoLastHit;		
	/// <summary>
	/// Anchor recorded when wandering starts; FengSaoMoShi keeps the tank within 10 units of it.
	/// </summary>
	public Vector3 originPos;
	public Vector3 randomPos;
	public SphereCollider radar;
	public SphereCollider checkOutRadar;
	
	public virtual void Awake()
	{
		// The integer Random.Range excludes its maximum, so this yields 0 or 1 and picks one of
		// two boxes; GetAITankPathPoint later loads that box's path.
		int boxIndex = UnityEngine.Random.Range(0, 2);
		if(boxIndex==0)
		boxname = "B_TankBox1";
		else if(boxIndex==1)
		boxname = "B_TankBox2";
		
		// Example: lvNum 8 gives AIBigTankLv 2, so maxhp 180, atk 56, spd 6, radar 39.5 and
		// checkOutRadar 46.5.
		if (LocalSceneLevel_Information.lvNum > 1)
		{
			maxhp += LocalSceneLevel_Information.lvNum * 10;
			atk += LocalSceneLevel_Information.lvNum * 2;
			spd += AIBigTankLv();
			radar.radius = 30 + (AIBigTankLv() - 1) * 9.5f;
			checkOutRadar.radius = 37 + (AIBigTankLv() - 1) * 9.5f;
		}

		// Set after scaling so the tank spawns at full health.
		hp = maxhp;
		// Keeps the body facing the path target every 0.5 s; Fire and ResetEnemy later cancel this
		// and restart it at 1 s intervals.
		InvokeRepeating("LookAtMoveTarget",0,0.5f);
	}		
			
	public virtual void Update()
	{
		if (Network.isServer)
		{
			if (move_target == null)
			{
				// Buffered to all peers so every one, including late joiners, loads the same path
				// points for boxname.
				this.networkView.RPC("GetAITankPathPoint", RPCMode.AllBuffered);
			}

				if(STATE == MOVE)
				{
					Move();
				}
				else if(STATE == FIRE)
				{
					Fire();
				}
				
		}
		else if (enemy != null)
		{
			//当有攻击目标时才调整准心
			float angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.y;
			// Yaw turns only tankup and pitch turns only turretpoint, so the hull keeps its
			// heading.
			tankup.transform.eulerAngles = new Vector3(tankup.transform.eulerAngles.x, angle, tankup.transform.eulerAngles.z);
			
			float v2Angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.x;
			turretpoint.transform.eulerAngles = new Vector3(v2Angle, turretpoint.transform.eulerAngles.y, turretpoint.transform.eulerAngles.z);	
			is_notEnemy = true;
		} else if(is_notEnemy)
		{
			is_notEnemy = false;
			tankup.transform.localEulerAngles = Vector3.zero;
			turretpoint.transform.localEulerAngles = Vector3.zero;			
		}
	}


	public virtual void Move()
	{
		// Moves along the local forward axis at spd units per second; the heading comes from
		// LookAtMoveTarget or FengSaoMoShi.
		transform.Translate(Vector3.forward * spd * Time.deltaTime);
	}

	public virtual void Fire()
	{
		if (enemy != null)
		{
			float angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.y;
			tankup.transform.eulerAngles = new Vector3(tankup.transform.eulerAngles.x, angle, tankup.transform.eulerAngles.z);
			
			float v2Angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.x;
			turretpoint.transform.eulerAngles = new Vector3(v2Angle, turretpoint.transform.eulerAngles.y, turretpoint.transform.eulerAngles.z);

			// Cooldown example: a shot at 10.0 s allows the next one at 12.0 s or later.
			if (Time.time - time >= 2)   //开火频率
			{
				// Clear line of fire: stop any ResetEnemy polling and re-arm both flags for the
				// next blocked shot.
				if (RayCheck())
				{
					time = Time.time;
					CheckArr();
					OpenFire();
					if (IsInvoking("ResetEnemy"))
					{
						CancelInvoke("ResetEnemy");
						@bool = true;
						bool2 = true;
					}

				}
				else
				{
				    // A blocked shot is still fired, then the tank drops to MOVE; the first time,
				    // it stops wandering, follows the path again and starts ResetEnemy every
				    // second after a 1 s delay.
				    time = Time.time;
				    CheckArr();
				    OpenFire();					
					STATE = MOVE;
					if (@bool)
					{
						@bool = false;
						CancelInvoke("FengSaoMoShi");
						InvokeRepeating("LookAtMoveTarget", 0, 1);
						InvokeRepeating("ResetEnemy", 1, 1);
					}
				}


				// At the first shot of an engagement, anchor at the current position and wander
				// every 2 s; path facing is cancelled only when ResetEnemy is not running, so two
				// headings don't compete.
				if (bool2)
				{
					bool2 = false;
					originPos = transform.position;
					if (!IsInvoking("ResetEnemy"))
						CancelInvoke("LookAtMoveTarget");

					InvokeRepeating("FengSaoMoShi", 0, 2);
				}				
			}

			Move();
		}
		else if (enemy == null)
		{
			// enemy is null while the list still has entries, so the head is treated as destroyed:
			// drop it, prune other destroyed entries, and promote and broadcast the next one.
			if (tanks.Count > 0)
			{
				tanks.RemoveAt(0);
				CheckArr();
				if (tanks.Count != 0)
				{
					enemy = (GameObject)tanks[0];
					if (enemy != null)
						this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
				}
			}
			else
			{
				// No targets left: straighten the turret, stop wandering, resume the path and
				// re-arm bool2.
				tankup.transform.localEulerAngles = Vector3.zero;
				turretpoint.transform.localEulerAngles = Vector3.zero;

				CancelInvoke("FengSaoMoShi");
				InvokeRepeating("LookAtMoveTarget", 0, 1);
				bool2 = true;

				STATE = MOVE;
			}
		}
		// While ResetEnemy polls, wandering stays off.
		if ( IsInvoking("ResetEnemy"))
			CancelInvoke("FengSaoMoShi");
	}

	public virtual void FengSaoMoShi()
	{
		// Past 10 units the tank turns back to the anchor. Otherwise the integer range -5..5 picks
		// an offset, for example (3, -2), and the yaw is taken from originPos toward that point
		// rather than from the current position.
		if (Vector3.Distance(originPos, transform.position) > 10)
		{
			randomPos = originPos;
			transform.LookAt(randomPos);
		}
		else
		{			
			randomPos = new Vector3(originPos.x + UnityEngine.Random.Range(-5, 6), originPos.y,
									   originPos.z + UnityEngine.Random.Range(-5, 6));
			float angle = Quaternion.LookRotation(randomPos - originPos).eulerAngles.y;
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, angle, transform.eulerAngles.z);
		}
	}

	//开火
	public virtual void OpenFire()
	{
		// The server spawns its own bullet with these stats, then asks each other peer to spawn a
		// local copy through RpcAIOpenFire.
		GameObject aiBullet = null;
		aiBullet = (GameObject)Instantiate(bullet, this.firepoint.transform.position, firepoint.transform.rotation);
		aiBullet.GetComponent<BulletProperty>().damage = atk;
		aiBullet.GetComponent<BulletProperty>().team = team;
		aiBullet.GetComponent<BulletProperty>().tankname = "Computer";
		aiBullet.GetComponent<BulletProperty>().is_network = true;
		aiBullet.GetComponent<BulletProperty>().is_AI = true;
		this.networkView.RPC("RpcAIOpenFire", RPCMode.Others);
	}

    /// <summary>
    /// Server only. Each hostile object is appended, but enemy is re-read from index 0, so a
    /// newcomer does not replace an existing target. Team lookup differs by tag: Pao uses the
    /// parent, Base uses the collider's own object and the others use the root.
    /// </summary>
    public virtual void OnTriggerEnter(Collider other)
    {
		if (Network.isServer)
		{
			if (other.tag == "Player")
			{
				if (other.transform.root.GetComponent<PlayerProperty>().playerteam != team)
				{
					tanks.Add(other.gameObject);
					enemy = (GameObject)tanks[0];
					if (enemy != null)
						this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
			if (other.tag == "AITank")
			{
				if (other.transform.root.GetComponent<AITankProperty>().team != team)
				{
					tanks.Add(other.gameObject);
					enemy = (GameObject)tanks[0];
					if (enemy != null)
						this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
			if (other.tag == "BigAITank")
			{
				if (other.transform.root.GetComponent<AIBigTankProperty>().team != team)
				{
					tanks.Add(other.gameObject);
					enemy = (GameObject)tanks[0];
					if (enemy != null)
						this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
			if (other.tag == "Pao")
			{
				if (other.transform.parent.GetComponent<PaoProperty>().team != team)
				{
					tanks.Add(other.gameObject);
					enemy = (GameObject)tanks[0];
					if (enemy != null)
						this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
			if (other.tag == "Base")
			{
				if (other.GetComponent<BaseProperty>().team != team)
				{
					tanks.Add(other.gameObject);
					enemy = (GameObject)tanks[0];
					if (enemy != null)
						this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					STATE = FIRE;
				}
			}
		}
        
    }

    /// <summary>
    /// Removes the leaving object; a new enemy is chosen and broadcast only when it was the head
    /// and others remain.
    /// </summary>
    public virtual void OnTriggerExit(Collider other)
    {
		if (Network.isServer)
		{
			if (other.tag == "Player" || other.tag == "AITank" || other.tag == "Pao" || other.tag == "Base" || other.tag == "BigAITank")
			{
				for (int i = 0; i < tanks.Count; i++)
				{
					if (other.gameObject == tanks[i])
					{
						tanks.RemoveAt(i);

						if (tanks.Count != 0)
						{
							if (i == 0)
							{
								enemy = (GameObject)tanks[0];
								if (enemy != null)
									this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
							}
						}
					}
				}
			}	
		}


      
    }
	//让坦克朝向移动方向
	public virtual void LookAtMoveTarget()
	{
		// Stays null until GetAITankPathPoint has run.
		if (move_target != null)
		{
			transform.LookAt(move_target);
		}
	}

	/// <summary>
	/// Maps level bands to tiers: 1-6 gives 1, 7-12 gives 2, 13-18 gives 3, 19 and up gives 4, and
	/// anything below 1 gives 0.
	/// </summary>
	public virtual int AIBigTankLv()
	{
		if (LocalSceneLevel_Information.lvNum >= 1 && LocalSceneLevel_Information.lvNum <= 6)
			return 1;
		else if (LocalSceneLevel_Information.lvNum >= 7 && LocalSceneLevel_Information.lvNum <= 12)
			return 2;
		else if (LocalSceneLevel_Information.lvNum >= 13 && LocalSceneLevel_Information.lvNum <= 18)
			return 3;
		else if (LocalSceneLevel_Information.lvNum >= 19)
			return 4;

		return 0;
	}

	//检测是否射到最近的目标,默认的打击范围要求设置的足够大,正好和sphere碰撞体范围一样
	public virtual bool RayCheck()
	{	
		Ray ray = new Ray(this.firepoint.transform.position, firepoint.transform.forward);
		RaycastHit hit = new RaycastHit();
		// -1 - x equals ~x, so the ray hits every layer except FirePoint and RayCast.
		LayerMask layerMask = -1 - (1 << LayerMask.NameToLayer("FirePoint") | 1 << LayerMask.NameToLayer("RayCast"));		
		if (Physics.Raycast(ray, out hit, 100, layerMask))
		{
			if (hit.collider.tag == "Player" || hit.collider.tag == "AITank" || hit.collider.tag == "BigAITank" || hit.collider.tag == "Base" || hit.collider.tag == "Pao")
			{
				return true;
			}
			else
			{				
				// Something else blocks the shot: rotate the list, for example [A,B,C] becomes
				// [B,C,A], and target the new head. This path returns false, as does a ray that
				// hits nothing.
				if (tanks.Count > 1)
				{
					GameObject firstTank = (GameObject)tanks[0];
					tanks.RemoveAt(0);
					tanks.Add(firstTank);

					enemy = (GameObject)tanks[0];
					if (enemy != null)
						this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
				}
				
			}
		}
		
		return false;
	}

	//检查列表是否被销毁
	public virtual void CheckArr()
	{
		// The cast makes == use Unity's object comparison, so destroyed objects count as null; i--
		// rechecks the element that shifted into slot i.
		for (int i = 0; i < tanks.Count; i++)
		{
			if ((GameObject)tanks[i] == null)
			{
				tanks.RemoveAt(i);
				i--;
			}
		}
	}

	/// <summary>
	/// Polled each second after a blocked shot. An empty list ends the polling and restores path
	/// following and MOVE; otherwise it re-aims and returns to FIRE on a clear ray, or rotates the
	/// list as RayCheck does.
	/// </summary>
	public virtual void ResetEnemy()
	{
		CheckArr();
		if (tanks.Count == 0)
		{
			CancelInvoke("ResetEnemy");
			InvokeRepeating("LookAtMoveTarget", 0, 1);
			@bool = true;
			bool2 = true;
			STATE = MOVE;
			
		}
		else if (enemy != null)
		{
			float angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.y;
			tankup.transform.eulerAngles = new Vector3(tankup.transform.eulerAngles.x, angle, tankup.transform.eulerAngles.z);

			float v2Angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.x;
			turretpoint.transform.eulerAngles = new Vector3(v2Angle, turretpoint.transform.eulerAngles.y, turretpoint.transform.eulerAngles.z);

			Ray ray = new Ray(this.firepoint.transform.position, firepoint.transform.forward);
			RaycastHit hit = new RaycastHit();
			LayerMask layerMask = -1 - (1 << LayerMask.NameToLayer("FirePoint") | 1 << LayerMask.NameToLayer("RayCast"));
			if (Physics.Raycast(ray, out hit, 100, layerMask))
			{
				if (hit.collider.tag == "Player" || hit.collider.tag == "AITank" || hit.collider.tag == "BigAITank" || hit.collider.tag == "Base" || hit.collider.tag == "Pao")
				{
					STATE = FIRE;
				}
				else
				{					
					if (tanks.Count > 1)
					{
						GameObject firstTank = (GameObject)tanks[0];
						tanks.RemoveAt(0);
						tanks.Add(firstTank);

						enemy = (GameObject)tanks[0];
						if (enemy != null)
							this.networkView.RPC("SetEnemy", RPCMode.Others, enemy.networkView.viewID);
					}

				}
			}	
			
			
		}
	}

    [RPC]
    public virtual void RpcAIOpenFire()
    {
        // Client mirror of OpenFire: aims at the enemy received through SetEnemy, then spawns a
        // bullet with the same fields.
        float angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.y;
        tankup.transform.eulerAngles = new Vector3(tankup.transform.eulerAngles.x, angle, tankup.transform.eulerAngles.z);

        float v2Angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.x;
        turretpoint.transform.eulerAngles = new Vector3(v2Angle, turretpoint.transform.eulerAngles.y, turretpoint.transform.eulerAngles.z);

        GameObject aiBullet = null;
        aiBullet = (GameObject)Instantiate(bullet, this.firepoint.transform.position, firepoint.transform.rotation);
		aiBullet.GetComponent<BulletProperty>().is_network = true;
        aiBullet.GetComponent<BulletProperty>().damage = atk;
		aiBullet.GetComponent<BulletProperty>().tankname = "Computer";
        aiBullet.GetComponent<BulletProperty>().team = team;
		aiBullet.GetComponent<BulletProperty>().is_AI = true;
		        
    }

	[RPC]
	public virtual void SetEnemy(NetworkViewID ID)
	{
		// Resolves the server's network view ID to this peer's copy of the object.
		this.enemy = NetworkView.Find(ID).gameObject;
	}

	[RPC]
	public virtual void ClearEnemy()
	{
		this.enemy = null;
	}

	[RPC]
	public virtual void GetAITankPathPoint()
	{
		// Loads the path for the chosen spawn box and heads for its first point.
		pathPoint = StaticSceneObj.GetPathPoint(boxname);
		move_target = pathPoint[0];
	}
}
