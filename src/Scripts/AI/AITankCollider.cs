/*
 * Handles an AI tank's collisions and damage. On the server, touching a new object tagged
 * PathPoint advances the path index on all peers. Bullets and grenades from another team send the
 * buffered AIBeHit RPC, and hit popups appear locally or at the shooter. AIBeHit lowers hp and
 * refreshes the blood bar on each peer, and only the server then checks for death, reporting the
 * kill to batterScore and destroying the tank everywhere. On clients, path points tagged "0" to
 * "19" set the move target directly, and hits also send AIBeHit.
 */
using System;
using UnityEngine;

[Serializable]
public class AITankCollider : MonoBehaviour {
	
    public BatterScore batterScore;
	/// <summary>
	/// Supplies team, hp, maxhp, whoLastHit, pathPoint and move_target.
	/// </summary>
	public AITankProperty AItankproperty;	    //APL上的脚本,方便访问
	public BloodVolume bloodVolume;
	public GameObject boom;
	public GameObject HpDownUI;
	public int i;
	/// <summary>
	/// The last path point touched, so staying on or re-touching the same point does not advance
	/// the path twice.
	/// </summary>
	public GameObject oldPathPoint;

    public virtual void Start()
    {
		batterScore = StaticSceneObj.batterScore;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
		bool isPlayerBullet = true;
        if(Network.isServer)
		{
			if (other.tag == "PathPoint" && other.gameObject != oldPathPoint)
			{
				oldPathPoint = other.gameObject;
				// Buffered to all peers so each one increments i in the same sequence, including
				// late joiners.
				this.networkView.RPC("SetAITankMoveTarget", RPCMode.AllBuffered);
			}

			if (other.tag == "bullet")  //判断和子弹碰撞
			{
                BulletProperty other_bp = other.GetComponent<BulletProperty>();

				// Only other teams deal damage, and only while hp is above 0.
				if (other_bp.team != AItankproperty.team && AItankproperty.hp > 0)
				{
					if (other_bp.tankname == "AITank")
					{
						AItankproperty.whoLastHit = other_bp.tankname;
						// Damage by source: AITank bullets deal s_bulletDamage - 5, tower bullets
						// deal three times s_grenadeDamage, player bullets deal double (20 becomes
						// 40), and any other bullet deals its own damage.
						this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, GlobalStaticValue.s_bulletDamage-5);

					}
					else if (other_bp.tankname == "defensive tower")
					{
						AItankproperty.whoLastHit = other_bp.tankname;
						this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, GlobalStaticValue.s_grenadeDamage * 3);
					}
					else if (other_bp.is_player == isPlayerBullet)
					{
						AItankproperty.whoLastHit = other_bp.tankname;
						// A sender whose string form is "0" gets the popup locally; any other
						// sender gets it through an RPC addressed to that player alone.
						if (other_bp.sender.ToString() == "0")
						{
							ShowHpDownUI(other_bp.damage * 2);
						}
						else
						{
							this.networkView.RPC("RPCShowHpDownUI", other_bp.sender, other_bp.damage * 2);
						}
						this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, other_bp.damage * 2);
					}
					else
					{
						AItankproperty.whoLastHit = other_bp.tankname;
						this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, other_bp.damage);
					}

				}
			}

			
            // Grenades always deal double their damage.
            if (other.tag == "grenade")  //判断和炮弹碰撞
            {
                GrenadeProperty other_gp = other.GetComponent<GrenadeProperty>();

                if (other_gp.team != AItankproperty.team && AItankproperty.hp > 0)
                {
                    AItankproperty.whoLastHit = other_gp.tankname;
                    if (other_gp.sender.ToString() == "0")
                    {
                        ShowHpDownUI(other_gp.damage * 2);
                    }
                    else
                    {
                        this.networkView.RPC("RPCShowHpDownUI", other_gp.sender, other_gp.damage * 2);
                    }
					this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, other_gp.damage * 2);
                    
                }
                               
            }
           

		}
		else
		{
			// Tag i selects pathPoint[i], so a point tagged "3" sets the move target to
			// pathPoint[3].
			for (int i = 0; i < 20; i++)
			{
				if (other.tag == i.ToString() && other.gameObject != oldPathPoint)
				{			
					oldPathPoint = other.gameObject;
					AItankproperty.move_target = AItankproperty.pathPoint[i];
				}	
			}

			if (other.tag == "bullet")  //判断和子弹碰撞
			{
                BulletProperty other_bp = other.GetComponent<BulletProperty>();

				if (other_bp.team != AItankproperty.team && AItankproperty.hp > 0)
				{
					if (other_bp.tankname == "AITank")
					{
						AItankproperty.whoLastHit = other_bp.tankname;
						this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, GlobalStaticValue.s_bulletDamage-5);
					}
					else if (other_bp.tankname == "defensive tower")
					{
						AItankproperty.whoLastHit = other_bp.tankname;
						this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, GlobalStaticValue.s_grenadeDamage * 3);
					}
					else if (other_bp.is_player == isPlayerBullet)
					{
						AItankproperty.whoLastHit = other_bp.tankname;
						if (other_bp.sender.ToString() == "0")
						{
						    ShowHpDownUI(other_bp.damage * 2);
						}
						else
						{
					        this.networkView.RPC("RPCShowHpDownUI", other_bp.sender, other_bp.damage * 2);
						}
						this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, other_bp.damage * 2);
					}
					else
					{
						AItankproperty.whoLastHit = other_bp.tankname;
						this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, other_bp.damage);
					}
				}

				
			}
			
            if (other.tag == "grenade")  //判断和炮弹碰撞
            {
                GrenadeProperty other_gp = other.GetComponent<GrenadeProperty>();

                if (other_gp.team != AItankproperty.team && AItankproperty.hp > 0)
                {
                    AItankproperty.whoLastHit = other_gp.tankname;
                    if (other_gp.sender.ToString() == "0")
                    {
                        ShowHpDownUI(other_gp.damage * 2);
                    }
                    else
                    {
                        this.networkView.RPC("RPCShowHpDownUI", other_gp.sender, other_gp.damage * 2);
                    }
					this.networkView.RPC("AIBeHit", RPCMode.AllBuffered, other_gp.damage * 2);
                    
                }
                               
            }
            
          

	   }


    }

	//检查ai坦克是不是死了
	public virtual void CheckHP()
	{
		if (AItankproperty.hp <= 0)				  //判断是否被杀
		{
            // Reports the kill to batterScore with whoLastHit and 10, then destroys the tank on
            // every peer.
            batterScore.networkView.RPC("RPCAITankIsDeath", RPCMode.AllBuffered, AItankproperty.whoLastHit, 10);
			this.networkView.RPC("DestroyAITank", RPCMode.AllBuffered);
		}
		
	}

	public virtual void ShowHpDownUI(int damage)
	{
		// The popup appears 4 units above the tank root at 20 times scale.
		GameObject p = (GameObject)Instantiate(HpDownUI, new Vector3(transform.root.position.x, transform.root.position.y + 4, transform.root.position.z), transform.root.rotation);
		p.transform.localScale = new Vector3(20, 20, 20);
		p.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);
	}

	[RPC]
	public virtual void RPCShowHpDownUI(int damage)
	{
		GameObject p = (GameObject)Instantiate(HpDownUI, new Vector3(transform.root.position.x, transform.root.position.y + 4, transform.root.position.z), transform.root.rotation);
		p.transform.localScale = new Vector3(20, 20, 20);
		p.GetComponent<PlayerHpDownUI>().ShowHpDownUI(damage);

	}

	[RPC]
	//ai坦克被击打
	public virtual void AIBeHit(int damage)
	{
		// Each peer subtracts the damage from its own copy of hp.
		AItankproperty.hp = AItankproperty.hp - damage;
		
		bloodVolume.UpdateBlood(AItankproperty.maxhp,AItankproperty.hp);
		//如果是服务器，检查坦克是不是死了
		if (Network.isServer)
		CheckHP();
	}

	[RPC]
	//销毁坦克
	public virtual void DestroyAITank()
	{
		Instantiate(boom, transform.position, transform.rotation);
		// Destroys the root, so the whole tank is removed and not just this collider.
		Destroy(this.transform.root.gameObject);
	}

	[RPC]
	public virtual void SetAITankMoveTarget()
	{
		// i is incremented first, so with its default of 0 the first path point touched targets
		// pathPoint[1].
		i ++;
		AItankproperty.move_target = AItankproperty.pathPoint[i];
	}
}
