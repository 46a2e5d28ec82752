/*
 * Drives a big AI tank's movement, targeting and firing as a two-state machine. Update calls Move
 * when STATE equals MOVE (0) and Fire when it equals FIRE (1). The radar trigger appends hostile
 * players, AI tanks, Pao and bases to the tanks list and makes the first entry the enemy. Fire
 * aims the turret at that enemy, shoots at most once every 2 s, and keeps the tank wandering near
 * where the fight began through FengSaoMoShi. When the line of sight is blocked, ResetEnemy
 * retries every second and cycles through the candidates; once the list is empty, the tank goes
 * back to facing its path target through LookAtMoveTarget.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AIBigTankProperty_RealTank : MonoBehaviour
{
	/// <summary>
	/// Candidate targets in order of arrival; index 0 is the current enemy. Destroyed objects stay
	/// in the list until CheckArr removes them.
	/// </summary>
	public ArrayList tanks;

	public string AIName;

	public string team;

	public string bornPointName;

	public int maxhp;

	public int hp;

	public int atk;

	public int spd;

	/// <summary>
	/// Current state; it starts at 0, which equals MOVE, so a new tank follows its path until the
	/// radar sees something.
	/// </summary>
	public int STATE;

	public int MOVE;

	public int FIRE;

	public GameObject tankup;

	public GameObject turretpoint;

	public GameObject firepoint;

	public Transform move_target;

	public GameObject enemy;

	public GameObject bullet;

	/// <summary>
	/// Time of the last shot, compared in Fire to keep shots more than 2 s apart.
	/// </summary>
	private float time;

	private float time2;

	public bool is_notEnemy;

	/// <summary>
	/// True until a blocked shot has started ResetEnemy, which keeps Fire from scheduling it again
	/// on every later miss.
	/// </summary>
	public bool @bool;

	/// <summary>
	/// True until Fire has recorded originPos and started FengSaoMoShi for the current engagement;
	/// set back to true whenever the tank returns to MOVE.
	/// </summary>
	public bool bool2;

	public Transform[] pathPoint;

	public string whoLastHit;

	/// <summary>
	/// Position where the current engagement began; FengSaoMoShi wanders around it, and the
	/// collider script pulls the tank back toward it out of walls.
	/// </summary>
	public Vector3 originPos;

	public Vector3 randomPos;

	public SphereCollider radar;

	public SphereCollider checkOutRadar;

	public	AIBigTankProperty_RealTank()
	{
		tanks = new ArrayList();
		maxhp = 100;
		hp = 100;
		atk = 40;
		spd = 4;
		FIRE = 1;
		is_notEnemy = true;
		@bool = true;
		bool2 = true;
	}

	public virtual void Awake()
	{
		// Raises stats above level 1; e.g. level 5 gives maxhp 150, atk 50, spd 4+3=7, radar
		// radius 30+2*9.5=49 and check-out radius 56.
		if (LocalSceneLevel_Information.realTankLvNum > 1)
		{
			maxhp = maxhp + LocalSceneLevel_Information.realTankLvNum * 10;
			atk = atk + LocalSceneLevel_Information.realTankLvNum * 2;
			spd += AIBigTankLv();
			radar.radius = 30 + (AIBigTankLv() - 1) * 9.5f;
			checkOutRadar.radius = 37 + (AIBigTankLv() - 1) * 9.5f;
		}
		hp = maxhp;
		// Keeps the tank facing its path target; Fire later cancels this or restarts it at a 1 s
		// interval.
		InvokeRepeating("LookAtMoveTarget", 0, 0.5f);
	}

	public virtual void Start()
	{
		move_target = StaticSceneObj_RealTank.SetFristPathPoint(bornPointName);
	}

	public virtual void Update()
	{
		int state = STATE;
		if (state == MOVE)
		{
			Move();
		}
		else if (state == FIRE)
		{
			Fire();
		}
	}

	public virtual void Move()
	{
		transform.Translate(Vector3.forward * (float)spd * Time.deltaTime);
	}

	public virtual void Fire()
	{
		if (enemy != null)
		{
			// Yaw is set on tankup and pitch on turretpoint, both taken from the direction toward
			// the enemy, so the firepoint ends up facing it.
			float angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.y;
			Vector3 tankupAngles = tankup.transform.eulerAngles;
			tankupAngles.y = angle;
			tankup.transform.eulerAngles = tankupAngles;
			float v2Angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.x;
			Vector3 turretAngles = turretpoint.transform.eulerAngles;
			turretAngles.x = v2Angle;
			turretpoint.transform.eulerAngles = turretAngles;
			if (!(Time.time - time <= 2f))
			{
				if (RayCheck())
				{
					time = Time.time;
					CheckArr();
					OpenFire();
					// A clear shot cancels any pending ResetEnemy retry and resets both flags, so
					// a later miss can start the retry again.
					if (IsInvoking("ResetEnemy"))
					{
						CancelInvoke("ResetEnemy");
						@bool = true;
						bool2 = true;
					}
				}
				else
				{
					// On a blocked shot the tank still fires, then leaves FIRE for MOVE. Once per
					// engagement it also cancels the wandering, restores path facing and starts
					// ResetEnemy every second to look for a clear line.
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
			}
			// On the first pass of an engagement, records where it began and faces random points
			// around it every 2 s; path facing is cancelled only if ResetEnemy is not already
			// running.
			if (bool2)
			{
				bool2 = false;
				originPos = transform.position;
				if (!IsInvoking("ResetEnemy"))
				{
					CancelInvoke("LookAtMoveTarget");
				}
				InvokeRepeating("FengSaoMoShi", 0, 2);
			}
			// The tank keeps driving forward along its current facing while it fights.
			Move();
		}
		else if (enemy == null)
		{
			// The enemy was lost, e.g. cleared by CheckEnemyOut_RealTank: drops the list head,
			// removes destroyed entries and takes the next one.
			if (tanks.Count > 0)
			{
				tanks.RemoveAt(0);
				CheckArr();
				if (tanks.Count != 0)
				{
					object newEnemy = tanks[0];
					
					if (!(newEnemy is GameObject))
					{
						newEnemy = Boo.Lang.Runtime.RuntimeServices.Coerce(newEnemy, typeof(GameObject));
					}
					
					this.enemy = (GameObject)newEnemy;
				}
			}
			else
			{
				// No targets are left: straightens the turret, restores path facing, resets bool2
				// and goes back to MOVE.
				tankup.transform.localEulerAngles = Vector3.zero;
				turretpoint.transform.localEulerAngles = Vector3.zero;
				CancelInvoke("FengSaoMoShi");
				InvokeRepeating("LookAtMoveTarget", 0, 1);
				bool2 = true;
				STATE = MOVE;
			}
		}
		// While ResetEnemy runs, the wandering is cancelled on every frame.
		if (IsInvoking("ResetEnemy"))
		{
			CancelInvoke("FengSaoMoShi");
		}
	}

	public virtual void FengSaoMoShi()
	{
		// Beyond 10 units from the origin the tank turns back toward it. Within that range it
		// faces a random point offset by -5..5 on x and z; the yaw is measured from the origin,
		// not from the tank. E.g. an offset of (3,-2) gives a yaw of about 124 degrees.
		if (!(Vector3.Distance(originPos, transform.position) <= 10))
		{
			randomPos = originPos;
			transform.LookAt(randomPos);
		}
		else
		{
			randomPos = new Vector3(originPos.x + UnityEngine.Random.Range(-5, 6), originPos.y, originPos.z + UnityEngine.Random.Range(-5, 6));
			float angle = Quaternion.LookRotation(randomPos - originPos).eulerAngles.y;
			Vector3 angles = transform.eulerAngles;
			angles.y = angle;
			transform.eulerAngles = angles;
		}
	}

	public virtual void OpenFire()
	{
		// Each shot carries this tank's atk and team and the tankname "Computer", which the
		// collider script compares to choose its damage rule.
		GameObject aiBullet = null;
		aiBullet = (GameObject)UnityEngine.Object.Instantiate(bullet, firepoint.transform.position, firepoint.transform.rotation);
		aiBullet.GetComponent<BulletProperty>().damage = atk;
		aiBullet.GetComponent<BulletProperty>().team = team;
		aiBullet.GetComponent<BulletProperty>().tankname = "Computer";
		aiBullet.GetComponent<BulletProperty>().is_network = true;
		aiBullet.GetComponent<BulletProperty>().is_AI = true;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Runs only on the radar object. A hostile in range is appended, and the list head (not
		// necessarily the newcomer) becomes the enemy before the state switches to FIRE.
		if (gameObject.tag == "BigAITankRadar")
		{
			if (other.tag == "Player")
			{
				if (other.transform.root.GetComponent<PlayerProperty>().playerteam != team)
				{
					tanks.Add(other.gameObject);
					object newEnemy = tanks[0];
					
					if (!(newEnemy is GameObject))
					{
						newEnemy = Boo.Lang.Runtime.RuntimeServices.Coerce(newEnemy, typeof(GameObject));
					}
					
					enemy = (GameObject)newEnemy;
					STATE = FIRE;
				}
			}
			else if (other.tag == "AITank")
			{
				if (other.transform.root.GetComponent<AITankProperty>().team != team)
				{
					tanks.Add(other.gameObject);
					object newEnemy = tanks[0];
					
					if (!(newEnemy is GameObject))
					{
						newEnemy = Boo.Lang.Runtime.RuntimeServices.Coerce(newEnemy, typeof(GameObject));
					}
					
					enemy = (GameObject)newEnemy;
					STATE = FIRE;
				}
			}
			else if (other.tag == "Pao")
			{
				// Pao keeps its team on the parent object, a base on the collider itself, and
				// players and AI tanks on the root.
				if (other.transform.parent.GetComponent<PaoProperty>().team != team)
				{
					tanks.Add(other.gameObject);
					object newEnemy = tanks[0];
					
					if (!(newEnemy is GameObject))
					{
						newEnemy = Boo.Lang.Runtime.RuntimeServices.Coerce(newEnemy, typeof(GameObject));
					}
					
					enemy = (GameObject)newEnemy;
					STATE = FIRE;
				}
			}
			else if (other.tag == "Base")
			{
				if (other.GetComponent<BaseProperty>().team != team)
				{
					tanks.Add(other.gameObject);
					object newEnemy = tanks[0];
					
					if (!(newEnemy is GameObject))
					{
						newEnemy = Boo.Lang.Runtime.RuntimeServices.Coerce(newEnemy, typeof(GameObject));
					}
					
					enemy = (GameObject)newEnemy;
					STATE = FIRE;
				}
			}
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (gameObject.tag == "BigAITankRadar" && (other.tag == "Player" || other.tag == "AITank" || other.tag == "Pao" || other.tag == "Base" || other.tag == "BigAITank"))
		{
			for (int i = 0; i < tanks.Count; i++)
			{
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(other.gameObject, tanks[i]))
				{
					tanks.RemoveAt(i);
					// A new enemy is chosen only when the removed entry was the head; removing a
					// later entry leaves the current enemy in place.
					if (!(tanks.Count == 0) && !(i != 0))
					{
						object newEnemy = tanks[0];
					
						if (!(newEnemy is GameObject))
						{
							newEnemy = Boo.Lang.Runtime.RuntimeServices.Coerce(newEnemy, typeof(GameObject));
						}
						
						enemy = (GameObject)newEnemy;
					}
				}
			}
		}
	}

	public virtual void LookAtMoveTarget()
	{
		if (move_target != null)
		{
			transform.LookAt(move_target);
		}
	}

	public virtual int AIBigTankLv()
	{
		// Maps the level mod 3 to a tier: remainder 1 gives 2, remainder 2 gives 3 and remainder 0
		// gives 4; e.g. level 6 gives 4.
		return (LocalSceneLevel_Information.realTankLvNum % 3 != 1) ? ((LocalSceneLevel_Information.realTankLvNum % 3 != 2) ? ((LocalSceneLevel_Information.realTankLvNum % 3 != 0) ? 0 : 4) : 3) : 2;
	}

	public virtual bool RayCheck()
	{
		Ray ray = new Ray(firepoint.transform.position, firepoint.transform.forward);
		RaycastHit hit;
		hit = default(RaycastHit);
		// Every layer except 8 through 13 is hit-tested.
		LayerMask layerMask = -1 - (1 << 8) - (1 << 9) - (1 << 10) - (1 << 11) - (1 << 12) - (1 << 13);
		int hitTarget;
		// Succeeds when the first thing hit within 100 units along the barrel has any of the
		// combat tags, which need not be the current enemy's.
		if (Physics.Raycast(ray, out hit, 100, layerMask))
		{
			if (hit.collider.tag == "Player" || hit.collider.tag == "AITank" || hit.collider.tag == "BigAITank" || hit.collider.tag == "Base" || hit.collider.tag == "Pao")
			{
				hitTarget = 1;
			}
			else
			{
				// The shot is blocked, so the list is rotated so the next Fire aims at another
				// candidate; e.g. [A,B,C] becomes [B,C,A] with B as the enemy.
				if (tanks.Count > 1)
				{
					object first = tanks[0];
					
					if (!(first is GameObject))
					{
						first = Boo.Lang.Runtime.RuntimeServices.Coerce(first, typeof(GameObject));
					}
					
					var firstTank = (GameObject)first;
					tanks.RemoveAt(0);
					tanks.Add(firstTank);
					object newEnemy = tanks[0];
					
					if (!(newEnemy is GameObject))
					{
						newEnemy = Boo.Lang.Runtime.RuntimeServices.Coerce(newEnemy, typeof(GameObject));
					}
					
					enemy = (GameObject)newEnemy;
				}
				hitTarget = 0;
			}
		}
		else
		{
			hitTarget = 0;
		}
		return hitTarget != 0;
	}

	public virtual void CheckArr()
	{
		for (int i = 0; i < tanks.Count; i++)
		{
			// Destroyed objects compare equal to null; stepping i back rechecks the slot that the
			// next entry has shifted into.
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(tanks[i], null))
			{
				tanks.RemoveAt(i);
				i--;
			}
		}
	}

	public virtual void ResetEnemy()
	{
		CheckArr();
		// Nothing is left to fight: stops retrying and returns to path following.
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
			Ray ray;
			RaycastHit hit;
			LayerMask layerMask;
			GameObject firstTank;
			float angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.y;
			Vector3 tankupAngles = tankup.transform.eulerAngles;
			tankupAngles.y = angle;
			tankup.transform.eulerAngles = tankupAngles;
			float v2Angle = Quaternion.LookRotation(enemy.transform.position - tankup.transform.position).eulerAngles.x;
			Vector3 turretAngles = turretpoint.transform.eulerAngles;
			turretAngles.x = v2Angle;
			turretpoint.transform.eulerAngles = turretAngles;
			ray = new Ray(firepoint.transform.position, firepoint.transform.forward);
			hit = default(RaycastHit);
			layerMask = -1 - (1 << 8) - (1 << 9) - (1 << 10) - (1 << 11) - (1 << 12) - (1 << 13);
			// Same test as RayCheck: a clear line puts the tank back in FIRE, and a blocked one
			// rotates to the next candidate.
			if (Physics.Raycast(ray, out hit, 100, layerMask))
			{
				if (hit.collider.tag == "Player" || hit.collider.tag == "AITank" || hit.collider.tag == "BigAITank" || hit.collider.tag == "Base" || hit.collider.tag == "Pao")
				{
					STATE = FIRE;
				}
				else if (tanks.Count > 1)
				{
					object first = tanks[0];
					
					if (!(first is GameObject))
					{
						first = Boo.Lang.Runtime.RuntimeServices.Coerce(first, typeof(GameObject));
					}
					
					firstTank = (GameObject)first;
					tanks.RemoveAt(0);
					tanks.Add(firstTank);
					object newEnemy = tanks[0];
					
					if (!(newEnemy is GameObject))
					{
						newEnemy = Boo.Lang.Runtime.RuntimeServices.Coerce(newEnemy, typeof(GameObject));
					}
					
					enemy = (GameObject)newEnemy;
				}
			}
		}
	}

}
