/*
 * Handles a big AI tank's collisions on the server and spreads the results by RPC. Path point
 * triggers advance its move target. Enemy bullets and grenades subtract hp on every peer and show
 * a damage popup to the player who hit it. A half-second server poll reports the kill and destroys
 * the tank once hp reaches zero.
 */
using System;
using UnityEngine;

[Serializable]
public class AIBigTankCollider : MonoBehaviour
{
	public BatterScore batterScore;
	public AIBigTankProperty AIbigTankproperty;
	public BloodVolumeWithBigAI bloodVolumeWithBigAI;
	public GameObject boom;
	public GameObject HpDownUI;
	public int i;
	public GameObject oldPathPoint;

	public virtual void Start()
	{
		if (Network.isServer)
			InvokeRepeating("CheckHP", 1, 0.5f);
		batterScore = StaticSceneObj.batterScore;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (gameObject.tag == "BigAITank" && Network.isServer)
		{
			// oldPathPoint stops the same point from advancing the target twice in a row.
			if (other.tag == "PathPoint" && other.gameObject != oldPathPoint)
			{
				oldPathPoint = other.gameObject;
				networkView.RPC("SetAITankMoveTarget", RPCMode.AllBuffered);
			}
			if (other.tag == "bullet")
			{
				BulletProperty bulletProperty = other.GetComponent<BulletProperty>();
				// The hp > 0 check ignores hits that land after death but before the poll destroys
				// the tank.
				if (bulletProperty.team != AIbigTankproperty.team && AIbigTankproperty.hp > 0)
				{
					AIbigTankproperty.whoLastHit = bulletProperty.tankname;
					// Damage depends on the shooter. Bullets named "AITank" deal s_bulletDamage
					// minus 5, "defensive tower" deals three times s_grenadeDamage, and any other
					// shooter uses the bullet's own damage.
					networkView.RPC("AIBeHit", RPCMode.All, bulletProperty.tankname == "AITank" ? GlobalStaticValue.s_bulletDamage - 5 : bulletProperty.tankname == "defensive tower" ? GlobalStaticValue.s_grenadeDamage * 3 : bulletProperty.damage);
					if (bulletProperty.is_player)
						PlayerHit(bulletProperty.sender, bulletProperty.damage, bulletProperty.playerTank);
				}
			}
			if (other.tag == "grenade")
			{
				GrenadeProperty grenadeProperty = other.GetComponent<GrenadeProperty>();
				if (grenadeProperty.team != AIbigTankproperty.team && AIbigTankproperty.hp > 0)
				{
					AIbigTankproperty.whoLastHit = grenadeProperty.tankname;
					networkView.RPC("AIBeHit", RPCMode.All, grenadeProperty.damage);
					PlayerHit(grenadeProperty.sender, grenadeProperty.damage, grenadeProperty.playerTank);
				}
			}
		}
	}

	public virtual void PlayerHit(NetworkPlayer sender, int damage, GameObject playerCollider)
	{
		// NetworkPlayer "0" is the server itself, which shows the popup directly instead of
		// sending itself an RPC.
		if (sender.ToString() == "0")
			RPCShowHpDownUI(damage);
		else
			networkView.RPC("RPCShowHpDownUI", sender, damage);
		AIbigTankproperty.enemy = playerCollider;
	}

	public virtual void CheckHP()
	{
		if (AIbigTankproperty.hp <= 0)
		{
			CancelInvoke("CheckHP");
			batterScore.networkView.RPC("RPCAITankIsDeath", RPCMode.AllBuffered, AIbigTankproperty.whoLastHit, 40);
			networkView.RPC("DestroyAITank", RPCMode.All);
		}
	}

	[RPC]
	public virtual void RPCShowHpDownUI(int damage)
	{
		GameObject aiDeductionHP = (GameObject)Instantiate(HpDownUI, new Vector3(transform.root.position.x, transform.root.position.y + 4, transform.root.position.z), transform.root.rotation);
		aiDeductionHP.transform.localScale = new Vector3(20, 20, 20);
		aiDeductionHP.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
	}

	[RPC]
	public virtual void AIBeHit(int damage)
	{
		AIbigTankproperty.hp = AIbigTankproperty.hp - damage;
		bloodVolumeWithBigAI.UpdateBlood(AIbigTankproperty.maxhp, AIbigTankproperty.hp);
	}

	[RPC]
	public virtual void DestroyAITank()
	{
		Instantiate(boom, transform.position, transform.rotation);
		Destroy(transform.root.gameObject, 0.1f);
	}

	[RPC]
	public virtual void SetAITankMoveTarget()
	{
		i++;
		// i rises before indexing, so the first path point hit selects pathPoint[1]. The RPC is
		// buffered, so late joiners replay each step.
		AIbigTankproperty.move_target = AIbigTankproperty.pathPoint[i];
	}
}
