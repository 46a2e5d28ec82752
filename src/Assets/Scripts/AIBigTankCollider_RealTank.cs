/*
 * Handles hits and wall contact for a big AI tank over Unity's legacy networking. A bullet or
 * grenade from another team triggers an AIBeHit RPC to every peer. Each peer subtracts the damage
 * from the shared AIBigTankProperty_RealTank and redraws the health bar. Player hits also show a
 * damage number to the shooter and make that player the tank's enemy. On the server, CheckHP polls
 * every 0.5 s and, once hp is at or below zero, reports the kill and broadcasts DestroyAITank,
 * while CheckIsEnterWall pulls the tank back toward its origin while it overlaps a wall.
 */
using System;
using UnityEngine;

[Serializable]
public class AIBigTankCollider_RealTank : MonoBehaviour
{
	public BatterScore batterScore;

	public AIBigTankProperty_RealTank AIbigTankproperty;

	public BloodVolumeWithBigAI_RealTank bloodVolumeWithBigAI;

	public GameObject boom;

	public GameObject HpDownUI;

	public int i;

	public GameObject oldPathPoint;

	/// <summary>
	/// Count of wall triggers the tank currently overlaps: raised in OnTriggerEnter and lowered in
	/// OnTriggerExit, so any nonzero value means it is still inside at least one wall.
	/// </summary>
	public int is_EnterWall;

	public	AIBigTankCollider_RealTank()
	{
	}

	public virtual void Start()
	{
		// Only the server runs the health and wall polling; the other peers receive the results
		// through RPCs.
		if (Network.isServer)
		{
			InvokeRepeating("CheckHP", 1, 0.5f);
			InvokeRepeating("CheckIsEnterWall", 0, 1);
		}
		// Taken from the scene's static holder on every peer; CheckHP reports kills through it.
		batterScore = StaticSceneObj_RealTank.batterScore;
	}

	public virtual void CheckIsEnterWall()
	{
		if (is_EnterWall != 0)
		{
			if (AIbigTankproperty.originPos.y != 0)
			{
				AIbigTankproperty.randomPos = AIbigTankproperty.originPos;
			}
			// Adds a unit vector pointing at originPos, so each 1 s call moves the tank one unit
			// back; e.g. origin (0,0,0) and position (3,0,4) give (2.4,0,3.2).
			transform.root.localPosition = Vector3.Normalize(AIbigTankproperty.originPos - transform.root.localPosition) 
				+ transform.root.localPosition;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		bool isPlayerBullet = true;
		if (gameObject.tag == "BigAITankReal")
		{
			if (other.tag == "Wall")
			{
				UnityEngine.Debug.Log("AIBigTank Enter Wall");
				is_EnterWall++;
			}
			// Skipping the point used last keeps a repeated touch of the same point from choosing
			// a new route.
			if ((other.tag == "PathPoint") && !(other.gameObject == oldPathPoint))
			{
				oldPathPoint = other.gameObject;
				AIbigTankproperty.move_target = StaticSceneObj_RealTank.RandomPath(other.gameObject.name);
			}
			if (other.tag == "bullet")
			{
				BulletProperty bulletProperty = other.GetComponent<BulletProperty>();
				// Hits from the tank's own team are ignored, and so are hits on a tank whose hp is
				// already at or below zero.
				if (bulletProperty.team != AIbigTankproperty.team && AIbigTankproperty.hp > 0)
				{
					// Damage depends on the bullet's tankname: 30 for AI tank bullets, 26 for
					// tower bullets, and the bullet's own damage value for player and all other
					// bullets.
					if (bulletProperty.tankname == "AITank")
					{
						AIbigTankproperty.whoLastHit = bulletProperty.tankname;
						// Sent to all peers so every copy of the tank subtracts the same damage
						// and redraws its bar.
						networkView.RPC("AIBeHit", RPCMode.All, new object[1]
						{
							30
						});
					}
					else if (bulletProperty.tankname == "defensive tower")
					{
						AIbigTankproperty.whoLastHit = bulletProperty.tankname;
						networkView.RPC("AIBeHit", RPCMode.All, new object[1]
						{
							26
						});
					}
					else if (bulletProperty.is_player == isPlayerBullet)
					{
						AIbigTankproperty.whoLastHit = bulletProperty.tankname;
						networkView.RPC("AIBeHit", RPCMode.All, new object[1]
						{
							bulletProperty.damage
						});
						// A sender printing as "0" is the server's own player, so the popup is
						// drawn locally instead of being sent back by RPC.
						if (bulletProperty.sender.ToString() == "0")
						{
							ShowHpDownUI(bulletProperty.damage);
						}
						else
						{
							networkView.RPC("RPCShowHpDownUI", bulletProperty.sender, new object[1]
							{
								bulletProperty.damage
							});
						}
						// The shooting player becomes the tank's enemy, replacing whatever the
						// radar had chosen.
						PlayerHitBigAITank(bulletProperty.playerTank);
					}
					else
					{
						AIbigTankproperty.whoLastHit = bulletProperty.tankname;
						networkView.RPC("AIBeHit", RPCMode.All, new object[1]
						{
							bulletProperty.damage
						});
					}
				}
			}
			if (other.tag == "grenade")
			{
				GrenadeProperty grenadeProperty = other.GetComponent<GrenadeProperty>();
				if (grenadeProperty.team != AIbigTankproperty.team && AIbigTankproperty.hp > 0)
				{
					AIbigTankproperty.whoLastHit = grenadeProperty.tankname;
					networkView.RPC("AIBeHit", RPCMode.All, new object[1]
					{
						grenadeProperty.damage
					});
					if (grenadeProperty.sender.ToString() == "0")
					{
						ShowHpDownUI(grenadeProperty.damage);
					}
					else
					{
						networkView.RPC("RPCShowHpDownUI", grenadeProperty.sender, new object[1]
						{
							grenadeProperty.damage
						});
					}
					PlayerHitBigAITank(grenadeProperty.playerTank);
				}
			}
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Wall")
		{
			is_EnterWall--;
		}
	}

	public virtual void CheckHP()
	{
		// Moves the tank up to height 100 and reports the kill with the last hitter's name. It
		// then destroys the tank on every peer and tells the scene control that an enemy is gone.
		if (AIbigTankproperty.hp <= 0)
		{
			int deathHeight = 100;
			Vector3 position = transform.localPosition;
			position.y = deathHeight;
			transform.localPosition = position;
			batterScore.networkView.RPC("RPCPlayerIsDeath", RPCMode.AllBuffered, new object[3]
			{
				4,
				AIbigTankproperty.whoLastHit,
				40
			});
			networkView.RPC("DestroyAITank", RPCMode.All, new object[0]);
			Camera.main.GetComponentInChildren<RealTankSceneControl>().EnemyTankBeDestroy();
		}
	}

	public virtual void ShowHpDownUI(int damage)
	{
		// Spawns the damage popup 4 units above the tank root at scale 20; RPCShowHpDownUI does
		// the same on the shooter's machine.
		GameObject aiDeductionHP = (GameObject)UnityEngine.Object.Instantiate(HpDownUI, new Vector3(transform.root.position.x, transform.root.position.y + 4, transform.root.position.z), transform.root.rotation);
		aiDeductionHP.transform.localScale = new Vector3(20, 20, 20);
		aiDeductionHP.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
	}

	public virtual void PlayerHitBigAITank(GameObject playerCollider)
	{
		AIbigTankproperty.enemy = playerCollider;
	}

	[RPC]
	public virtual void RPCShowHpDownUI(int damage)
	{
		GameObject aiDeductionHP = (GameObject)UnityEngine.Object.Instantiate(HpDownUI, new Vector3(transform.root.position.x, transform.root.position.y + 4, transform.root.position.z), transform.root.rotation);
		aiDeductionHP.transform.localScale = new Vector3(20, 20, 20);
		aiDeductionHP.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
	}

	[RPC]
	public virtual void AIBeHit(int damage)
	{
		// hp can go below zero here; the bar clamps its display at zero, and CheckHP treats any
		// value at or below zero as dead.
		AIbigTankproperty.hp = AIbigTankproperty.hp - damage;
		bloodVolumeWithBigAI.UpdateBlood(AIbigTankproperty.maxhp, AIbigTankproperty.hp);
	}

	[RPC]
	public virtual void DestroyAITank()
	{
		UnityEngine.Object.Instantiate(boom, transform.position, transform.rotation);
		// The explosion spawns at the tank's pose first, and the whole root object is removed 0.1
		// s later.
		UnityEngine.Object.Destroy(transform.root.gameObject, 0.1f);
	}

}
